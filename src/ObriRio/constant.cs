/*
 * Gathers compile-time constants shared across the application: relative paths to device and
 * game-icon images, main tab indices, a network port and connection limit, ITM device ids, legacy
 * page numbers and display ids. Each struct holds only const members, so it acts as a named
 * grouping and carries no data of its own. A COM-visible callback interface with a fixed GUID
 * defines the events the SDK raises toward the application. An enum orders LED priority levels and
 * ends in a count member.
 */
using System.Runtime.InteropServices;

#pragma warning disable CS1591
#pragma warning disable IDE1006 // Désactiver l'avertissement de nommage pour l'interface

namespace ObriRio
{
    /// <summary>
    /// All paths are relative, so they resolve against whatever base directory or URI the loading
    /// code supplies. Most use verbatim strings, so backslashes need no escaping.
    /// </summary>
    public struct IMAGE
    {
        /// <summary>
        /// These two are bare file names with no folder, unlike every other entry here.
        /// </summary>
        public const string CLIENTDESKTOPPNG = "client_img_desktop.png";
        public const string NOGAMEPNG = "no_game.png";
        /// <summary>
        /// This is the only entry that separates folders with a forward slash; the rest use
        /// backslashes.
        /// </summary>
        public const string BGRESOURCEJPG = "image/main_bg.png";
        /// <summary>
        /// Front-view base images live in the OldFrontView folder. Several models have both a plain
        /// file and a _QR2 file, for example DD10.png and DD10_QR2.png.
        /// </summary>
        public const string OLDWHEELBASECSLE = @"image\WheelDevice\Base\OldFrontView\CSLE.png";
        public const string OLDWHEELBASECSLEPS4 = @"image\WheelDevice\Base\OldFrontView\CSLEPS4.png";
        public const string OLDWHEELBASECSWV1 = @"image\WheelDevice\Base\OldFrontView\CSWV1.png";
        public const string OLDWHEELBASECSWV2 = @"image\WheelDevice\Base\OldFrontView\CSWV2.png";
        public const string OLDWHEELBASECSWV25 = @"image\WheelDevice\Base\OldFrontView\CSWV25.png";
        public const string OLDWHEELBASEDD10 = @"image\WheelDevice\Base\OldFrontView\DD10.png";
        public const string OLDWHEELBASEDD10QR2 = @"image\WheelDevice\Base\OldFrontView\DD10_QR2.png";
        public const string OLDWHEELBASEPDDPS4 = @"image\WheelDevice\Base\OldFrontView\DDPS4.png";
        public const string OLDWHEELBASEDD20 = @"image\WheelDevice\Base\OldFrontView\DD20.png";
        public const string OLDWHEELBASEDD20QR2 = @"image\WheelDevice\Base\OldFrontView\DD20_QR2.png";
        public const string OLDWHEELBASEDDCSL = @"image\WheelDevice\Base\OldFrontView\DDCSL.png";
        public const string OLDWHEELBASEDDCSLQR2 = @"image\WheelDevice\Base\OldFrontView\DDCSL_QR2.png";
        public const string OLDWHEELBASEDDGTPRO = @"image\WheelDevice\Base\OldFrontView\DDGTPRO.png";
        public const string OLDWHEELBASEDDGTPROQR2 = @"image\WheelDevice\Base\OldFrontView\DDGTPRO_QR2.png";
        /// <summary>
        /// Each category has its own BLANK.png entry: OldFrontView bases, current bases, pedal,
        /// shifter, handbrake and rim.
        /// </summary>
        public const string OLDWHEELBASEBLANK = @"image\WheelDevice\Base\OldFrontView\BLANK.png";
        public const string OLDWHEELBASECSDD = @"image\WheelDevice\Base\OldFrontView\CSDD.png";
        public const string OLDWHEELBASECSDDPLUS = @"image\WheelDevice\Base\OldFrontView\CSDDPLUS.png";

