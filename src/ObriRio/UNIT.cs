/*
 * Integer unit codes 0 to 9, paired by quantity. Being plain ints rather than an enum, nothing
 * stops other values being passed where one is expected.
 */
namespace ObriRio
{
    // 単位
    public struct UNIT
    {
        public const int SPEED_KPH = 0;     // 速度
        public const int SPEED_MPH = 1;
        public const int VOLUME_LITER = 2;  // 体積
        public const int VOLUME_GALLON = 3;
        public const int MASS_KG = 4;       // 質量
        public const int MASS_G = 5;
        public const int TIME_MIN = 6;      // 時間
        public const int TIME_SEC = 7;
        public const int OTHERS_PERCENT = 8;
        public const int OTHERS_RPM = 9;
    }
}
