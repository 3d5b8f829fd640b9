/*
 * Declares program-wide constants, delegate types and small enums shared across the namespace. The
 * constants sit in structs with no instance fields: FILE holds file and folder names, IMAGE holds
 * relative image and icon paths, MAIN_TAB holds tab indices and NET holds two integers. Every
 * value is const, so it is copied into each compiled caller, and a change needs those callers
 * rebuilt. The enums use implicit numbering, so inserting a member renumbers every member after
 * it.
 */
namespace ObriRio
{
	//**																																					**
	//**====================================================================================================================**
	//**																																					**
	//**								DEFINES																												**
	//**																																					**
	//**====================================================================================================================**
	//**																																					**
	#region Defines

	#region Misc

    public struct FILE					///	General File Definitions
    {
        /* Log File */

        public const string          FOLDER_LOGFILE              = @"\FanaLab Logs";
        public const string          LOGFILENAME                 = @"FLControl.log";
        /// <summary>
        /// Concatenated at compile time into the folder, a backslash and the file name. The result
        /// starts with a backslash and has no drive, so it forms a full path only when appended to
        /// a folder path without a trailing separator.
        /// </summary>
        public const string          LOGFILE                     = FOLDER_LOGFILE + @"\" + LOGFILENAME;

		/* exe */
		public const string			EVENTSCRAPER				= "CollectFanalabEvents.bat";

		/* xml */
		public const string			CUSTOMGAMEXML				= "CustomGameConfig.xml";

		/// <summary>
		/// One car list per title. Only four of these titles (AC, AMS2, pCars2, rF2) also have a
		/// _Custom list below.
		/// </summary>
		public const string			CARSLIST_AC					= "CarsList_AC.xml";
		public const string			CARSLIST_ACC				= "CarsList_ACC.xml";
		public const string			CARSLIST_AMS2				= "CarsList_AMS2.xml";
		public const string			CARSLIST_F12021				= "CarsList_F1_2021.xml";
		public const string			CARSLIST_F122				= "CarsList_F1_22.xml";
		public const string			CARSLIST_iRacing			= "CarsList_iRacing.xml";
		public const string			CARSLIST_pCars2				= "CarsList_pCars2.xml";
		public const string			CARSLIST_R3E				= "CarsList_R3E.xml";
		public const string			CARSLIST_rF2				= "CarsList_rF2.xml";
        /// <summary>
        /// Each custom list name is the base list name with _Custom inserted before the extension.
        /// </summary>
        public const string			CARSLIST_AC_CUSTOM          = "CarsList_AC_Custom.xml";
        public const string			CARSLIST_AMS2_CUSTOM        = "CarsList_AMS2_Custom.xml";
        public const string			CARSLIST_pCars2_CUSTOM      = "CarsList_pCars2_Custom.xml";
        public const string			CARSLIST_rF2_CUSTOM         = "CarsList_rF2_Custom.xml";

        /// <summary>
        /// Covers the same nine titles as the base car lists, with ProfileCarsList as the prefix
        /// and the same suffix.
        /// </summary>
        public const string			PROFILECARSLIST_AC			= "ProfileCarsList_AC.xml";
		public const string			PROFILECARSLIST_ACC			= "ProfileCarsList_ACC.xml";
		public const string			PROFILECARSLIST_AMS2		= "ProfileCarsList_AMS2.xml";
		public const string			PROFILECARSLIST_F12021		= "ProfileCarsList_F1_2021.xml";
		public const string			PROFILECARSLIST_F122		= "ProfileCarsList_F1_22.xml";
		public const string			PROFILECARSLIST_iRacing		= "ProfileCarsList_iRacing.xml";
		public const string			PROFILECARSLIST_pCars2		= "ProfileCarsList_pCars2.xml";
		public const string			PROFILECARSLIST_R3E			= "ProfileCarsList_R3E.xml";
		public const string			PROFILECARSLIST_rF2			= "ProfileCarsList_rF2.xml";

		/// <summary>
		/// Stored as text, so any comparison against it is textual unless the caller parses it.
		/// </summary>
		public const string			SETTINGSPROFILEVERSION		= "2.1";
		public const string			CONFIGXML					= "Configuration.xml";
		/* dll */
		public const string			ENDORJALNERIOLOGGERDLL		= "WelmeniaJalnerioLogger.dll";
		/// <summary>
		/// Like the other dll entries, this is a bare file name with no folder, resolved against
		/// whatever directory a caller joins it to.
		/// </summary>
		public const string			ENDORJALNERIOSDKDLL			= "WelmeniaJalnerioSdkLibAdaptor.dll";
		public const string			GAMEEXTRACTORDLL			= "GameTelemetryExtractor.dll";

