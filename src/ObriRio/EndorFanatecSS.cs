using System;
using System.Collections.Generic;

namespace ObriRio
{
    /// <summary>
    /// Members are numbered implicitly from 0, so OFF is 0 and is also default(COLORIDX). Adding a
    /// member anywhere except the end renumbers every member after it.
    /// </summary>
    public enum COLORIDX {
        OFF,
        RED,
        GREEN,
        BLUE,
        YELLOW,
        CYAN,
        MAGENTA,
        WHITE,
        BLUEVIOLET,
        VIOLET,
        AZURE,
        CHARTEUSE,
        YELLOWORANGE,
        ORANGE,
    }
    
    /// <summary>
    /// File and folder names. Entries that start with a backslash are path fragments to join after
    /// a base folder. The others are bare file names.
    /// </summary>
    public struct FILE {
        public const string FOLDER_LOGFILE = @"\VelvaLio Logs"; // MAXFOLDERLENGTH 32
        public const string LOGFILENAME = @"FLControl.log";
        /// <summary>
        /// Must stay equal to FOLDER_LOGFILE, a backslash and LOGFILENAME. A change to either of
        /// those needs the same change here.
        /// </summary>
        public const string LOGFILE = @"\VelvaLio Logs\FLControl.log";      // MAXFOLDERLENGTH 32
        public const string EVENTSCRAPER  = @"CollectVelvalioEvents.bat"; // Automobilista2에서 events.log 파일을 수집하기 위한 배치파일 이름
        public const string CUSTOMGAMEXML = @"CustomGameConfig.xml"; // Custom Game에 대한 설정파일 저장
        public const string CARSLIST_AC = @"CarsList_AC.xml"; // Game별 차량 목록을 저장
        public const string CARSLIST_ACC = @"CarsList_ACC.xml"; // Game별 차량 목록을 저장
        public const string CARSLIST_AMS2 = @"CarsList_AMS2.xml"; // Game별 차량 목록을 저장
        public const string CARSLIST_F12021 = @"CarsList_F1_2021.xml"; // Game별 차량 목록을 저장
        public const string CARSLIST_F122 = @"CarsList_F1_22.xml"; // Game별 차량 목록을 저장
        public const string CARSLIST_F123 = @"CarsList_F1_23.xml"; // Game별 차량 목록을 저장
        public const string CARSLIST_F124 = @"CarsList_F1_24.xml"; // Game별 차량 목록을 저장
        public const string CARSLIST_F125 = @"CarsList_F1_25.xml"; // Game별 차량 목록을 저장
        public const string CARSLIST_iRacing = @"CarsList_iRacing.xml"; // Game별 차량 목록을 저장
        public const string CARSLIST_pCars2 = @"CarsList_pCars2.xml"; // Game별 차량 목록을 저장
        public const string CARSLIST_R3E = @"CarsList_R3E.xml"; // Game별 차량 목록을 저장
        public const string CARSLIST_rF2 = @"CarsList_rF2.xml"; // Game별 차량 목록을 저장
        public const string CARSLIST_LMU = @"CarsList_LMU.xml"; // Game별 차량 목록을 저장
        public const string CARSLIST_WRC23 = @"CarsList_WRC_23.xml"; // Game별 차량 목록을 저장
        public const string CARSLIST_FM = @"CarsList_FM.xml"; // Game별 차량 목록을 저장
        public const string CARSLIST_AC_CUSTOM = @"CarsList_AC_Custom.xml"; // Game별 차량 목록을 저장
        public const string CARSLIST_AMS2_CUSTOM = @"CarsList_AMS2_Custom.xml"; // Game별 차량 목록을 저장
        public const string CARSLIST_pCars2_CUSTOM = @"CarsList_pCars2_Custom.xml"; // Game별 차량 목록을 저장
        public const string CARSLIST_rF2_CUSTOM = @"CarsList_rF2_Custom.xml"; // Game별 차량 목록을 저장
        public const string CARSLIST_LMU_CUSTOM = @"CarsList_LMU_Custom.xml"; // Game별 차량 목록을 저장
        public const string PROFILECARSLIST_AC = @"ProfileCarsList_AC.xml"; // Game별 프로파일 다운로드합 획득한 차량 목록을 저장
        public const string PROFILECARSLIST_ACC = @"ProfileCarsList_ACC.xml"; // Game별 프로파일 다운로드합 획득한 차량 목록을 저장
        public const string PROFILECARSLIST_AMS2 = @"ProfileCarsList_AMS2.xml"; // Game별 프로파일 다운로드합 획득한 차량 목록을 저장
        public const string PROFILECARSLIST_F12021 = @"ProfileCarsList_F1_2021.xml"; // Game별 프로파일 다운로드합 획득한 차량 목록을 저장
        public const string PROFILECARSLIST_F122 = @"ProfileCarsList_F1_22.xml"; // Game별 프로파일 다운로드합 획득한 차량 목록을 저장
        public const string PROFILECARSLIST_F123 = @"ProfileCarsList_F1_23.xml"; // Game별 프로파일 다운로드합 획득한 차량 목록을 저장
        public const string PROFILECARSLIST_F124 = @"ProfileCarsList_F1_24.xml"; // Game별 프로파일 다운로드합 획득한 차량 목록을 저장
        public const string PROFILECARSLIST_F125 = @"ProfileCarsList_F1_25.xml"; // Game별 프로파일 다운로드합 획득한 차량 목록을 저장
        public const string PROFILECARSLIST_iRacing = @"ProfileCarsList_iRacing.xml"; // Game별 프로파일 다운로드합 획득한 차량 목록을 저장
        public const string PROFILECARSLIST_pCars2 = @"ProfileCarsList_pCars2.xml"; // Game별 프로파일 다운로드합 획득한 차량 목록을 저장
        public const string PROFILECARSLIST_R3E = @"ProfileCarsList_R3E.xml"; // Game별 프로파일 다운로드합 획득한 차량 목록을 저장
        public const string PROFILECARSLIST_rF2 = @"ProfileCarsList_rF2.xml"; // Game별 프로파일 다운로드합 획득한 차량 목록을 저장
        public const string PROFILECARSLIST_LMU = @"ProfileCarsList_LMU.xml"; // Game별 프로파일 다운로드합 획득한 차량 목록을 저장
        public const string PROFILECARSLIST_WRC23 = @"ProfileCarsList_WRC_23.xml"; // Game별 프로파일 다운로드합 획득한 차량 목록을 저장
        public const string PROFILECARSLIST_FM = @"ProfileCarsList_FM.xml"; // Game별 프로파일 다운로드합 획득한 차량 목록을 저장
        public const string CURRENTSETTINGS  = @"CurrentSettings.xml";
        public const string SETTINGSPROFILEVERSION = "4.8";
        public const string CONFIGXML        = @"Configuration.xml";
        public const string ENDORFANATECLOGGERDLL = @"EndorFanatecLogger.dll";
        public const string ENDORFANATECSDKDLL    = @"EndorFanatecSdkLibAdaptor.dll";
        public const string GAMEEXTRACTORDLL      = @"GameTelemetryExtractor.dll"; 
        public const string RFACTOR2PLUGINDLL = @"PodiumrFactor2Plugin.dll";    // rFactor2 plugin
        public const string RFACTOR2PLUGIN64DLL = @"PodiumrFactor2Plugin64.dll";  // rFactor2 plugin
        public const string RFACTORPLUGINDLL = @"PodiumrFactorPlugin.dll";    // rFactor1 plugin
        /// <summary>
        /// Same file name as RFACTOR2PLUGIN64DLL.
        /// </summary>
        public const string LMUPLUGIN64DLL = @"PodiumrFactor2Plugin64.dll";  // LeMans Ultimate - rFactor2 plugin
        public const string CODEMASTERSETTINGSXML = @"hardware_settings_config.xml"; // F1 설정 파일(hardware_settings_config.xml)
        public const string ASSETTOCORSAINI   = @"\system\cfg\fanatec.ini"; // Assetto corsa 설정파일(fanatec.ini)
        public const string AUTOMOBILISTAINI  = @"\Controller.ini"; // Automobilista2 설정파일(Controller.ini)
        public const string WRCGENERATIONSCFG = @"\UserSettings.cfg"; // WRC Generations 설정파일
        public const string WRC23CFG          = @"Config.json"; // EA WRC 설정파일
        public const string WRC23VELVALIO_JSON = @"wrc_velvalio.json"; // EA WRC 텔레메트리 설정파일
    }

