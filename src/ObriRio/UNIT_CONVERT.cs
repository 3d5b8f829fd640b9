/*
 * Multiply by a factor to convert and divide to go back, for example 100 kph × KPH_TO_MPH ≈ 62.14
 * mph and 100 rad/s × RADIANPERSEC_TO_RPM ≈ 954.9 rpm.
 */
namespace ObriRio
{
    // 単位変換
    public struct UNIT_CONVERT
    {
        public const double LITER_TO_GALLON = 0.264172;     // L・Gal
        public const double KPH_TO_MPH = 0.6213711922;      // kph總
        public const double MPH_TO_KPH = 1.609344;
        public const double MPS_TO_KPH = 3.6;               // m/s總
        public const double MPS_TO_MPH = 2.237;             // m/s総
        public const double RADIANPERSEC_TO_RPM = 9.549296748407162;    // rad/s総
        public const double BAR_TO_PSI = 14.5038;           // bar総
        public const double KPA_TO_PSI = 0.145038;        // kpa総
    }
}