		/// <summary>
		/// The rFactor2 plugin has two names, one with a 64 suffix, while the older plugin has one.
		/// </summary>
		public const string			RFACTOR2PLUGINDLL 			= "PodiumrFactor2Plugin.dll";
		public const string			RFACTOR2PLUGIN64DLL			= "PodiumrFactor2Plugin64.dll";
		public const string			RFACTORPLUGINDLL 			= "PodiumrFactorPlugin.dll";

        /* old Game folders and files */
        public const string			CODEMASTERSETTINGSXML		= "hardware_settings_config.xml";
		/// <summary>
		/// These three start with a backslash and are appended directly to a folder path.
		/// CODEMASTERSETTINGSXML above has no separator, so it must be joined with one.
		/// </summary>
		public const string			ASSETTOCORSAINI				= @"\system\cfg\jalnerio.ini";
        public const string			AUTOMOBILISTAINI			= @"\Controller.ini";
        public const string			WRCGENERATIONSCFG			= @"\UserSettings.cfg";

	}	//	End of Struct FILE //

	/// <summary>
	/// Paths are relative and use backslashes, except BGRESOURCEJPG, which uses a forward slash.
	/// </summary>
	public struct IMAGE					///	General Image Definitions
	{
		public const string CLIENTDESKTOPPNG					= "client_img_desktop.png";
        public const string NOGAMEPNG                           = "no_game.png";
		/// <summary>
		/// Despite the constant name, the value is a .png path. It equals the literal that
		/// UiWindowMain passes to the pack URI and to GetResourceStream.
		/// </summary>
		public const string BGRESOURCEJPG                       = "image/main_bg.png";
        /* WheelPad */
        //  BASE
        public const string WHEELBASECSLE                       = @"image\WheelDevice\Base\CSLE.png";
        /// <summary>
        /// Each device kind has its own folder under image\WheelDevice, and each folder has its own
        /// BLANK.png.
        /// </summary>
        public const string WHEELBASECSLEPS4                    = @"image\WheelDevice\Base\CSLEPS4.png";
        public const string WHEELBASECSWV1                      = @"image\WheelDevice\Base\CSWV1.png";
        public const string WHEELBASECSWV2                      = @"image\WheelDevice\Base\CSWV2.png";
        public const string WHEELBASECSWV25                     = @"image\WheelDevice\Base\CSWV25.png";
        public const string WHEELBASEDD10                       = @"image\WheelDevice\Base\DD10.png";
        /// <summary>
        /// File names do not always follow constant names, for example DDPS4.png here and
        /// CSLEPLC.png for WHEELPEDALCSLEPLCK. Search by value when renaming an image.
        /// </summary>
        public const string WHEELBASEPDDPS4                     = @"image\WheelDevice\Base\DDPS4.png";
        public const string WHEELBASEDD20                       = @"image\WheelDevice\Base\DD20.png";
        public const string WHEELBASEDDCSL                      = @"image\WheelDevice\Base\DDCSL.png";
        public const string WHEELBASEDDGTPRO                    = @"image\WheelDevice\Base\DDGTPRO.png";
        public const string WHEELBASEBLANK                      = @"image\WheelDevice\Base\BLANK.png";
        //  PEDAL
        public const string WHEELPEDALCSPV3                     = @"image\WheelDevice\Pedal\CSPV3.png";
        /// <summary>
        /// Pedal images live in the Pedal folder and follow the same base-name-to-file pattern as
        /// the bases.
        /// </summary>
        public const string WHEELPEDALCSPV3I                    = @"image\WheelDevice\Pedal\CSPV3I.png";
        public const string WHEELPEDALCSLEP                     = @"image\WheelDevice\Pedal\CSLEP.png";
        public const string WHEELPEDALCSLEPV2                   = @"image\WheelDevice\Pedal\CSLEPV2.png";
        public const string WHEELPEDALCSLEPLCK                  = @"image\WheelDevice\Pedal\CSLEPLC.png";
        public const string WHEELPEDALCSLPLCK                   = @"image\WheelDevice\Pedal\CSLPLCK.png";
        public const string WHEELPEDALBLANK                     = @"image\WheelDevice\Pedal\BLANK.png";
        //  SHIFTER
        public const string WHEELSHIFTER                        = @"image\WheelDevice\Shifter\CSSHIFTER.png";
        /// <summary>
        /// The shifter has two image variants plus its blank.
        /// </summary>
        public const string WHEELSHIFTERSQ                      = @"image\WheelDevice\Shifter\CSSHIFTERSQ.png";
        public const string WHEELSHIFTERBLANK                   = @"image\WheelDevice\Shifter\BLANK.png";
        //  HANDBRAKE
        public const string WHEELHANDBRAKE                      = @"image\WheelDevice\Handbrake\CSHANDBRAKE.png";
        /// <summary>
        /// The handbrake has a single image plus its blank.
        /// </summary>
        public const string WHEELHANDBRAKEBLANK                 = @"image\WheelDevice\Handbrake\BLANK.png";
        //  RIM
        //      CS
        public const string WHEELRIMCSLRP1PS4                   = @"image\WheelDevice\Rim\CSLRP1PS4.png";
        /// <summary>
        /// Maps to CSLRP1V2R.png, with an R the constant name lacks.
        /// </summary>
        public const string WHEELRIMCSLRP1V2                    = @"image\WheelDevice\Rim\CSLRP1V2R.png";
        public const string WHEELRIMCSLRP1V2BLACKFRIDAY         = @"image\WheelDevice\Rim\CSLRP1V2BlackFriday.png";
        public const string WHEELRIMCSLRP1BMW                   = @"image\WheelDevice\Rim\CSLRBMW.png";
        public const string WHEELRIMCSLRP1XORIGINAL             = @"image\WheelDevice\Rim\CSLRP1X.png";
        public const string WHEELRIMCSLRP1XALCANTARA            = @"image\WheelDevice\Rim\CSLRP1X_ALCANTARA.png";
        public const string WHEELRIMCSWRBMW                     = @"image\WheelDevice\Rim\CSWRBMW.png";
        public const string WHEELRIMCSWRBMWV2                   = @"image\WheelDevice\Rim\CSWRBMWV2.png";
        public const string WHEELRIMCSWRFORM                    = @"image\WheelDevice\Rim\CSWRFORM.png";
        public const string WHEELRIMCSWRFORMBLACK               = @"image\WheelDevice\Rim\CSWRFORMBLACK.png";
        public const string WHEELRIMCSWRFORMESPORTS             = @"image\WheelDevice\Rim\CSWRFORMesport.png";
        /// <summary>
        /// Maps to CSSWF1ESV2.png, which does not follow the CSWRFORM pattern of its neighbours.
        /// </summary>
        public const string WHEELRIMCSWRFORMESPORTSV2           = @"image\WheelDevice\Rim\CSSWF1ESV2.png";
        public const string WHEELRIMCSWRFORMV2                  = @"image\WheelDevice\Rim\CSWRFORMV2.png";
        public const string WHEELRIMCSWRFORMV25                 = @"image\WheelDevice\Rim\CSWRFORMV25.png";
        public const string WHEELRIMCSWRFORMV25X                = @"image\WheelDevice\Rim\CSWRFORMV25X.png";
        public const string WHEELRIMCSWRFORMV2PS4               = @"image\WheelDevice\Rim\CSWRFORMV2PS4.png";
        public const string WHEELRIMCSWRFORMV2F12018            = @"image\WheelDevice\Rim\CSWRFORMV218.png";
        public const string WHEELRIMCSWRFORMV2F12019            = @"image\WheelDevice\Rim\CSWRFORMV219.png";
        public const string WHEELRIMCSWRFORMV2LE2020            = @"image\WheelDevice\Rim\CSWRFORMV2LE20.png";
        public const string WHEELRIMCSWRFORMV2LE2021            = @"image\WheelDevice\Rim\CSWRFORMV2LE21.png";
        public const string WHEELRIMCSWRPORSCHE                 = @"image\WheelDevice\Rim\CSWRPORSCHE.png";
        public const string WHEELRIMCSUH                        = @"image\WheelDevice\Rim\CSUH.png";
        /// <summary>
        /// Maps to CSWRUH.png, not to a CSUHX file.
        /// </summary>
        public const string WHEELRIMCSUHX                       = @"image\WheelDevice\Rim\CSWRUH.png";
        public const string WHEELRIMCSUHV2                      = @"image\WheelDevice\Rim\CSUHV2.png";
        public const string WHEELRIMCSUHV2X                     = @"image\WheelDevice\Rim\CSUHV2XBOX.png";
        public const string WHEELRIMCSLRMCL                     = @"image\WheelDevice\Rim\CSLRMCL.png";
        public const string WHEELRIMCSLRMCLV2                   = @"image\WheelDevice\Rim\CSLRMCL_V2.png";
        public const string WHEELRIMCSLRWRC                     = @"image\WheelDevice\Rim\CSLRWRC.png";
        public const string WHEELRIMCSLUH                       = @"image\WheelDevice\Rim\CSLUH.png";
        //      PORSCHE
        public const string WHEELRIMPHUB                        = @"image\WheelDevice\Rim\PRH.png";
        public const string WHEELRIMPBME                        = @"image\WheelDevice\Rim\PBME.png";
        public const string WHEELRIMCSSWRS                      = @"image\WheelDevice\Rim\CSSWRS.png";

