/*
 * Drives rev LEDs through a native handle using the EndorFanatecSdkLibAdaptor calls. The
 * constructor asks for the LED count and clears the handle when the count is zero, so IsAvaiable
 * and every Item and Submit helper refuse work afterwards. SetLedColorStrip checks the strip
 * length against that count and picks a path by wheel type and by whether the device is a base. It
 * stages each LED through SendColorToDevice or SendColorToBase, then calls SubmitToDevice once.
 * _LedIsOn is state shared by the single-indicator path and SetOff, recording whether that lone
 * LED was lit.
 */
using EndorFanatecSdkDll;
using FeatureControl;
using ObriRio;
using System;
using System.Linq;

namespace DeviceControl
{
    public class RevLedAdapterCPP : ILedAdapter
    {
        /// <summary>
        /// IntPtr.Zero marks the adapter unusable, and each SDK helper below checks it before
        /// calling native code.
        /// </summary>
        private IntPtr _hInterface = IntPtr.Zero;
        /// <summary>
        /// Strips passed to SetLedColorStrip must have exactly this many colors.
        /// </summary>
        private int _LedCount = 0;
        /// <summary>
        /// This lets the single indicator send "off" only on the lit-to-unlit change instead of on
        /// every update.
        /// </summary>
        private bool _LedIsOn = false;
        /// <summary>
        /// When true, LEDs are only switched on or off, and color and brightness are ignored.
        /// </summary>
        private bool _IsBase = false;
        /// <summary>
        /// The initializer is replaced by the constructor argument, and the wheel type stored here
        /// selects the LED path.
        /// </summary>
        EfsdDeviceWheelProperties _WheelProperties = new EfsdDeviceWheelProperties();
        public RevLedAdapterCPP(IntPtr pRevLedDevice, EfsdDeviceWheelProperties wheelProperties, bool isBase)
        {
            _WheelProperties = wheelProperties;
            _hInterface = pRevLedDevice;
            _IsBase = isBase;
            // With a zero handle the SDK is not queried at all.
            if (_hInterface == IntPtr.Zero)
            {
                return;
            }
            // A device that reports no LEDs is treated as absent, so the handle is cleared and
            // IsAvaiable returns false.
            if (!LedCount(ref _LedCount))
            {
                _hInterface = IntPtr.Zero;
                _LedCount = 0;
            }
        }
        public bool LedCount(ref int LedCount)
        {
            LedCount = 0;
            // Only zero counts as failure, so any nonzero value the SDK returns is accepted as the
            // count.
            int count = EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RevLedCount(_hInterface);
            if(count == 0)
            {
                return false;
            }
            LedCount = count;
            return true;

        }

        public bool IsAvaiable()
        {
            return _hInterface != IntPtr.Zero;
        }

        public bool SetLedColorStrip(LedColorStrip ledColorStrip, bool IsRevLedFlash, int Brightness)
        {
            // For example, with 9 LEDs an 8-color strip is logged and rejected before anything is
            // sent.
            if (ledColorStrip.Colors.Count() != _LedCount)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Tried to set LedColor Strip of Wrong Dimension!");
                return false;
            }

            // These flags choose one of four paths: the CSL single indicator, the DDRGT
            // three-color wheel, a base, or any other wheel.
            bool IsDDRGT = _WheelProperties.SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.DDRGT;
            bool IsCSLGTIndicator = _WheelProperties.SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1X ||
                      _WheelProperties.SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1PS4 ||
                      _WheelProperties.SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRWRC;
            // Wheels matching this get real RGB colors with brightness, and other wheels only
            // switch LEDs on or off.
            bool IsRGBindicator = _WheelProperties.SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2 ||
                      _WheelProperties.SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWF1ESV2 ||
                      _WheelProperties.SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.BENTLEY ||
                      _WheelProperties.SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.GTSWX ||
                      _WheelProperties.IsWheelRimButtonModuleEnduranceConnected;

            // Only slot 0 is sent on this path, but it reads slots 3 and 6 and ClampColors reads
            // nine slots, so the strip needs at least nine colors here.
            if (IsCSLGTIndicator && !_IsBase) //Mini Wheel for CSL V1
            {
                LedColor startInd = new LedColor(0); LedColor greenInd = new LedColor(0); LedColor yellowInd = new LedColor(0);
                startInd = ledColorStrip.Colors[0];/* blue */ greenInd = ledColorStrip.Colors[3]; yellowInd = ledColorStrip.Colors[6];
                // Slot 0 takes slot 3's color when that has a nonzero index, and slot 6 then
                // overrides it, so 6 wins over 3 and 3 over 0. While the rev LEDs flash, slot 0
                // keeps its own color.
                if (greenInd.ColorIndex != 0 && !IsRevLedFlash) { ledColorStrip.Colors[0] = ledColorStrip.Colors[3]; }
                if (yellowInd.ColorIndex != 0 && !IsRevLedFlash) { ledColorStrip.Colors[0] = ledColorStrip.Colors[6]; }
                // Color indices 8 to 13 are folded onto the basic indices 1 to 6 before slot 0 is
                // read; the returned strip is not used.
                ClampColors(ledColorStrip);
                // IsCSLGTIndicator is true here, so SendColorToDevice takes its single-LED branch.
                SendColorToDevice(0, ledColorStrip.LedColorGet(0), IsRGBindicator , IsCSLGTIndicator, Brightness);
                SubmitToDevice();
                return true;
            }