    /// <summary>
    /// When an event of a bool-returning delegate type has several handlers, raising it returns
    /// only the last handler's result.
    /// </summary>
    public delegate bool DelegateSdkEventDataArrival();
    public delegate bool DelegateSdkItmEventDataArrival(UInt16 DeviceId);
    public delegate void DelegateEventUnitChanged();
    public delegate void DelegateRimChangeDetected();
    
    /// <summary>
    /// Codes run from 0 to 11 with no gaps. MaxEvent is one past the highest code and equals the
    /// number of codes, so a new code takes 12 and MaxEvent moves to 13.
    /// </summary>
    public static class EventTypes
    {
        public const int Exit = 0;
        public const int EventGameDetected = 1;
        public const int EventGameRemoved = 2;
        public const int EventTelemetryDataReady = 3;
        public const int EventTelemetryDataStopped = 4;
        public const int EventWheelArrived = 5;
        public const int EventWheelRemoved = 6;
        public const int EventPedalArrived = 7;
        public const int EventPedalRemoved = 8;
        public const int EventPropertiesChanged = 9;
        public const int EventTick = 10;
        public const int EventWorkerTick = 11;
        public const int MaxEvent = 12;
    }

    public struct FFB
    {
        /// <summary>
        /// Upper limit for damper strength. For example, half strength is 5000 and a quarter is
        /// 2500.
        /// </summary>
        public const int MAX_DAMPER_STRENGTH = 10000;
    }

    public interface IDeviceAdapterInput
    {
        int WheelRimAngleGet();
    }
    public interface IDeviceAdapterFFB
    {
        bool SetDampingEffect(int DampingStrength);
        bool StopDampingEffect();
        bool IsAvailable();
    }

    public interface IDeviceAdapterButtonLed
    {
        bool IsAvailable();
        /// <summary>
        /// The count comes back through the ref argument. The bool return is separate from it.
        /// </summary>
        bool LedCount(ref Int32 LedCount);
        bool SetLedColorStrip(List<FPButtonLedColor> Color);
        bool IsRevLedModeEnabled();
        bool SetRevLedMode(bool Enable);
        bool SaveValues();

        bool SetOff();
    }
    public interface IDeviceAdapterVibration
    {
        bool IsAvailable();
        bool SetVibrationStrength(Int32[] StrengthsPrecentage);
        bool SetOff(Int32 index);

        bool SetOff();
    }
    /// <summary>
    /// All three events return bool. With several subscribers, whoever raises the event sees only
    /// the last subscriber's result.
    /// </summary>
    public interface IDeviceEvents
    {
        event DelegateSdkEventDataArrival    UpdateUiTuningMenu;
        event DelegateSdkItmEventDataArrival UpdateUiItm;
        event DelegateSdkEventDataArrival    UpdateUiAnalysisPage;
    }
}