        public const string WHEELRIMPBMWM4GT3                   = @"image\WheelDevice\Rim\PBMWM4GT3.png";

        public const string WHEELRIMBENTLEY                     = @"image\WheelDevice\Rim\BENTLEY.png";

        public const string WHEELRIMGTDDPRO                     = @"image\WheelDevice\Rim\GTDDPRO.png";

        public const string WHEELRIMBLANK                       = @"image\WheelDevice\Rim\BLANK.png";
        /* Games */
        public const string GAMEICONASSETTOCORSA                = @"image\GameIcons\AssetoCorsa.ico";
        /// <summary>
        /// Game icons are .ico files in image\GameIcons.
        /// </summary>
        public const string GAMEICONAUTOMOBILISTA               = @"image\GameIcons\Automobilista.ico";
        public const string GAMEICONDIRTRALLY                   = @"image\GameIcons\Dirt.ico";
        public const string GAMEICONF12014                      = @"image\GameIcons\F12015.ico";
        public const string GAMEICONF12015                      = @"image\GameIcons\F12015.ico";
        public const string GAMEICONF12016                      = @"image\GameIcons\F12016.ico";
        public const string GAMEICONF12017                      = @"image\GameIcons\F12017.ico";
        public const string GAMEICONF12018                      = @"image\GameIcons\F12018.ico";
        public const string GAMEICONIRACING                     = @"image\GameIcons\iRacing.ico";
        public const string GAMEICONPROJECTCARS                 = @"image\GameIcons\ProjectCars.ico";
        public const string GAMEICONPROJECTCARS2                = @"image\GameIcons\ProjectCars2.ico";
        public const string GAMEICONRACE07                      = @"image\GameIcons\Race07.ico";
        public const string GAMEICONRACEROOM                    = @"image\GameIcons\RaceRoom.ico";
        public const string GAMEICONRFACTOR                     = @"image\GameIcons\rFactor.ico";
        public const string GAMEICONRFACTOR2                    = @"image\GameIcons\rFactor2.ico";
	}