        /// <summary>
        /// Current base images sit one folder up from OldFrontView. This set is smaller: it keeps
        /// only the _QR2 file for models such as DD10 and DD20, and it has no CSWV1 entry.
        /// </summary>
        public const string WHEELBASEBLANK = @"image\WheelDevice\Base\BLANK.png";
        public const string WHEELBASECSDD = @"image\WheelDevice\Base\CSDD.png";
        public const string WHEELBASECSDDPLUS = @"image\WheelDevice\Base\CSDDPLUS.png";
        public const string WHEELBASECSLE = @"image\WheelDevice\Base\CSLE.png";
        public const string WHEELBASECSLEPS4 = @"image\WheelDevice\Base\CSLEPS4.png";
        public const string WHEELBASECSWV2 = @"image\WheelDevice\Base\CSWV2.png";
        public const string WHEELBASECSWV25 = @"image\WheelDevice\Base\CSWV25.png";
        public const string WHEELBASEDD10QR2 = @"image\WheelDevice\Base\DD10_QR2.png";
        public const string WHEELBASEDD20QR2 = @"image\WheelDevice\Base\DD20_QR2.png";
        public const string WHEELBASEDDCSLQR2 = @"image\WheelDevice\Base\DDCSL_QR2.png";
        public const string WHEELBASEDDGTPROQR2 = @"image\WheelDevice\Base\DDGTPRO_QR2.png";
        /// <summary>
        /// Pedal, shifter, handbrake and rim images each live in their own folder under
        /// image\WheelDevice.
        /// </summary>
        public const string WHEELPEDALCSPV3 = @"image\WheelDevice\Pedal\CSPV3.png";
        public const string WHEELPEDALCSPV3I = @"image\WheelDevice\Pedal\CSPV3I.png";
        public const string WHEELPEDALCSLEP = @"image\WheelDevice\Pedal\CSLEP.png";
        public const string WHEELPEDALCSLEPV2 = @"image\WheelDevice\Pedal\CSLEPV2.png";
        public const string WHEELPEDALCSLEPLCK = @"image\WheelDevice\Pedal\CSLEPLC.png";
        public const string WHEELPEDALCSLPLCK = @"image\WheelDevice\Pedal\CSLPLCK.png";
        public const string WHEELPEDALBLANK = @"image\WheelDevice\Pedal\BLANK.png";
        public const string WHEELSHIFTER = @"image\WheelDevice\Shifter\CSSHIFTER.png";
        public const string WHEELSHIFTERSQ = @"image\WheelDevice\Shifter\CSSHIFTERSQ.png";
        public const string WHEELSHIFTERBLANK = @"image\WheelDevice\Shifter\BLANK.png";
        public const string WHEELHANDBRAKE = @"image\WheelDevice\Handbrake\CSHANDBRAKE.png";
        public const string WHEELHANDBRAKEBLANK = @"image\WheelDevice\Handbrake\BLANK.png";
        /// <summary>
        /// Constant names do not always spell out the file name. For example, WHEELRIMCSLRP1V2
        /// points to CSLRP1V2R.png and WHEELRIMCSWRFORMV2F12018 points to CSWRFORMV218.png, so
        /// search by the string value when locating an asset.
        /// </summary>
        public const string WHEELRIMCSLRP1PS4 = @"image\WheelDevice\Rim\CSLRP1PS4.png";
        public const string WHEELRIMCSLRP1V2 = @"image\WheelDevice\Rim\CSLRP1V2R.png";
        public const string WHEELRIMCSLRP1V2BLACKFRIDAY = @"image\WheelDevice\Rim\CSLRP1V2BlackFriday.png";
        public const string WHEELRIMCSLRP1BMW = @"image\WheelDevice\Rim\CSLRBMW.png";
        public const string WHEELRIMCSLRP1XORIGINAL = @"image\WheelDevice\Rim\CSLRP1X.png";
        public const string WHEELRIMCSLRP1XALCANTARA = @"image\WheelDevice\Rim\CSLRP1X_ALCANTARA.png";
        public const string WHEELRIMCSWRBMW = @"image\WheelDevice\Rim\CSWRBMW.png";
        public const string WHEELRIMCSWRBMWV2 = @"image\WheelDevice\Rim\CSWRBMWV2.png";
        public const string WHEELRIMCSWRFORM = @"image\WheelDevice\Rim\CSWRFORM.png";
        public const string WHEELRIMCSWRFORMBLACK = @"image\WheelDevice\Rim\CSWRFORMBLACK.png";
        public const string WHEELRIMCSWRFORMESPORTS = @"image\WheelDevice\Rim\CSWRFORMesport.png";
        public const string WHEELRIMCSWRFORMESPORTSV2 = @"image\WheelDevice\Rim\CSSWF1ESV2.png";
        public const string WHEELRIMCSWRFORMV2 = @"image\WheelDevice\Rim\CSWRFORMV2.png";
        public const string WHEELRIMCSWRFORMV25 = @"image\WheelDevice\Rim\CSWRFORMV25.png";
        public const string WHEELRIMCSWRFORMV25X = @"image\WheelDevice\Rim\CSWRFORMV25X.png";
        public const string WHEELRIMCSWRFORMV25PS5 = @"image\WheelDevice\Rim\CSWRFORMV25PS5.png";
        public const string WHEELRIMCSWRFORMV2PS4 = @"image\WheelDevice\Rim\CSWRFORMV2PS4.png";
        public const string WHEELRIMCSWRFORMV2F12018 = @"image\WheelDevice\Rim\CSWRFORMV218.png";
        public const string WHEELRIMCSWRFORMV2F12019 = @"image\WheelDevice\Rim\CSWRFORMV219.png";
        public const string WHEELRIMCSWRFORMV2LE2020 = @"image\WheelDevice\Rim\CSWRFORMV2LE20.png";
        public const string WHEELRIMCSWRFORMV2LE2021 = @"image\WheelDevice\Rim\CSWRFORMV2LE21.png";
        public const string WHEELRIMCSWRFORMV2LE2023 = @"image\WheelDevice\Rim\CSWRFORMV2LE23.png";
        public const string WHEELRIMCSWRFORMV2LE2024 = @"image\WheelDevice\Rim\CSWRFORMV2LE24.png";
        public const string WHEELRIMCSWRPORSCHE = @"image\WheelDevice\Rim\CSWRPORSCHE.png";
        public const string WHEELRIMCSUH = @"image\WheelDevice\Rim\CSUH.png";
        public const string WHEELRIMCSUHX = @"image\WheelDevice\Rim\CSWRUH.png";
        public const string WHEELRIMCSUHV2 = @"image\WheelDevice\Rim\CSUHV2.png";
        public const string WHEELRIMCSUHV2X = @"image\WheelDevice\Rim\CSUHV2XBOX.png";
        public const string WHEELRIMCSLRMCL = @"image\WheelDevice\Rim\CSLRMCL.png";
        public const string WHEELRIMCSLRMCLV2 = @"image\WheelDevice\Rim\CSLRMCL_V2.png";
        public const string WHEELRIMCSLRWRC = @"image\WheelDevice\Rim\CSLRWRC.png";
        public const string WHEELRIMCSLUH = @"image\WheelDevice\Rim\CSLUH.png";
        public const string WHEELRIMCSLUHV2 = @"image\WheelDevice\Rim\CSLUHV2.png";
        public const string WHEELRIMPHUB = @"image\WheelDevice\Rim\PRH.png";
        public const string WHEELRIMPBME = @"image\WheelDevice\Rim\PBME.png";
        public const string WHEELRIMCSSWRS = @"image\WheelDevice\Rim\CSSWRS.png";
        public const string WHEELRIMPBMWM4GT3 = @"image\WheelDevice\Rim\PBMWM4GT3.png";
        public const string WHEELRIMBENTLEY = @"image\WheelDevice\Rim\BENTLEY.png";
        public const string WHEELRIMGTDDPRO = @"image\WheelDevice\Rim\GTDDPRO.png";
        public const string WHEELRIMBMR = @"image\WheelDevice\Rim\BMR.png";
        public const string WHEELRIMSWGTX = @"image\WheelDevice\Rim\SWGTX.png";
        public const string WHEELRIMCSSWPVGT = @"image\WheelDevice\Rim\CSSWPVGT.png";
        public const string WHEELRIMBLANK = @"image\WheelDevice\Rim\BLANK.png";
        /// <summary>
        /// Game icons are .ico files in image\GameIcons, unlike the .png device images above.
        /// </summary>
        public const string GAMEICONASSETTOCORSA = @"image\GameIcons\AssetoCorsa.ico";
        public const string GAMEICONAUTOMOBILISTA = @"image\GameIcons\Automobilista.ico";
        public const string GAMEICONDIRTRALLY = @"image\GameIcons\Dirt.ico";
        public const string GAMEICONF12014 = @"image\GameIcons\F12015.ico";
        public const string GAMEICONF12015 = @"image\GameIcons\F12015.ico";
        public const string GAMEICONF12016 = @"image\GameIcons\F12016.ico";
        public const string GAMEICONF12017 = @"image\GameIcons\F12017.ico";
        public const string GAMEICONF12018 = @"image\GameIcons\F12018.ico";
        public const string GAMEICONIRACING = @"image\GameIcons\iRacing.ico";
        public const string GAMEICONPROJECTCARS = @"image\GameIcons\ProjectCars.ico";
        public const string GAMEICONPROJECTCARS2 = @"image\GameIcons\ProjectCars2.ico";
        public const string GAMEICONRACE07 = @"image\GameIcons\Race07.ico";
        public const string GAMEICONRACEROOM = @"image\GameIcons\RaceRoom.ico";
        public const string GAMEICONRFACTOR = @"image\GameIcons\rFactor.ico";
        public const string GAMEICONRFACTOR2 = @"image\GameIcons\rFactor2.ico";
    }

