/*
 * Holds the ITM settings stored per game: one enable flag and five display sections that share one
 * type. ITMProfile.DeepCopy copies the game ids and passes each section to BCUtility, which calls
 * the section's own clone and keeps a null section null. New sections start enabled, with no page
 * chosen, a display duration of 10000 ms, every toggle off and every threshold at 0.
 */
namespace FeatureControl
{
    /// <summary>
    /// ITM settings of every display. All five sections exist on a new profile; the small OLED uses
    /// only the page and duration fields.
    /// </summary>
    public class ITMProfile : ProfileBase, IDeepCopy<ITMProfile>
    {
        /// <summary>
        /// Because missing JSON keys keep their initializer, a stored profile without this key
        /// loads as enabled.
        /// </summary>
        public bool IsEnabled = true;
        /// <summary>
        /// Each section gets its own instance, so a change to one display never reaches another.
        /// </summary>
        public ITMBaseProfile BaseProfile = new ITMBaseProfile();
        public ITMBaseProfile BmeProfile = new ITMBaseProfile();
        public ITMBaseProfile BentleyProfile = new ITMBaseProfile();
        public ITMBaseProfile GtswxProfile = new ITMBaseProfile();
        public ITMBaseProfile SmallOledProfile = new ITMBaseProfile();

        public ITMProfile DeepCopy()
        {
            // Fields left out of this initializer get their initializer values in the copy rather
            // than the source's values.
            return new ITMProfile
            {
                GameMajorId = GameMajorId,
                GameMinorId = GameMinorId,
                IsEnabled = IsEnabled,
                BaseProfile = BCUtility.BCUtility.DeepCopy(BaseProfile),
                BmeProfile = BCUtility.BCUtility.DeepCopy(BmeProfile),
                BentleyProfile = BCUtility.BCUtility.DeepCopy(BentleyProfile),
                GtswxProfile = BCUtility.BCUtility.DeepCopy(GtswxProfile),
                SmallOledProfile = BCUtility.BCUtility.DeepCopy(SmallOledProfile)
            };
        }
    }

    /// <summary>
    /// One ITM display: pages (-1 = not set), display duration in ms, the value-change toggles and
    /// the limit toggles with their thresholds.
    /// </summary>
    public class ITMBaseProfile : IDeepCopy<ITMBaseProfile>
    {
        public bool IsEnabled = true;
        public int PageIDX = -1;
        public int PageFavIDX = -1;
        public int PageAnalysisIDX = -1;
        public int DisplayDurationInMs = 10000;
        public bool ShowLapChange;
        public bool ShowPositionChange;
        public bool ShowDRSZoneChange;
        public bool ShowDRSActive;
        public bool ShowTCSettingChange;
        public bool ShowABSSettingChange;
        public bool ShowEngineMappingChange;
        public bool ShowBrakeBiasChange;
        public bool ShowBestLapTimeChange;
        public bool ShowLimitFuel;
        public int ShowFuelThresholdInL;
        public bool ShowLimitERS;
        public int ShowLimitERSPercentage;
        public bool ShowLimitUpperOilTemp;
        public int ShowLimitUpperOilThreshold;
        public bool ShowLimitLowerFLTireTemp;
        public bool ShowLimitLowerFRTireTemp;
        public bool ShowLimitLowerRLTireTemp;
        public bool ShowLimitLowerRRTireTemp;
        public bool ShowLimitUpperFLTireTemp;
        public bool ShowLimitUpperFRTireTemp;
        public bool ShowLimitUpperRLTireTemp;
        public bool ShowLimitUpperRRTireTemp;
        public int ShowLimitLowerFLTireTempThreshold;
        public int ShowLimitLowerFRTireTempThreshold;
        public int ShowLimitLowerRLTireTempThreshold;
        public int ShowLimitLowerRRTireTempThreshold;
        public int ShowLimitUpperFLTireTempThreshold;
        public int ShowLimitUpperFRTireTempThreshold;
        public int ShowLimitUpperRLTireTempThreshold;
        public int ShowLimitUpperRRTireTempThreshold;

        /// <summary>
        /// Every field is a value, so a member-wise copy shares nothing.
        /// </summary>
        public ITMBaseProfile DeepCopy()
        {
            // A reference-type field added to this class would be shared by the copy and the
            // original unless it is copied separately here.
            return (ITMBaseProfile)MemberwiseClone();
        }
    }
}