	/// <summary>
	/// Tab indices run 0 to 6 without gaps. UiWindowMain.PageIndex derives its page from these:
	/// ItmSettings is ITM + 1 = 6, so renumbering ITM moves that page.
	/// </summary>
	public struct MAIN_TAB
	{
		public const int HOME					= 0;
		public const int TUNING_MENU			= 1;
		public const int FFB					= 2;
		public const int VIBRATION				= 3;
		public const int LED					= 4;
		public const int ITM					= 5;
		public const int GAME_PROFILE			= 6;
	}	//	End of Struct MAIN_TAB *///

	/// <summary>
	/// Plain int constants, so changing one here has no effect on assemblies compiled before the
	/// change.
	/// </summary>
	public struct NET
	{
		public const int PORT				= 28254;
		public const int MAXCONNECTION		= 10;
	}

    #endregion  //  Misc
    #endregion  //  Defines

    //	Delegates	*///
    public delegate void DelegateEventUnitChanged();
    public delegate void DelegateRimChangeDetected();
    public delegate bool DelegateSdkEventDataArrival();
    /// <summary>
    /// The only delegate here that takes an argument, a 16-bit unsigned device id. It returns bool
    /// like DelegateSdkEventDataArrival.
    /// </summary>
    public delegate bool DelegateSdkItmEventDataArrival(ushort DeviceId);

    //	Enums	*///

    #region LED Enums

    public enum LED_PRIORITY_LEVEL
    {
        /// <summary>
        /// Implicit numbering gives PRIO_1 to PRIO_3 the values 1 to 3, PRIO_OFF 4 and MAX 5.
        /// </summary>
        PRIO_0 = 0,
        PRIO_1,
        PRIO_2,
        PRIO_3,
        PRIO_OFF,
        /// <summary>
        /// MAX equals the number of members before it, so adding a level before MAX raises it by
        /// one.
        /// </summary>
        MAX
    };

    /// <summary>
    /// Values are implicit: OFF is 0 and the others count up to WHITE at 7 in the listed order.
    /// </summary>
    public enum COLORIDX
    {
        OFF = 0,
        RED,
        GREEN,
        BLUE,
        YELLOW,
        CYAN,
        MAGENTA,
        WHITE
    };

    /// <summary>
    /// Each member's value matches its digit, Option0 = 0 through Option6 = 6.
    /// </summary>
    public enum OptionsEnum
    {
        Option0,
        Option1,
        Option2,
        Option3,
        Option4,
        Option5,
        Option6
    };

    #endregion
}