    /// <summary>
    /// Seven int values numbered 0 through 6 in order, with no gaps or repeats.
    /// </summary>
    public struct MAIN_TAB
    {
        public const int HOME = 0;
        public const int TUNING_MENU = 1;
        public const int FFB = 2;
        public const int VIBRATION = 3;
        public const int LED = 4;
        public const int ITM = 5;
        public const int GAME_PROFILE = 6;
    }

    /// <summary>
    /// Because these are const, their values are copied into each referencing assembly at compile
    /// time, so changing PORT or MAXCONNECTION requires rebuilding those assemblies too.
    /// </summary>
    public struct NET
    {
        public const int PORT = 28254;
        public const int MAXCONNECTION = 10;
    }

    /// <summary>
    /// For COM clients this GUID is the interface's identity, and its methods are laid out in
    /// declaration order. Changing the GUID, or reordering, inserting or removing methods, breaks
    /// existing clients.
    /// </summary>
    [ComVisible(true)]
    [Guid("92D68173-89B3-43FD-92C0-AAB277907B34")]
    public interface ISDKEventHandler
    {
        /// <summary>
        /// Takes no arguments, so a handler must read the tuning menu data through other calls to
        /// learn what changed.
        /// </summary>
        void SdkEventTuningMenuDataChangedCallback();
        /// <summary>
        /// This callback is triggered when an ITM page change rquest is received from a device.
        /// <para/> Beware of the context in which you act upon received page change requests: if you request a new page from one of the callbacks (register/settings changed, analysis page, tuning menu data)
        /// (...or if you write a new value for the "active_page" register) the SDK will override your request as the page was by the device for that precise reason.
        /// <para/> <strong>However</strong>; in all other contexts (for example: on SHIFT-UP press; or screen touch triggered by the user) the SDK WILL honor the next subsequent page change request received from the device.
        /// </summary>
        /// <param name="DeviceId">The id of the ITM device which requested a page change</param>
        void SdkEventItmPageChangedCallback(ushort DeviceId);
        /// <summary>
        /// Also parameterless; unlike the ITM page callback, it names no device.
        /// </summary>
        void SdkEventAnalysisPageChangedCallback();
    }

