/*
 * Holds a flat set of tuning menu values as public fields and copies them with DeepCopy.
 */
namespace FeatureControl
{
    public class FeaturePropertyTuningMenu : IDeepCopy<FeaturePropertyTuningMenu>
    {
        public FeaturePropertyTuningMenu()
        {
        }

        public enum E_MARKER_PHASE { OFF = 0, SINE = 1, NEW_SINE = 2 }
        public enum E_FFB_STRENGTH { STANDARD = 0, HIGH = 1 }

        /// <summary>
        /// A new instance starts in standard mode, with every other field at zero.
        /// </summary>
        public bool IsInStandardMode = true;
        public byte SetupIDX;
        public byte SEN;
        public byte FF;
        public byte BLI;
        public byte FUL;
        public byte DEA;
        /// <summary>
        /// DRI is the only signed byte here, so it ranges from -128 to 127, while the other byte
        /// fields range from 0 to 255.
        /// </summary>
        public sbyte DRI;
        public byte NDP;
        public byte NFR;
        public byte NIN;
        public byte INT;
        public byte FEI;
        public byte FOR;
        public byte SPR;
        public byte DPR;
        public byte SHO;
        public byte MPS;
        public byte APM;
        public byte BRF;
        public byte CBP;
        public byte FFS;
        public byte BIL;
        public byte ROT;
        public double MaxTorqueOutput;

        public FeaturePropertyTuningMenu DeepCopy()
        {
            // Copies every field declared in this class into a new instance. All of them are value
            // types, so the copy shares no state with the original. A field added to the class
            // must also be added to this initializer, or copies will carry that field's default
            // value.
            return new FeaturePropertyTuningMenu
            {
                IsInStandardMode = this.IsInStandardMode,
                SetupIDX = SetupIDX,
                SEN = SEN,
                FF = FF,
                BLI = BLI,
                FUL = FUL,
                DEA = DEA,
                DRI = DRI,
                NDP = NDP,
                NFR = NFR,
                NIN = NIN,
                INT = INT,
                FEI = FEI,
                FOR = FOR,
                SPR = SPR,
                DPR = DPR,
                SHO = SHO,
                MPS = MPS,
                APM = APM,
                BRF = BRF,
                CBP = CBP,
                FFS = FFS,
                BIL = BIL,
                ROT = ROT,
                MaxTorqueOutput = MaxTorqueOutput
            };

        }
    }
}