            if (IsDDRGT && !_IsBase) //Mini Wheel for DDRGT
            {
                // The strip is rewritten by ThreeColorLedAdapter and then sent LED by LED like a
                // normal wheel.
                ledColorStrip = LedColorAdapter.ThreeColorLedAdapter(ledColorStrip);
                for (int i = 0; i < _LedCount; i++) { SendColorToDevice(i, ledColorStrip.LedColorGet(i), IsRGBindicator , IsCSLGTIndicator, Brightness); }
                SubmitToDevice();
                return true;
            }
            else if (_IsBase)
            {
                // Brightness and RGB are not used for a base.
                for (int i = 0; i < _LedCount; i++) { SendColorToBase(i, ledColorStrip.LedColorGet(i)); }
                SubmitToDevice();
                return true;
            }
            else //All Other Normal Wheels
            {
                for (int i = 0; i < _LedCount; i++) { SendColorToDevice(i, ledColorStrip.LedColorGet(i), IsRGBindicator , IsCSLGTIndicator, Brightness); }
                SubmitToDevice();
                // Results of the individual LED calls and of SubmitToDevice are not checked, so
                // true is returned whenever the strip length matched.
                return true;
            }
        }

        /// <summary>
        /// Remaps color indices in the first nine entries: 8 to 3, 9 to 6, 10 to 5, 11 to 2, 12 to
        /// 4 and 13 to 1, with other indices left alone. For example, an entry with index 11
        /// becomes 2. The strip needs at least nine colors.
        /// </summary>
        private LedColorStrip ClampColors(LedColorStrip ledColorStrip)
        {
            LedColorStrip returnStrip = new LedColorStrip(9);
            returnStrip = ledColorStrip;
            for (int i = 0; i < 9; i++)
            {
                if (ledColorStrip.Colors[i].ColorIndex == 8) { returnStrip.Colors[i].ColorIndex = 3; } //put the two blue color in stripe 8 and 9 into green/red
                else if (ledColorStrip.Colors[i].ColorIndex == 9) { ledColorStrip.Colors[i].ColorIndex = 6; } //put the two blue color in stripe 8 and 9 into green/red

                else if (ledColorStrip.Colors[i].ColorIndex == 10) { returnStrip.Colors[i].ColorIndex = 5; } //normalize yellow ledstrip
                else if (ledColorStrip.Colors[i].ColorIndex == 11) { returnStrip.Colors[i].ColorIndex = 2; } //normalize cyan color
                else if (ledColorStrip.Colors[i].ColorIndex == 12) { returnStrip.Colors[i].ColorIndex = 4; } //normalize magenta color
                else if (ledColorStrip.Colors[i].ColorIndex == 13) { returnStrip.Colors[i].ColorIndex = 1; } //normalize blue color
            }
            return returnStrip;
        }

        /// <summary>
        /// Stages one LED. In single-LED mode only index 0 is acted on and other indices report
        /// success. A lit color is sent as RGB with brightness, "off" is sent only if _LedIsOn
        /// shows the LED was lit, and otherwise false is returned. Outside that mode, RGB wheels
        /// get the RGB color for lit LEDs, and all other cases just switch the LED on or off.
        /// </summary>
        public bool SendColorToDevice(int index, LedColor Color, bool IsRGBWheel, bool IsSingleLedIndex, int Brightness)
        {

            if (IsSingleLedIndex)
            {
                if (index != 0) { return true; } //this is the needed, because we submit the same value constantly
                else if (Color.IsOn())
                {
                    // The LedColor is converted to an RGB triple, whose three channels
                    // ItemColorSet scales to percent and brightness.
                    var Colors = LedColorAdapter.RGBFromColor(LedColorAdapter.LedColor2RGB(Color));
                    _LedIsOn = true;
                    return ItemColorSet(index, Colors.Item1, Colors.Item2, Colors.Item3, Brightness);
                }
                else if (_LedIsOn) //turn off
                {
                    _LedIsOn = false;
                    // The two-argument overload sends color value 0 at its default 100 percent
                    // through RevLedSetColor2.
                    return ItemColorSet(0, 0);
                }
                else
                {
                    // The LED is already off, so nothing is sent and false is returned;
                    // SetLedColorStrip ignores this result.
                    return false;
                }
            }

            if (IsRGBWheel && Color.IsOn())
            {
                var Colors = LedColorAdapter.RGBFromColor(LedColorAdapter.LedColor2RGB(Color));
                return ItemColorSet(index, Colors.Item1, Colors.Item2, Colors.Item3, Brightness);
            }
            else if (Color.IsOn())
            {
                return ItemSetOn(index);
            }
            else
            {
                return ItemSetOff(index);
            }
        }