    /// <summary>
    /// Groups ITM limits and identifiers; the struct itself has no instance fields, only consts and
    /// nested structs.
    /// </summary>
    [ComVisible(true)]
    public struct ITM
    {
        public const int MAX_SUBSCRIPTIONS = 16;

        /// <summary>
        /// Device kinds are numbered 1 to 5, each distinct; no entry uses 0.
        /// </summary>
        public struct ITM_DEVICE
        {
            public const int BASE = 1;
            public const int SmallOLED = 2;
            public const int BME = 3;
            public const int BENTLEY = 4;
            public const int GTSWX = 5;
        }

        /// <summary>
        /// Page numbers are per device and not unique: BASE, BME and GTSWX all map to 6, so a page
        /// value alone cannot identify the device. SmallOLED has the highest value, 11.
        /// </summary>
        public struct LEGACY_PAGE
        {
            public const int BASE = 6;
            public const int SmallOLED = 11;
            public const int BME = 6;
            public const int BENTLEY = 5;
            public const int GTSWX = 6;
        }

        /// <summary>
        /// Hex ids 1 to 4, numerically equal to the first four ITM_DEVICE values. The two sets are
        /// separate consts, so changing one does not change the other. No display id is declared
        /// for a fifth device such as GTSWX.
        /// </summary>
        public struct DEVICE_DISPLAY_ID
        {
            public const int DD = 0x01;
            public const int SW = 0x02;
            public const int BME = 0x03;
            public const int BENTLEY = 0x04;
        }
    }

    /// <summary>
    /// Implicit values: PRIO_0 through PRIO_3 are 0 to 3, PRIO_OFF is 4 and MAX is 5, so numeric
    /// order follows declaration order.
    /// </summary>
    public enum LED_PRIORITY_LEVEL
    {
        PRIO_0,
        PRIO_1,
        PRIO_2,
        PRIO_3,
        /// <summary>
        /// Inserting a member above this line shifts PRIO_OFF and MAX up by one, changing any
        /// stored or compared numeric value.
        /// </summary>
        PRIO_OFF,
        /// <summary>
        /// Equals the number of members before it, 5, so it can size an array indexed by every
        /// level including PRIO_OFF.
        /// </summary>
        MAX
    }
}