        /// <summary>
        /// A base gets plain on or off per LED, with no color.
        /// </summary>
        public bool SendColorToBase(int index, LedColor Color)
        {
            if (Color.IsOn())
            {
                return ItemSetOn(index);
            }
            else
            {
                return ItemSetOff(index);
            }
        }

        public bool SetOff()
        {
            // This list also includes CSUHV2, unlike IsCSLGTIndicator in SetLedColorStrip.
            bool IsSingleLedIndex = _WheelProperties.SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1X ||
                                      _WheelProperties.SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1PS4 ||
                                      _WheelProperties.SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRWRC ||
                                      _WheelProperties.SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSUHV2;

            bool IsSuccess = true;
            // A lit single indicator is cleared with color 0. Otherwise every LED is switched off,
            // which also covers a single-indicator wheel whose LED is already off.
            if (IsSingleLedIndex && _LedIsOn)
            {
                IsSuccess &= ItemColorSet(0, 0);
                IsSuccess &= SubmitToDevice();
                // The flag is cleared even when the SDK calls above failed.
                _LedIsOn = false;
                return IsSuccess;
            }
            else
            {
                // Because &= evaluates both sides, one failing LED makes the result false but the
                // remaining LEDs are still switched off.
                for (int i = 0; i < _LedCount; i++) { IsSuccess &= ItemSetOff(i); }
                IsSuccess &= SubmitToDevice();
                return IsSuccess;
            }
        }
        /// <summary>
        /// Returns false without calling the SDK when the handle is zero, and passes through the
        /// SDK result otherwise.
        /// </summary>
        bool ItemSetOn(int ItemIndex)
        {
            if (_hInterface == IntPtr.Zero) { return false; }
            if (!EndorFanatecSdkLibAdaptor.RevLedSetOn(_hInterface, ItemIndex)){return false;}
            return true;
        }
        /// <summary>
        /// This mirrors ItemSetOn, with the same zero-handle guard.
        /// </summary>
        bool ItemSetOff(int ItemIndex)
        {
            if (_hInterface == IntPtr.Zero) { return false; }
            if (!EndorFanatecSdkLibAdaptor.RevLedSetOff(_hInterface, ItemIndex)){return false; }
            return true;
        }

        /// <summary>
        /// Logs and returns false either for a zero handle or when the SDK reports failure.
        /// </summary>
        bool SubmitToDevice()
        {
            if (_hInterface == IntPtr.Zero) { LOGGER.Trace(LOG_LEVEL.ERROR, "[RevLed Interface]: Error on SubmitToDevice tried to work with unrefrenced interface"); return false; }
            var hr = EndorFanatecSdkLibAdaptor.RevLedSubmitToDevice(_hInterface);
            if (!hr) { LOGGER.Trace(LOG_LEVEL.ERROR, "[RevLed Interface]: Error " + hr.ToString() + " on SubmitToDevice"); return false; }
            return true;
        }

        /// <summary>
        /// Each channel is treated as 0 to 255 and scaled to a percentage, then multiplied by the
        /// Brightness percentage, with integer division truncating at both steps. For example, red
        /// 200 at brightness 50 gives 200*100/255 = 78, then 78*50/100 = 39.
        /// </summary>
        bool ItemColorSet(int LedIndex, int RedColor, int GreenColor, int BlueColor, int Brightness)
        {
            if (_hInterface == IntPtr.Zero) { LOGGER.Trace(LOG_LEVEL.ERROR, "[RevLed Interface]: Error on ItemColorSet tried to work with unrefrenced interface"); return false; }
            
            int RedColorConverted = RedColor * 100 / 255;
            int GreenColorConverted = GreenColor * 100 / 255;
            int BlueColorConverted = BlueColor * 100 / 255;
            RedColorConverted = RedColorConverted * Brightness / 100;
            GreenColorConverted = GreenColorConverted * Brightness / 100;
            BlueColorConverted = BlueColorConverted * Brightness / 100;
            var hr = EndorFanatecSdkLibAdaptor.RevLedSetColor1(_hInterface, LedIndex, RedColorConverted, GreenColorConverted, BlueColorConverted);
            if (!hr) { LOGGER.Trace(LOG_LEVEL.ERROR, "[RevLed Interface]: Error " + hr.ToString() + " on ItemSetColor"); return false; }
            return true;
        }

        /// <summary>
        /// Sends one color value with a brightness percentage through RevLedSetColor2;
        /// SendColorToDevice and SetOff use it with value 0 to turn the lone indicator off.
        /// </summary>
        bool ItemColorSet(int LedIndex, int LedColor, int BrightnessPercentage = 100)
        {
            if (_hInterface == IntPtr.Zero) { LOGGER.Trace(LOG_LEVEL.ERROR, "[RevLed Interface]: Error on ItemColorSet tried to work with unrefrenced interface"); return false; }
            var hr = EndorFanatecSdkLibAdaptor.RevLedSetColor2(_hInterface, LedIndex, LedColor, BrightnessPercentage);
            if (!hr) { LOGGER.Trace(LOG_LEVEL.ERROR, "[RevLed Interface]: Error " + hr.ToString() + " on ItemColorSet"); return false; }
            return true;
        }
    }
}
