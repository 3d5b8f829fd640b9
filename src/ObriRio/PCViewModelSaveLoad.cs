/*
 * Connects the save/load tab of the UI to per-game wheel-settings profile files. It handles the
 * tab's commands (save, load, import, export, delete, set default, car-to-profile binding and game
 * feature setup) and reacts to device, game and telemetry events. When a wheel or pedal arrives or
 * is removed, the device objects are stored and the tab's profile, car and binding lists are
 * rebuilt. When a game is detected, its default profile is loaded once; later telemetry frames go
 * to a CDALPManager, which may name a car-bound profile for CarLoadCDALP to load. Every load runs
 * through PrivateLoad, which applies the XML sections, refreshes the active-profile display and
 * raises ProfileChanged. Initialize must supply the shared telemetry store before any game or
 * telemetry event, and ProfileChanged must be assigned before the first successful load or delete.
 */
using EndorFanatecSdkDll;
using GameTelemetry;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Speech.Synthesis;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace ObriRio
{
    /// <summary>
    /// Holds the session state behind the save/load tab: the connected devices, the game currently
    /// running and the one selected in the list, the last car and profile seen, and whether a
    /// default or a car-bound profile is active.
    /// </summary>
    public class PCViewModelSaveLoad
    {
        /// <summary>
        /// All UI state is read from and written to this shared singleton; the constructor also
        /// installs every command handler on it, so only one view model should drive it.
        /// </summary>
        private PCUiUserControlTabSaveLoad m_UiSaveLoad = PCUiUserControlTabSaveLoad.Instance;
        /// <summary>
        /// Starting folder of the import file dialog, which is the current user's Personal
        /// (Documents) folder.
        /// </summary>
        private string m_ImportDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        /// <summary>
        /// Null while no wheel is connected; methods that read wheel properties either test for
        /// null or catch the resulting exception.
        /// </summary>
        private EfsdDeviceWheel m_DeviceWheel;
        private EfsdDevicePedal m_DevicePedal;
        /// <summary>
        /// Created anew on each wheel arrival and bound to that wheel; EventWheelRemoved unbinds
        /// and releases it.
        /// </summary>
        private EfsdTuningMenu m_TuningMenu;
        /// <summary>
        /// Shared telemetry store that DataGet reads for keys such as "Major", "Minor", "CarId",
        /// "CarIdLong" and "IsInGame"; set by Initialize.
        /// </summary>
        private PCGameTelemetryDataJsonShared m_TelemetryDataJsonShared;
        /// <summary>
        /// Read from the tuning menu when a wheel arrives and passed to every
        /// PCXmlFileWheelSettings.Load and Save call.
        /// </summary>
        bool m_IsAutoSetupAvailable = false;
        /// <summary>
        /// True after a car-bound profile has been loaded; cleared when a default profile is loaded
        /// or when the car bindings are edited.
        /// </summary>
        private bool m_IsLoaded = false;

        /// <summary>
        /// True once a game's default profile has been auto-loaded; while set, EventGameDetected
        /// returns at once, and EventGameRemoved or a car-bound load clears it.
        /// </summary>
        bool m_IsLoadedDefault = false;

        /// <summary>
        /// Short game tags such as "AC" or "F1", written by DetectCurrentGame and
        /// DetectCurrentGameListItem; SetDetectAndBindButton compares the two to see whether the
        /// list selection matches the running game.
        /// </summary>
        String m_currentRunningGame = "UNDEFINED";
        String m_currentSelectedGameListItem = "UNDEFINED";
        /// <summary>
        /// m_currentCarName is only set to a real name by SetDetectAndBindButtonToBindEnabledState;
        /// every other button state resets it to null.
        /// </summary>
        String m_currentCarId = null;
        String m_currentCarName = null;

        /// <summary>
        /// Game tag last settled on by detection; while it equals m_currentRunningGame,
        /// EventTelemetryDataReady skips the per-game detection block.
        /// </summary>
        string m_prevGame = null;
        string m_PrevCarId = null;
        string m_PrevCarIdLong = null;
        string m_PrevProfile = null;
        string m_PrevProfileLong = null;
        string m_CurrentProfile = "UNDEFINED";

        /// <summary>
        /// One flag per known game id pair, set from telemetry by DetectCurrentGame; several pairs
        /// share the tag "F1", so these flags tell the years apart where the tag cannot.
        /// </summary>
        bool IsACCurrentGame = false;
        bool IsACCCurrentGame = false;
        bool IsAMS2CurrentGame = false;
        bool IsF12021CurrentGame = false;
        bool IsF122CurrentGame = false;
        bool IsF123CurrentGame = false;
        bool IsF124CurrentGame = false;
        bool IsF125CurrentGame = false;
        bool IsiRacingCurrentGame = false;
        bool IsR3ECurrentGame = false;
        bool IsrF2CurrentGame = false;
        bool IsLMUCurrentGame = false;
        bool IsWRC23CurrentGame = false;
        bool IsFMCurrentGame = false;

        /// <summary>
        /// Same game id pairs as above, but matched against the game selected in the tab's game
        /// list rather than the running game.
        /// </summary>
        bool IsAcCurrentGameList = false;
        bool IsACCCurrentGameList = false;
        bool IsAMS2CurrentGameList = false;
        bool IsF12021CurrentGameList = false;
        bool IsF122CurrentGameList = false;
        bool IsF123CurrentGameList = false;
        bool IsF124CurrentGameList = false;
        bool IsF125CurrentGameList = false;
        bool IsiRacingCurrentGameList = false;
        bool IsR3ECurrentGameList = false;
        bool IsrF2CurrentGameList = false;
        bool IsLMUCurrentGameList = false;
        bool IsWRC23CurrentGameList = false;
        bool IsFMCurrentGameList = false;

        /// <summary>
        /// Set by EventGameRemoved and cleared by EventGameDetected; while set, CarLoad and
        /// CarLoadCDALP return without loading anything.
        /// </summary>
        private bool m_GameStopped = false;


        private bool m_CustomCar = false;
        /// <summary>
        /// Raised with the game ids after each successful PrivateLoad, and with -1, -1 after a
        /// profile file is deleted.
        /// </summary>
        public delegate void DelegateProfileState(int MajorId, int MinorId);
        public DelegateProfileState ProfileChanged { get; set; }

        static System.Speech.Synthesis.SpeechSynthesizer speaker;

        /// <summary>
        /// Telemetry frame from the previous supported update, paired with the new frame in
        /// GTDataInfo so the manager can compare the two.
        /// </summary>
        private GTData _GTDataPrevios;

        int PrevFrameId = -1;
        /// <summary>
        /// Decides from telemetry frames and the profile-to-car list which car-bound profile should
        /// be active.
        /// </summary>
        CDALPManager _CDALPManager = new CDALPManager();
       
        /// <summary>
        /// Wires each tab command to its handler; the relay ignores the command parameter, so every
        /// handler reads what it needs from m_UiSaveLoad.
        /// </summary>
        public PCViewModelSaveLoad()
        {
            m_UiSaveLoad.CommandSave = new PCUiCommandRelay((param) => this.PrivateTrySave());
            m_UiSaveLoad.CommandLoad = new PCUiCommandRelay((param) => this.PrivateTryLoad());
            m_UiSaveLoad.CommandImport = new PCUiCommandRelay((param) => this.PrivateTryImport());
            m_UiSaveLoad.CommandExport = new PCUiCommandRelay((param) => this.PrivateTryExport());
            m_UiSaveLoad.CommandDelete = new PCUiCommandRelay((param) => this.PrivateTryDelete());
            m_UiSaveLoad.CommandSetAsDefault = new PCUiCommandRelay((param) => this.PrivateSetAsDefault());
            m_UiSaveLoad.CommandGameTelemetrySetup = new PCUiCommandRelay((param) => this.PrivateGameTelemetrySetup());
            m_UiSaveLoad.CommandGameNativeLedFeatureDisable = new PCUiCommandRelay((param) => this.PrivateGameNativeLedFeatureDisable());
            m_UiSaveLoad.CommandGameNativeLedFeatureEnable = new PCUiCommandRelay((param) => this.PrivateNativeLedFeatureEnable());
            m_UiSaveLoad.CommandGameRecommendedSettings = new PCUiCommandRelay((param) => this.PrivateRecommendedSettings());
            m_UiSaveLoad.CommandSaveProfileCarsListAdd = new PCUiCommandRelay((param) => this.PrivateTrySaveProfileCarsListAdd());
            m_UiSaveLoad.CommandSaveProfileCarsListRemove = new PCUiCommandRelay((param) => this.PrivateTrySaveProfileCarsListRemove());
            m_UiSaveLoad.CommandSaveCustomCarsList = new PCUiCommandRelay((param) => this.PrivateTrySaveCustomCarsList());
            m_UiSaveLoad.CommandGameSelectionChangedTelemetry = new PCUiCommandRelay((param) => this.PrivateGameSelectionChanged());
        }

        /// <summary>
        /// Must be called before any game, telemetry or binding-removal handler runs, because those
        /// dereference m_TelemetryDataJsonShared without a null check.
        /// </summary>
        public void Initialize(PCGameTelemetryDataJsonShared TelemetryDataJsonShared)
        {
            m_TelemetryDataJsonShared = TelemetryDataJsonShared;
        }

        /// <summary>
        /// Binds a newly connected wheel: creates and attaches the tuning menu first, because the
        /// auto-setup query on it needs a wheel, then rebuilds the lists and refreshes which
        /// checkboxes and buttons are enabled.
        /// </summary>
        public void EventWheelArrived(EfsdDeviceWheel DeviceWheel)
        {
            m_DeviceWheel = DeviceWheel;
            m_TuningMenu = new EfsdTuningMenu();
            m_TuningMenu.DeviceWheelSet(DeviceWheel);
            // Copies the recommended profile for this base and wheel type into the local settings
            // folder before the profile list is rebuilt, so the list can include it.
            PCXmlFileWheelSettings.PwsRecommendedProfileDuplicateLocally(m_DeviceWheel.Properties.BaseType, m_DeviceWheel.Properties.WheelType);
            m_IsAutoSetupAvailable = m_TuningMenu.TuningMenuIsAutoSetupAvailable();
            m_UiSaveLoad.IsDeviceWheelPresent = true;
            // An empty name means no profile is preselected in the rebuilt list.
            m_UiSaveLoad.ProfileListBuild("");

            m_UiSaveLoad.CarListBuild();
            m_UiSaveLoad.ProfileToCarListBuild();

            m_UiSaveLoad.WheelDeviceProperties = m_DeviceWheel.Properties;
            m_UiSaveLoad.SaveCheckboxEnabledWheelUpdate();

            // For the seven listed base types, both the ITM save and load checkboxes start
            // checked; PrivateSave forces ITM and vibration saving for the same set.
            if (m_DeviceWheel.Properties.BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDD ||
                m_DeviceWheel.Properties.BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDDPlus ||
                m_DeviceWheel.Properties.BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLDD ||
                m_DeviceWheel.Properties.BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.GTDDPRO ||
                m_DeviceWheel.Properties.BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2 ||
                m_DeviceWheel.Properties.BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1_PS4 ||
                m_DeviceWheel.Properties.BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1)
            {
                m_UiSaveLoad.CheckboxIsItmSaveChecked = true;
                m_UiSaveLoad.CheckboxIsItmLoadChecked = true;
            }

            // Runs after the checkboxes change so the button states reflect them, then reapplies
            // the LED section of the active profile to the new wheel.
            m_UiSaveLoad.SaveLoadButtonEnabledSet();
            PrivateLedRevProfileSettingReload();
        }

        /// <summary>
        /// Expects a preceding EventWheelArrived, since m_TuningMenu is only created there and is
        /// dereferenced here without a check.
        /// </summary>
        public void EventWheelRemoved()
        {
            m_DeviceWheel = null;
            m_TuningMenu.DeviceWheelSet(null);
            m_TuningMenu.Release();
            m_UiSaveLoad.IsDeviceWheelPresent = false;
            m_UiSaveLoad.WheelDeviceProperties = null;
            m_UiSaveLoad.SaveCheckboxEnabledWheelUpdate();
            m_UiSaveLoad.SaveLoadButtonEnabledSet();
            // Passing 0, 0 runs the recommended-profile copy with no device types.
            PCXmlFileWheelSettings.PwsRecommendedProfileDuplicateLocally(0,0);
            m_UiSaveLoad.ProfileListBuild("");
            m_UiSaveLoad.CarListBuild();
            m_UiSaveLoad.ProfileToCarListBuild();
        }

        /// <summary>
        /// Records the standalone pedal, then rebuilds the lists and refreshes checkbox and button
        /// enabling, as for a wheel arrival.
        /// </summary>
        public void EventPedalArrived(EfsdDevicePedal DevicePedal)
        {
            m_DevicePedal = DevicePedal;
            m_UiSaveLoad.PedalDeviceProperties = m_DevicePedal.Properties;
            m_UiSaveLoad.IsDevicePedalPresent = true;
            m_UiSaveLoad.ProfileListBuild("");
            m_UiSaveLoad.CarListBuild();
            m_UiSaveLoad.ProfileToCarListBuild();

            m_UiSaveLoad.SaveCheckboxEnabledWheelUpdate();
            m_UiSaveLoad.SaveLoadButtonEnabledSet();
        }

        /// <summary>
        /// Clears the pedal; PrivateSave and the device-match checks then fall back to the pedal
        /// type reported by the wheel.
        /// </summary>
        public void EventPedalRemoved()
        {
            m_DevicePedal = null;
            if (m_DeviceWheel != null)
            {
                var SteeringwheelType = m_DeviceWheel.Properties.SteeringWheelType;
            }
            m_UiSaveLoad.PedalDeviceProperties = null;
            m_UiSaveLoad.IsDevicePedalPresent = false;
            m_UiSaveLoad.SaveCheckboxEnabledWheelUpdate();
            m_UiSaveLoad.SaveLoadButtonEnabledSet();
        }

        /// <summary>
        /// Auto-loads the game's default profile once per game session: it selects the game in the
        /// list, notifies the CDALP manager, reads the default file name from the game config and,
        /// after an optional device check, loads every section the file contains.
        /// </summary>
        public async void EventGameDetected(int MajorId, int MinorId)
        {
            // A default is already loaded for this session, so repeated detections are ignored
            // until EventGameRemoved clears the flag.
            if (m_IsLoadedDefault == true)
            {
                return;
            }
            m_UiSaveLoad.GameListSelectedSet(MajorId.ToString(), MinorId.ToString());

            // The manager is notified before the default check, so it learns of the game even when
            // no default profile exists.
            _CDALPManager.EventGameArrived(MajorId, MinorId);
                
            PCXmlFileGameConfig GameConfig = new PCXmlFileGameConfig();
            GameConfig.Initialize();
            // The default profile file name is taken from the config entry whose index matches the
            // major/minor pair.
            int Index = GameConfig.GameIndexGet(MajorId, MinorId);
            String DefaultSetting = GameConfig.GameProfileList[Index];

            // A newly detected game lifts the block that EventGameRemoved put on CarLoad and
            // CarLoadCDALP.
            m_GameStopped = false;

            // No default configured for this game: the active-profile mismatch display is
            // refreshed and nothing is loaded.
            if (DefaultSetting == "")
            {
                m_UiSaveLoad.ActiveProfileGameMismatchUpdate();
                return;
            }

            // These defaults remain if the profile holds no device info; they are the
            // UNINITIALIZED constants as text, which the device checks later parse with
            // Convert.ToInt32.
            string BaseType = EndorFanatecSdkLibAdaptor.BASE_TYPE.UNINITIALIZED.ToString();
            string WheelType = EndorFanatecSdkLibAdaptor.WHEEL_TYPE.UNINITIALIZED.ToString();
            string SWType = EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED.ToString();
            string PedalType = EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNINITIALIZED.ToString();
            String isAdEnabled = false.ToString();
            String wasRecommended = false.ToString();
            Int16 ButtonLedType = EndorFanatecSdkLibAdaptor.BUTTONLED_TYPE.UNINITIALIZED;

            // Profiles live in one folder per game, named after the ids; for example, major 4 and
            // minor 9 give the APPDATASETTINGSFOLDER path followed by \4_9.
            string GameSettingsDir = DIR.APPDATASETTINGSFOLDER + "\\" + MajorId.ToString() + "_" + MinorId.ToString();
            PCXmlFileWheelSettings.PreLoadDeviceInfo(GameSettingsDir + "\\" + DefaultSetting, ref BaseType, ref WheelType, ref SWType, ref PedalType, ref isAdEnabled, ref wasRecommended, false);

            // With the mismatch warning off, loadPws stays true here; unlike CarLoad, the stored
            // registry answer is not consulted.
            bool isCheckWarning = PCUiUserControlFlyoutSettings.Instance.DeviceMismatchWarningIsChecked;
            bool loadPws = true;

            if (isCheckWarning == true)
            {
                // The await yields until the user answers, and m_IsLoadedDefault is only set after
                // that, so a second detection during the dialog is not blocked by it.
                loadPws = await PrivateIsDevicesMatchAutoLoad(BaseType, WheelType, SWType, PedalType);
            }

            if (loadPws)
            {
                try
                {
                    if (m_DeviceWheel != null)
                    {
                        ButtonLedType = m_DeviceWheel.Properties.ButtonLedType;
                    }
                }
                catch (Exception)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelSaveLoad::EventGameDetected m_Device NULL");
                }

                String profilePath = GameSettingsDir + "\\" + DefaultSetting;

                // Each section is loaded only if its pre-load returns non-null, which means the
                // file holds that section; the four LED sections are combined into one LED flag
                // and the two ITM sections into one ITM flag.
                Boolean LoadTuningMenu = PCXmlFileWheelSettings.PreLoadTuningMenu(profilePath) != null;
                Boolean LoadDynamicFfb = PCXmlFileWheelSettings.PreLoadDynamicFfb(profilePath) != null;
                Boolean LoadVibration = PCXmlFileWheelSettings.PreLoadVibration(profilePath) != null;
                Boolean LoadLedDisplay1 = PCXmlFileWheelSettings.PreLoadLedDisplay(profilePath) != null;
                Boolean LoadLedFlags = PCXmlFileWheelSettings.PreLoadLedFlags(profilePath) != null;
                Boolean LoadLedDisplay2 = PCXmlFileWheelSettings.PreLoadRevLed(profilePath) != null;
                Boolean LoadLedDisplay3 = PCXmlFileWheelSettings.PreLoadRevLedBase(profilePath) != null;
                Boolean LoadItmBase = PCXmlFileWheelSettings.PreLoadWheelBaseITM(profilePath) != null;
                Boolean LoadItmRim = PCXmlFileWheelSettings.PreLoadWheelRimITM(profilePath) != null;

                // Loads from the per-game folder and ignores the tab's load checkboxes;
                // ButtonLedType stays UNINITIALIZED when no wheel is connected.
                PrivateLoad(GameSettingsDir, DefaultSetting, MajorId, MinorId, LoadTuningMenu, LoadDynamicFfb, LoadVibration, LoadLedDisplay1 || LoadLedFlags || LoadLedDisplay2 || LoadLedDisplay3, LoadItmBase || LoadItmRim, ButtonLedType);
                // Loading the default resets the manager's idea of which car-bound profile is
                // loaded, so a later car match can load again.
                _CDALPManager.ClearLoadedProfile();
                m_UiSaveLoad.ProfileListBuild(Path.GetFileNameWithoutExtension(DefaultSetting)); 
                // Marks the default as active: blocks further auto-loads and records that no
                // car-bound profile is loaded.
                m_IsLoadedDefault = true;
                m_IsLoaded = false;
            }
        }

        /// <summary>
        /// Loads the profile bound to carId in the profile-to-car list; it returns at once when no
        /// binding matches or when the game has been stopped.
        /// </summary>
        public async void CarLoad(int MajorId, int MinorId, string carId)
        {
            // Only the first match in ProfileCarList is used, and the search stops at the first
            // entry with a null id.
            var ProfileName = GetProfileName(carId);
            if (ProfileName == null || m_GameStopped)
            {
                return;
            }
            m_UiSaveLoad.GameListSelectedSet(MajorId.ToString(), MinorId.ToString());
            PCXmlFileGameConfig GameConfig = new PCXmlFileGameConfig();
            GameConfig.Initialize();
            int index = GameConfig.GameIndexGet(MajorId, MinorId);
            String DefaultSetting = GameConfig.GameProfileList[index];

            string BaseType = EndorFanatecSdkLibAdaptor.BASE_TYPE.UNINITIALIZED.ToString();
            string WheelType = EndorFanatecSdkLibAdaptor.WHEEL_TYPE.UNINITIALIZED.ToString();
            string SWType = EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED.ToString();
            string PedalType = EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNINITIALIZED.ToString();
            String isAdEnabled = false.ToString();
            String wasRecommended = false.ToString();
            Int16 ButtonLedType = EndorFanatecSdkLibAdaptor.BUTTONLED_TYPE.UNINITIALIZED;

            string GameSettingsDir = DIR.APPDATASETTINGSFOLDER + "\\" + MajorId.ToString() + "_" + MinorId.ToString();
            PCXmlFileWheelSettings.PreLoadDeviceInfo(GameSettingsDir + "\\" + ProfileName, ref BaseType, ref WheelType, ref SWType, ref PedalType, ref isAdEnabled, ref wasRecommended, false);

            bool isCheckWarning = PCUiUserControlFlyoutSettings.Instance.DeviceMismatchWarningIsChecked;
            bool loadPws = true;

            if (isCheckWarning == true)
            {
                loadPws = await PrivateIsDevicesMatchAutoLoad(BaseType, WheelType, SWType, PedalType);
            }
            else
            {
                // With the warning disabled, the per-user registry value DeviceMismatchOk decides
                // whether to load; PrivateIsDevicesMatchAutoLoad writes that value each time it
                // asks the user.
                PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Settings", "DeviceMismatchOk", ref loadPws);
            }

            if (loadPws)
            {
                // There is no null test here, so with no wheel the property access throws and is
                // logged, and ButtonLedType stays UNINITIALIZED.
                try
                {
                    ButtonLedType = m_DeviceWheel.Properties.ButtonLedType;
                }
                catch (Exception)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelSaveLoad::CarLoad m_Device NULL");
                }

                String profilePath = GameSettingsDir + "\\" + ProfileName;

                Boolean LoadTuningMenu = PCXmlFileWheelSettings.PreLoadTuningMenu(profilePath) != null;
                Boolean LoadDynamicFfb = PCXmlFileWheelSettings.PreLoadDynamicFfb(profilePath) != null;
                Boolean LoadVibration = PCXmlFileWheelSettings.PreLoadVibration(profilePath) != null;
                Boolean LoadLedDisplay1 = PCXmlFileWheelSettings.PreLoadLedDisplay(profilePath) != null;
                Boolean LoadLedFlags = PCXmlFileWheelSettings.PreLoadLedFlags(profilePath) != null;
                Boolean LoadLedDisplay2 = PCXmlFileWheelSettings.PreLoadRevLed(profilePath) != null;
                Boolean LoadLedDisplay3 = PCXmlFileWheelSettings.PreLoadRevLedBase(profilePath) != null;
                Boolean LoadItmBase = PCXmlFileWheelSettings.PreLoadWheelBaseITM(profilePath) != null;
                Boolean LoadItmRim = PCXmlFileWheelSettings.PreLoadWheelRimITM(profilePath) != null;

                if (ProfileName == null && DefaultSetting == "")
                {
                    return;
                }
                if (ProfileName == null && DefaultSetting != "")
                {
                    if (!m_IsLoadedDefault)
                    {
                        PrivateLoad(GameSettingsDir, DefaultSetting, MajorId, MinorId, LoadTuningMenu, LoadDynamicFfb, LoadVibration, LoadLedDisplay1 || LoadLedFlags || LoadLedDisplay2 || LoadLedDisplay3, LoadItmBase || LoadItmRim, ButtonLedType);
                        m_UiSaveLoad.ProfileListBuild(Path.GetFileNameWithoutExtension(DefaultSetting));
                        m_IsLoadedDefault = true;
                        m_IsLoaded = false;
                    }
                }
                else
                {
                    // The bound profile replaces the default: m_PrevProfile records it,
                    // m_IsLoadedDefault is cleared so a new detection may reload the default, and
                    // m_IsLoaded marks a car-bound profile as active.
                    PrivateLoad(GameSettingsDir, ProfileName, MajorId, MinorId, LoadTuningMenu, LoadDynamicFfb, LoadVibration, LoadLedDisplay1 || LoadLedFlags || LoadLedDisplay2 || LoadLedDisplay3, LoadItmBase || LoadItmRim, ButtonLedType);
                    m_UiSaveLoad.ProfileListBuild(Path.GetFileNameWithoutExtension(ProfileName));
                    m_PrevProfile = ProfileName;
                    m_PrevProfileLong = ProfileName;
                    m_IsLoadedDefault = false;
                    m_IsLoaded = true;
                }
            }
        }

        /// <summary>
        /// Same path as CarLoad, but the profile name comes from CDALPManager.ProfileChangeDetect
        /// instead of a lookup by car id, and the manager is told afterwards which profile was
        /// loaded.
        /// </summary>
        public async void CarLoadCDALP(int MajorId, int MinorId, string ProfileName)
        {
            if (ProfileName == null || m_GameStopped)
            {
                return;
            }
            // Selecting the game in the list also drives DetectCurrentGameListItem on the next
            // telemetry frame.
            m_UiSaveLoad.GameListSelectedSet(MajorId.ToString(), MinorId.ToString());
            PCXmlFileGameConfig GameConfig = new PCXmlFileGameConfig();
            GameConfig.Initialize();
            int index = GameConfig.GameIndexGet(MajorId, MinorId);
            String DefaultSetting = GameConfig.GameProfileList[index];

            string BaseType = EndorFanatecSdkLibAdaptor.BASE_TYPE.UNINITIALIZED.ToString();
            string WheelType = EndorFanatecSdkLibAdaptor.WHEEL_TYPE.UNINITIALIZED.ToString();
            string SWType = EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED.ToString();
            string PedalType = EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNINITIALIZED.ToString();
            String isAdEnabled = false.ToString();
            String wasRecommended = false.ToString();
            Int16 ButtonLedType = EndorFanatecSdkLibAdaptor.BUTTONLED_TYPE.UNINITIALIZED;

            string GameSettingsDir = DIR.APPDATASETTINGSFOLDER + "\\" + MajorId.ToString() + "_" + MinorId.ToString();
            PCXmlFileWheelSettings.PreLoadDeviceInfo(GameSettingsDir + "\\" + ProfileName, ref BaseType, ref WheelType, ref SWType, ref PedalType, ref isAdEnabled, ref wasRecommended, false);

            bool isCheckWarning = PCUiUserControlFlyoutSettings.Instance.DeviceMismatchWarningIsChecked;
            bool loadPws = true;

            if (isCheckWarning == true)
            {
                loadPws = await PrivateIsDevicesMatchAutoLoad(BaseType, WheelType, SWType, PedalType);
            }
            else
            {
                // As in CarLoad, with the warning off, the last answer stored in the registry
                // decides whether to load.
                PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Settings", "DeviceMismatchOk", ref loadPws);
            }

            if (loadPws)
            {
                try
                {
                    // ButtonLedType is passed to Load; without a wheel it stays UNINITIALIZED.
                    if (m_DeviceWheel != null)
                    {
                        ButtonLedType = m_DeviceWheel.Properties.ButtonLedType;
                    }
                }
                catch (Exception)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelSaveLoad::CarLoadCDALP m_Device NULL");
                }

                String profilePath = GameSettingsDir + "\\" + ProfileName;

                // Only sections present in the file are requested; a profile with only LED data
                // therefore loads only LEDs.
                Boolean LoadTuningMenu = PCXmlFileWheelSettings.PreLoadTuningMenu(profilePath) != null;
                Boolean LoadDynamicFfb = PCXmlFileWheelSettings.PreLoadDynamicFfb(profilePath) != null;
                Boolean LoadVibration = PCXmlFileWheelSettings.PreLoadVibration(profilePath) != null;
                Boolean LoadLedDisplay1 = PCXmlFileWheelSettings.PreLoadLedDisplay(profilePath) != null;
                Boolean LoadLedFlags = PCXmlFileWheelSettings.PreLoadLedFlags(profilePath) != null;
                Boolean LoadLedDisplay2 = PCXmlFileWheelSettings.PreLoadRevLed(profilePath) != null;
                Boolean LoadLedDisplay3 = PCXmlFileWheelSettings.PreLoadRevLedBase(profilePath) != null;
                Boolean LoadItmBase = PCXmlFileWheelSettings.PreLoadWheelBaseITM(profilePath) != null;
                Boolean LoadItmRim = PCXmlFileWheelSettings.PreLoadWheelRimITM(profilePath) != null;

                if (ProfileName == null && DefaultSetting == "")
                {
                    return;
                }
                if (ProfileName == null && DefaultSetting != "")
                {
                    if (!m_IsLoadedDefault)
                    {
                        PrivateLoad(GameSettingsDir, DefaultSetting, MajorId, MinorId, LoadTuningMenu, LoadDynamicFfb, LoadVibration, LoadLedDisplay1 || LoadLedFlags || LoadLedDisplay2 || LoadLedDisplay3, LoadItmBase || LoadItmRim, ButtonLedType);
                        m_UiSaveLoad.ProfileListBuild(Path.GetFileNameWithoutExtension(DefaultSetting));
                        m_IsLoadedDefault = true;
                        m_IsLoaded = false;
                    }
                }
                else
                {
                    // Loads the profile chosen by the manager and marks it as the active car-bound
                    // profile.
                    PrivateLoad(GameSettingsDir, ProfileName, MajorId, MinorId, LoadTuningMenu, LoadDynamicFfb, LoadVibration, LoadLedDisplay1 || LoadLedFlags || LoadLedDisplay2 || LoadLedDisplay3, LoadItmBase || LoadItmRim, ButtonLedType);
                    m_UiSaveLoad.ProfileListBuild(Path.GetFileNameWithoutExtension(ProfileName));
                    m_PrevProfile = ProfileName;
                    m_PrevProfileLong = ProfileName;
                    m_IsLoadedDefault = false;
                    m_IsLoaded = true;

                    // Reporting the loaded name back lets the manager avoid returning the same
                    // profile again on the next frames.
                    _CDALPManager.ProfileLoaded(ProfileName);
                }
            }
        }
        /// <summary>
        /// Returns the profile file name bound to carId, or null when none matches; the comparison
        /// is an exact, case-sensitive string match.
        /// </summary>
        private string GetProfileName(string carId)
        {
            string ProfileName = null;
            foreach (var profile in m_UiSaveLoad.ProfileCarList)
            {
                // An entry with a null id ends the scan, so bindings listed after such an entry
                // are never matched.
                if (profile.ProfileListItemId == null)
                {
                    break;
                }
                if (profile.ProfileListItemId.ToString() == carId)
                {
                    ProfileName = profile.ProfileListItemProfileName.ToString();
                    break;
                }
            }
            return ProfileName;
        }
        /// <summary>
        /// Maps a car id to its display name in CarList, or null when absent; locking CarList keeps
        /// this read apart from GetCarName's.
        /// </summary>
        private string GetFriendlyCarName(string carName)
        {
            lock (m_UiSaveLoad.CarList)
            {
                string friendly = null;
                foreach (var car in m_UiSaveLoad.CarList)
                {
                    if (car.CarListItemId == carName)
                    {
                        friendly = car.CarListItemCarName;
                        break;
                    }
                }
                return friendly;
            }
        }
        /// <summary>
        /// Ends the game session: resets the default-loaded flag, notifies the manager, runs
        /// CarLoad with an empty car id, then clears every piece of per-game state and sets
        /// m_GameStopped so later car loads are blocked until the next detection.
        /// </summary>
        public void EventGameRemoved()
        {
            m_IsLoadedDefault = false;

            int major = -1;
            int minor = -1;
            String carid = "";

            // The ids are read from the shared store, so they are whatever the last telemetry
            // update left there; both stay -1 if the keys are missing.
            m_TelemetryDataJsonShared.DataGet("Major", ref major);
            m_TelemetryDataJsonShared.DataGet("Minor", ref minor);

            _CDALPManager.EventGameProcessStopped();

            // Runs before m_GameStopped is set, so the early return in CarLoad depends only on
            // whether any binding matches the empty id.
            CarLoad(major, minor, carid);

            m_UiSaveLoad.ActiveProfileGameMismatchUpdate();

            // The car button goes back to its inactive default text and state.
            m_UiSaveLoad.ButtonDetectCarEnabled = false;
            m_UiSaveLoad.CurrentCar = "Detect custom car";
            m_currentCarId = null; 
            m_currentCarName = null;
            m_PrevCarId = null;
            m_PrevProfile = null;
            m_prevGame = null;
            m_currentRunningGame = "UNDEFINED";
            m_currentSelectedGameListItem = "UNDEFINED";

            // All running-game flags are cleared; with m_prevGame null and m_GameStopped true,
            // every later frame reruns detection until a game is detected again.
            IsACCurrentGame = false;
            IsACCCurrentGame = false;
            IsAMS2CurrentGame = false;
            IsF12021CurrentGame = false;
            IsF122CurrentGame = false;
            IsF123CurrentGame = false;
            IsF124CurrentGame = false;
            IsF125CurrentGame = false;
            IsiRacingCurrentGame = false;
            IsR3ECurrentGame = false;
            IsrF2CurrentGame = false;
            IsLMUCurrentGame = false;
            IsWRC23CurrentGame = false;
            IsFMCurrentGame = false;

            m_GameStopped = true;
            m_CustomCar = false;
        }

        /// <summary>
        /// Shows the detect prompt, or the car name when one is given, and enables the button for
        /// detecting a custom car.
        /// </summary>
        private void SetDetectAndBindButtonToDetectState(string CarName = "")
        {
            if (CarName.Length == 0)
            {
                m_UiSaveLoad.CurrentCar = "Detect custom car";
            }
            else
            {
                m_UiSaveLoad.CurrentCar = "Add current car [" + CarName + "] to profile";
            }

            m_UiSaveLoad.ButtonDetectCarEnabled = true;
            m_currentCarName = null;
        }

        /// <summary>
        /// Shows the detect prompt but disables the button; used for games that do not support
        /// custom cars.
        /// </summary>
        private void SetDetectAndBindButtonToDetectDeactivateState()
        {
            m_UiSaveLoad.CurrentCar = "Detect custom car";
            m_UiSaveLoad.ButtonDetectCarEnabled = false;
            m_currentCarName = null;
        }
        /// <summary>
        /// Decides the car button's text and state from the running game, the car ids and the
        /// selected profile's bindings.
        /// </summary>
        private void SetDetectAndBindButton(bool IsGameRunning, string CarId, string CarIdLong)
        {

            // The non-short-circuit | evaluates every operand, so IsCarAlreadyBound runs on every
            // call and may disable the button even when another condition already applies. For
            // example, a running game with a known car, a matching list item and an unbound car
            // gives false, so the enabled state is chosen.
            bool BindDisabled = (!IsGameRunning |
                                          (CarId == "") |
                                          (m_currentSelectedGameListItem != m_currentRunningGame) |
                                          IsCarAlreadyBound(CarId, CarIdLong));
            // An empty result means the car is in neither the standard nor the custom list.
            string CarNameAsStr = GetCarName(CarId, CarIdLong);
            if (BindDisabled)
            {
                SetDetectAndBindButtonToBindDisabledState(CarNameAsStr);
            }
            else
            {
                // A known car is offered for binding to the selected profile; an unknown car falls
                // back to detection only in games that support custom cars.
                if (CarNameAsStr != string.Empty)
                {
                    SetDetectAndBindButtonToBindEnabledState(CarNameAsStr);
                }
                else
                {
                    if (IsGameCustomCarSupporting())
                    {
                        SetDetectAndBindButtonToDetectState(CarNameAsStr);
                    }
                    else
                    {
                        SetDetectAndBindButtonToDetectDeactivateState();
                    }
                }
            }
        }
        /// <summary>
        /// Only the "AC", "AMS2" and "rF2" tags allow adding custom cars; any other tag, including
        /// "UNDEFINED", returns false.
        /// </summary>
        private bool IsGameCustomCarSupporting()
        {
            if (m_currentRunningGame == "AC") { return true; }
            if (m_currentRunningGame == "AMS2") { return true; }
            if (m_currentRunningGame == "rF2") { return true; }
            return false;
        }
        /// <summary>
        /// Disables the button, showing the car name in the text when one is given.
        /// </summary>
        private void SetDetectAndBindButtonToBindDisabledState(string CarName = "")
        {
            if (CarName == "")
            {
                m_UiSaveLoad.CurrentCar = "Add current car to profile";
            }
            else
            {
                m_UiSaveLoad.CurrentCar = "Add current car [" + CarName + "] to profile";
            }
            m_UiSaveLoad.ButtonDetectCarEnabled = false;
            m_currentCarName = null;
        }

        /// <summary>
        /// Enables binding and stores the name, so m_currentCarName is non-null only while binding
        /// is possible.
        /// </summary>
        private void SetDetectAndBindButtonToBindEnabledState(string CarName)
        {
            m_UiSaveLoad.CurrentCar = "Add current car [" + CarName + "] to profile";
            m_UiSaveLoad.ButtonDetectCarEnabled = true;
            m_currentCarName = CarName;
        }

        /// <summary>
        /// Looks up the short id in CarList first, then the long id in CarListCustom; returns an
        /// empty string for an empty id or when neither list matches.
        /// </summary>
        private string GetCarName(string CarId, string CarIdLong)
        {
            lock (m_UiSaveLoad.CarList)
            {
                if (CarId == "")
                {
                    return "";
                }
                foreach (PCUiUserControlTabSaveLoad.CarListItem carItem in m_UiSaveLoad.CarList)
                {
                    if (CarId == carItem.CarListItemId)
                    {
                        return carItem.CarListItemCarName;
                    }
                }
                foreach (PCUiUserControlTabSaveLoad.CarListItem c in m_UiSaveLoad.CarListCustom)
                {
                    if (CarIdLong == c.CarListItemId)
                    {
                        return c.CarListItemCarName;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Compares the given pair with the ids in the telemetry store; on a match it writes the
        /// tag to m_currentRunningGame, and on a miss it leaves that field unchanged.
        /// </summary>
        private bool DetectCurrentGame(string game, int majorId, int minorId = 0)
        {
            int major = -1;
            int minor = -1;

            m_TelemetryDataJsonShared.DataGet("Major", ref major);
            m_TelemetryDataJsonShared.DataGet("Minor", ref minor);

            // minorId defaults to 0, so calls without it match games whose minor id is 0.
            if (majorId == major && minorId == minor)
            {
                m_currentRunningGame = game;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same comparison as DetectCurrentGame, but against the string ids of the item selected in
        /// the game list; a null selected item would throw here.
        /// </summary>
        private bool DetectCurrentGameListItem(string game, int majorId, int minorId = 0)
        {
            if (m_UiSaveLoad.GameListSelectedItem.GameListItemMajorId == majorId.ToString() &&
                 m_UiSaveLoad.GameListSelectedItem.GameListItemMinorId == minorId.ToString())
            {
                m_currentSelectedGameListItem = game;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Converts the UI's profile-to-car list into (id, profile name) pairs for the CDALP
        /// manager; a new list is built on each call.
        /// </summary>
        List<CDALPItem> FromProfileList()
        {
            List<CDALPItem> profilelist = new List<CDALPItem>();
            foreach (var item in m_UiSaveLoad.ProfileCarList)
            {
                profilelist.Add(new CDALPItem(item.ProfileListItemId, item.ProfileListItemProfileName));
            }
            return profilelist;
        }
        /// <summary>
        /// True when either car id is among the cars bound to the selected profile; with no profile
        /// selected it returns false. A match also disables the car button as a side effect.
        /// </summary>
        private bool IsCarAlreadyBound(string carID, string carIDLong)
        {
            var selectedListItem = m_UiSaveLoad.SettingsListSelectedItem;

            if (selectedListItem == null)
            {
                return false;
            }

            var carIds = selectedListItem.SettingListItemBoundCarsId;
            foreach (string id in carIds)
            {
                if (id == carID || id == carIDLong)
                {
                    m_UiSaveLoad.ButtonDetectCarEnabled = false;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Per-frame handler: pushes the car ids to the UI, updates game detection, feeds the CDALP
        /// manager and lets it trigger a car-bound profile load, then sets the car button.
        /// </summary>
        public void EventTelemetryDataReady()
        {
            GTData Data = m_TelemetryDataJsonShared.GetGameTelemetryData();
            // Pairs the new frame with the previous one; _GTDataPrevios is null on the first frame
            // and is only updated in the supported-game branch.
            var DataInfo = new GTDataInfo(Data, _GTDataPrevios);

            string CarId = "";
            // Missing keys leave the ids empty, which later disables binding in
            // SetDetectAndBindButton.
            m_TelemetryDataJsonShared.DataGet("CarId", ref CarId);
            m_UiSaveLoad.CarId = CarId;
            string CarIdLong = "";
            m_TelemetryDataJsonShared.DataGet("CarIdLong", ref CarIdLong);
            m_UiSaveLoad.CarIdLong = CarIdLong;

            // Detection reruns only when the game tag may have changed. On the first frame
            // m_prevGame is null, so it runs; with ids 4 and 9 only IsF123CurrentGame ends up true
            // and the tag becomes "F1".
            if (m_prevGame != m_currentRunningGame)
            {
                IsACCurrentGame = DetectCurrentGame("AC", 0, 0);
                IsACCCurrentGame = DetectCurrentGame("ACC", 0, 1);
                IsAMS2CurrentGame = DetectCurrentGame("AMS2", 1, 1);
                IsF12021CurrentGame = DetectCurrentGame("F1", 4, 7);
                IsF122CurrentGame = DetectCurrentGame("F1", 4, 8);
                IsF123CurrentGame = DetectCurrentGame("F1", 4, 9);
                IsF124CurrentGame = DetectCurrentGame("F1", 4, 10);
                IsF125CurrentGame = DetectCurrentGame("F1", 4, 11);
                IsiRacingCurrentGame = DetectCurrentGame("iRacing", 5, 0);
                IsR3ECurrentGame = DetectCurrentGame("R3E", 10, 0);
                IsrF2CurrentGame = DetectCurrentGame("rF2", 11, 1);
                IsLMUCurrentGame = DetectCurrentGame("LMU", 11, 2);
                IsWRC23CurrentGame = DetectCurrentGame("WRC", 16, 0);
                IsFMCurrentGame = DetectCurrentGame("MF", 17, 0);
                // While the game is stopped, m_prevGame is not updated, so detection keeps running
                // on each frame.
                if (!m_GameStopped)
                {
                    m_prevGame = m_currentRunningGame;
                }
            }

            // The list-selection flags are recomputed every frame, because the user can change the
            // selected game at any time.
            IsAcCurrentGameList = DetectCurrentGameListItem("AC", 0, 0);
            IsACCCurrentGameList = DetectCurrentGameListItem("ACC", 0, 1);
            IsAMS2CurrentGameList = DetectCurrentGameListItem("AMS2", 1, 1);
            IsF12021CurrentGameList = DetectCurrentGameListItem("F1", 4, 7);
            IsF122CurrentGameList = DetectCurrentGameListItem("F1", 4, 8);
            IsF123CurrentGameList = DetectCurrentGameListItem("F1", 4, 9);
            IsF124CurrentGameList = DetectCurrentGameListItem("F1", 4, 10);
            IsF125CurrentGameList = DetectCurrentGameListItem("F1", 4, 11);
            IsiRacingCurrentGameList = DetectCurrentGameListItem("iRacing", 5, 0);
            IsR3ECurrentGameList = DetectCurrentGameListItem("R3E", 10, 0);
            IsrF2CurrentGameList = DetectCurrentGameListItem("rF2", 11, 1);
            IsLMUCurrentGameList = DetectCurrentGameListItem("LMU", 11, 2);
            IsWRC23CurrentGameList = DetectCurrentGameListItem("WRC", 16, 0);
            IsFMCurrentGameList = DetectCurrentGameListItem("MF", 17, 0);

            // The manager receives a fresh copy of the bindings on every frame, so binding edits
            // take effect on the next frame.
            _CDALPManager.SetProfileList(FromProfileList());

            // For games the manager does not support, the car button is simply disabled and no
            // profile switching happens.
            if (_CDALPManager.SupportsGame)
            {
                _CDALPManager.EventDataArrived(DataInfo);

                // An empty string means no change; any other value is a profile name that
                // CarLoadCDALP loads for the frame's game ids.
                var result = _CDALPManager.ProfileChangeDetect();

                if (result != "")
                {
                    CarLoadCDALP(DataInfo.Major, DataInfo.Minor, result);
                }

                // The button state uses the manager's view of the game and car rather than the raw
                // telemetry ids.
                SetDetectAndBindButton(_CDALPManager.IsGameRunning, _CDALPManager.CarId, _CDALPManager.CarIdLong);
                _GTDataPrevios = Data;
            }
            else
            {
                SetDetectAndBindButtonToBindDisabledState("");
            }
        }

        /// <summary>
        /// A game-list selection change disables the car button until the next telemetry frame sets
        /// it again; the ids read here do not affect the result.
        /// </summary>
        private async void PrivateGameSelectionChanged()
        {
            int major = -1;
            int minor = -1;

            m_TelemetryDataJsonShared.DataGet("Major", ref major);
            m_TelemetryDataJsonShared.DataGet("Minor", ref minor);

            SetDetectAndBindButtonToBindDisabledState("");
        }

        /// <summary>
        /// Saves the current settings under the file name in the text box, then reloads that file
        /// so the saved profile becomes the active one.
        /// </summary>
        private async void PrivateTrySave()
        {
            // Returns quietly when the save button is disabled or no load section is checked; the
            // second check shows a prompt.
            if (m_UiSaveLoad.ButtonSaveEnabled == false)
            {
                return;
            }

            if (PrivateIsSettingsChecked() == false)
            {
                return;
            }

            // The name is validated but a failed check only skips the save; the overwrite prompt
            // may still appear first.
            var IsFileNameValid = PCUtilDirectoriesAndFiles.FileNameValid(m_UiSaveLoad.TextboxFileName);
            string FullPath = m_UiSaveLoad.GameSettingsDir + "\\" + m_UiSaveLoad.TextboxFileNameWithExtension;
            string ProfileName = m_UiSaveLoad.TextboxFileNameWithExtension;
            bool Result = true;
            // For an existing file the user is asked first; ProfileName becomes the bare name so
            // the list can preselect it.
            if (File.Exists(FullPath))
            {
                ProfileName = Path.GetFileNameWithoutExtension(FullPath);
                Result = await PCUiPrompt.Instance.Show("Saving", "Profile " + ProfileName + " Already Exist, Overwrite?", "Yes", "No");
            }

            // PrivateSave only runs when the name is valid and overwriting was confirmed, because
            // && stops at the first false.
            if (IsFileNameValid && Result && PrivateSave())
            {
                Int16 ButtonLedType = EndorFanatecSdkLibAdaptor.BUTTONLED_TYPE.UNINITIALIZED;
                try
                {
                    if (m_DeviceWheel != null)
                    {
                        ButtonLedType = m_DeviceWheel.Properties.ButtonLedType;
                    }
                }
                catch (Exception)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelSaveLoad::PrivateTrySave m_Device NULL");
                }

                // The reload uses the tab's load checkboxes, so only the checked sections are
                // applied after saving.
                PrivateLoad(m_UiSaveLoad.GameSettingsDir, m_UiSaveLoad.TextboxFileNameWithExtension, Convert.ToInt32(m_UiSaveLoad.GameMajorId), Convert.ToInt32(m_UiSaveLoad.GameMinorId), m_UiSaveLoad.CheckboxIsTuningMenuLoadChecked, m_UiSaveLoad.CheckboxIsDynamicFfbLoadChecked, m_UiSaveLoad.CheckboxIsVibrationLoadChecked, m_UiSaveLoad.CheckboxIsLedLoadChecked, m_UiSaveLoad.CheckboxIsItmLoadChecked, ButtonLedType);
            }

            // Runs whether or not the save happened, so the list always ends up selecting the
            // typed name.
            m_UiSaveLoad.ProfileListBuild(Path.GetFileNameWithoutExtension(ProfileName));
        }

        /// <summary>
        /// Adds the current car to the game's custom car list through a dialog; it needs a car id
        /// and a selected game.
        /// </summary>
        private async void PrivateTrySaveCustomCarsList()
        {
            // Each of the three values can be null, and the dialog needs all of them.
            if (m_UiSaveLoad.CarId == null || m_UiSaveLoad.GameMajorId == null || m_UiSaveLoad.GameMinorId == null)
            {
                return;
            }

            var adddialog = new UserControlDialogAddCustomCar();

            // The car id is used as the initial display name, which the user can change in the
            // dialog.
            m_UiSaveLoad.CarName = m_UiSaveLoad.CarId;
            String carid = m_UiSaveLoad.CarId;
            String caridlong = m_UiSaveLoad.CarIdLong;
            String carid_filt = filterContent(carid);
            String caridlong_filt = filterContent(caridlong);
            String carname = m_UiSaveLoad.CarName;
            String MajorId = m_UiSaveLoad.GameMajorId;
            String MinorId = m_UiSaveLoad.GameMinorId;

            // For the "rF2" game the long id is used for the id, the filtered id and the name.
            if (IsrF2CurrentGame)
            {
                carid = caridlong;
                carid_filt = caridlong_filt;
                carname = caridlong_filt;
            }
            PCUserControlDialogAddCustomCar.Instance.CarId = carid;
            PCUserControlDialogAddCustomCar.Instance.CarIdFiltered = carid_filt;
            PCUserControlDialogAddCustomCar.Instance.CarName = carname;

            // Rebuilds the custom list without any entry whose id equals the filtered id, so
            // adding the car again replaces its old entry instead of duplicating it.
            var newcarListCustom = new ObservableCollection<PCUiUserControlTabSaveLoad.CarListItem>(); //create new

            foreach (var c in m_UiSaveLoad.CarListCustom)
            {
                if (c.CarListItemId != carid_filt)
                {
                    String carId;
                    String carName;
                    var carItem = new PCUiUserControlTabSaveLoad.CarListItem();
                    carId = c.CarListItemId;
                    carName = c.CarListItemCarName;

                    if (carId != null && carName != null)
                    {
                        carItem = new PCUiUserControlTabSaveLoad.CarListItem(carId, carName, false, false);
                        newcarListCustom.Add(carItem);
                    }
                }
            }

            // The dialog edits the id and name through the PCUserControlDialogAddCustomCar
            // instance, so the values are read back from there after Add is pressed.
            PCUiPrompt.Instance.CustomDialogYesNoSet((CustomDialog)adddialog["DialogAddCustomCar"]);
            if (await PCUiPrompt.Instance.ShowCustomDialog("Add a custom car", "", "Add", "Cancel"))
            {
                var carIdFiltered = PCUserControlDialogAddCustomCar.Instance.CarIdFiltered;
                var carName = PCUserControlDialogAddCustomCar.Instance.CarName;

                var carItem = new PCUiUserControlTabSaveLoad.CarListItem(carIdFiltered, carName, false, false);
                newcarListCustom.Add(carItem);

                String fileName = "";
                // The whole rebuilt list is written; on failure the file name reported by the
                // writer is shown for two seconds.
                if (PCXmlFileWheelSettings.SaveCarsListCustomAdd(newcarListCustom, MajorId, MinorId, ref fileName) == false)
                {
                    await PCUiPrompt.Instance.Show("Error occured", "Cannot read or write file: " + fileName, false, 2000);

                }

                // The car list is rebuilt after a confirmed add even when the write failed.
                m_UiSaveLoad.CarListBuild();
            }
        }
        /// <summary>
        /// Makes an id usable as a plain key: each character in the set becomes a space, then all
        /// whitespace is removed. For example, "my-car (v2)" becomes "my car  v2 " and then
        /// "mycarv2".
        /// </summary>
        private static string filterContent(string content)
        {
            // In a verbatim string, \"" is a backslash followed by one quote, so the class matches
            // ~ # % & * { } ( ) / : < > ? | " and a final literal hyphen.
            string expr = @"[\~#%&*{}()/:<>?|\""-]";
            string replacement = " ";
            Regex rgx = new Regex(expr);
            content = rgx.Replace(content, replacement);
            return Regex.Replace(content, @"\s+", "");
        }

        /// <summary>
        /// Binds the selected car to the selected profile. If the car is already bound, the user
        /// picks the new or the old profile; otherwise a new binding is appended.
        /// </summary>
        private async void PrivateTrySaveProfileCarsListAdd()
        {
            if (m_UiSaveLoad.CarListSelectedItem == null || m_UiSaveLoad.CarListSelectedItem.CarListItemCarName == null || m_UiSaveLoad.SettingsListSelectedItem == null || m_UiSaveLoad.SettingsListSelectedItem.SettingListItemFileName == null || m_UiSaveLoad.GameMajorId == null || m_UiSaveLoad.GameMinorId == null)
            {
                return;
            }

            String carName = m_UiSaveLoad.CarListSelectedItem.CarListItemCarName;
            String carId = m_UiSaveLoad.CarListSelectedItem.CarListItemId;
            String ProfileName = m_UiSaveLoad.SettingsListSelectedItem.SettingListItemFileName;
            // Bindings store the file name with the .pws extension, while the settings list gives
            // it without.
            string pwsProfileName = ProfileName + ".pws";
            String MajorId = m_UiSaveLoad.GameMajorId;
            String MinorId = m_UiSaveLoad.GameMinorId;
            bool Result = false;
            bool carInListAssigned = false;
            bool done = false;
            String fileName = "";

            var profileList = new ObservableCollection<PCUiUserControlTabSaveLoad.ProfileListItem>();
            var newListoldCar = new ObservableCollection<PCUiUserControlTabSaveLoad.ProfileCarListItem>();

            // The new collection made above is discarded; the loop iterates the UI's own binding
            // list.
            profileList = m_UiSaveLoad.ProfileCarList;

            foreach (var e in profileList)
            {
                String carId1;
                String carName1;
                String profileName1;
                var carItem = new PCUiUserControlTabSaveLoad.ProfileCarListItem();
                // The car is already bound: the entry is rewritten with either the new profile or
                // its old one, and done stops the append below.
                if (e.ProfileListItemId == carId)
                {
                    PCUiPrompt.Instance.CustomDialogYesNoSet(m_UiSaveLoad.CustomDialogCarProfileRelation);

                    // When the dialog's assign-new flag is set the question is skipped, and the
                    // earlier answer, false at first, decides.
                    if (!m_UiSaveLoad.DialogCarProfileRelationAssignNew)
                    {
                        carInListAssigned = await PCUiPrompt.Instance.ShowCustomDialog("Car Profile Assignment", "Car " + carName + " is already assigned to a profile, Assign the car to the new profile?", "Yes", "No");
                    }
                    if (carInListAssigned)
                    {
                        profileName1 = pwsProfileName;
                    }
                    else
                    {
                        profileName1 = e.ProfileListItemProfileName;
                    }

                    carId1 = e.ProfileListItemId;
                    // Entries whose car has no display name in CarList are dropped from the
                    // rewritten list through the continue below.
                    carName1 = GetFriendlyCarName(e.ProfileListItemId);
                    if (carId1 != null && profileName1 != null && carName1 != null)
                    {
                        carItem = new PCUiUserControlTabSaveLoad.ProfileCarListItem(carId1, profileName1, carName1, false);
                        newListoldCar.Add(carItem);
                        done = true;
                    }
                    else
                    {
                        // continue also skips the save call at the end of this iteration.
                        continue;
                    }
                }

                if (e.ProfileListItemId != carId) // not the same car
                {
                    carName1 = GetFriendlyCarName(e.ProfileListItemId);
                    carId1 = e.ProfileListItemId;
                    profileName1 = e.ProfileListItemProfileName;
                    if (carId1 != null && profileName1 != null && carName1 != null)
                    {
                        carItem = new PCUiUserControlTabSaveLoad.ProfileCarListItem(carId1, profileName1, carName1, false);
                        newListoldCar.Add(carItem);
                    }
                    else
                    {
                        continue;
                    }
                }

                // The save runs inside the loop, so the file is written once per entry with the
                // list built so far; the last write holds the complete list.
                Result = PCXmlFileWheelSettings.SaveProfileCarsListChange(newListoldCar, MajorId, MinorId, ref fileName); //rebuild list 4 all profiles. 
                m_IsLoaded = false;
            }
            // The car was not bound yet, so one binding is appended instead of rewriting the list.
            if (!done)
            {
                Result = PCXmlFileWheelSettings.SaveProfileCarsListAdd(carId, ProfileName, carName, MajorId, MinorId, ref fileName);
                m_IsLoaded = false;
            }

            // Result holds only the last write, and the lists are rebuilt from the files only when
            // it succeeded.
            if (Result)
            {
                m_UiSaveLoad.CarListBuild();
                m_UiSaveLoad.ProfileListBuild(m_UiSaveLoad.TextboxFileName);
                m_UiSaveLoad.ProfileToCarListBuild();
            }
            else
            {
                await PCUiPrompt.Instance.Show("Error occured", "Cannot read or write file: " + fileName, false, 2000);
            }
            Thread.Sleep(40);
        }
        /// <summary>
        /// Unbinds the selected car by rewriting the game's binding list without any entry for that
        /// car id.
        /// </summary>
        private async void PrivateTrySaveProfileCarsListRemove()
        {
            if (m_UiSaveLoad.CarListSelectedItem == null ||
                m_UiSaveLoad.CarListSelectedItem.CarListItemId == null ||
                m_UiSaveLoad.GameMajorId == null ||
                m_UiSaveLoad.GameMinorId == null ||
                m_UiSaveLoad.SettingsListSelectedItem == null ||
                m_UiSaveLoad.SettingsListSelectedItem.SettingListItemFileName == null)
            {
                return;
            }

            String carId = m_UiSaveLoad.CarListSelectedItem.CarListItemId;
            String MajorId = m_UiSaveLoad.GameMajorId;
            String MinorId = m_UiSaveLoad.GameMinorId;


            var profileList = new ObservableCollection<PCUiUserControlTabSaveLoad.ProfileListItem>();
            var carList = new ObservableCollection<PCUiUserControlTabSaveLoad.ProfileCarListItem>();

            profileList = m_UiSaveLoad.ProfileCarList;

            bool isIngame = false;
            m_TelemetryDataJsonShared.DataGet("IsInGame", ref isIngame);

            foreach (var e in profileList)
            {
                // Every other binding is kept as it is, with its display name looked up again; a
                // missing name is passed on as null.
                if (e.ProfileListItemId != carId)
                {
                    String carName = GetFriendlyCarName(e.ProfileListItemId);
                    String carId1 = e.ProfileListItemId;
                    String profileName1 = e.ProfileListItemProfileName;
                    var carItem = new PCUiUserControlTabSaveLoad.ProfileCarListItem(carId1, profileName1, carName, false);
                    carList.Add(carItem);
                }
            }

            String fileName = "";
            // A failed write shows the file name, and the lists are rebuilt only after success.
            bool Result = PCXmlFileWheelSettings.SaveProfileCarsListRemove(carList, MajorId, MinorId, ref fileName);
            if (!Result)
            {
                await PCUiPrompt.Instance.Show("Error occured", "Cannot read or write file: " + fileName, false, 2000);
            }

            if (Result)
            {
                m_UiSaveLoad.CarListBuild();
                m_UiSaveLoad.ProfileListBuild(m_UiSaveLoad.TextboxFileName);
                m_UiSaveLoad.ProfileToCarListBuild();
            }
        }

        /// <summary>
        /// Collects the connected device types as text and writes the profile with the sections
        /// chosen by the checkboxes, forcing some sections for certain hardware.
        /// </summary>
        private bool PrivateSave()
        {
            int gameMajorId = Convert.ToInt32(m_UiSaveLoad.GameMajorId);
            string GameMajorId = m_UiSaveLoad.GameMajorId;
            string GameMinorId = m_UiSaveLoad.GameMinorId;
            String xmlCheckResult = "";
            string BaseType = EndorFanatecSdkLibAdaptor.BASE_TYPE.UNINITIALIZED.ToString();
            string WheelType = EndorFanatecSdkLibAdaptor.WHEEL_TYPE.UNINITIALIZED.ToString();
            string SWType = EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED.ToString();
            string ButtonType = EndorFanatecSdkLibAdaptor.BUTTON_MODULE_TYPE.UNINITIALIZED.ToString();
            string PedalType = EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNINITIALIZED.ToString();
            string IsAdEnabled = "False";
            string ButtonledType = EndorFanatecSdkLibAdaptor.BUTTONLED_TYPE.UNINITIALIZED.ToString();
            bool Result = false;
            bool isItmSave = false;
            bool isVibSave = false;

            // Without a wheel, every type keeps its UNINITIALIZED text and IsAdEnabled stays
            // "False".
            if (m_DeviceWheel != null)
            {
                BaseType = m_DeviceWheel.Properties.BaseType.ToString();
                WheelType = m_DeviceWheel.Properties.WheelType.ToString();
                SWType = m_DeviceWheel.Properties.SteeringWheelType.ToString();
                ButtonType = m_DeviceWheel.Properties.WheelModuleType.ToString();
                // A standalone pedal takes priority over the pedal type reported by the wheel.
                PedalType = (m_DevicePedal == null) ? m_DeviceWheel.Properties.WheelPedalType.ToString() : m_DevicePedal.Properties.PedalType.ToString();
                IsAdEnabled = m_DeviceWheel.Properties.IsWheelRimAdvancedPaddleConnected.ToString();
                try
                {
                    ButtonledType = m_DeviceWheel.Properties.ButtonLedType.ToString();
                }
                catch (Exception)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelSaveLoad::PrivateSave m_Device NULL");
                }
            }

            try
            {
                if (m_DeviceWheel != null)
                {
                    // The seven listed base types always save ITM and vibration, whatever the
                    // checkboxes say.
                    if (m_DeviceWheel.Properties.BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDD ||
                        m_DeviceWheel.Properties.BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDDPlus ||
                        m_DeviceWheel.Properties.BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLDD ||
                        m_DeviceWheel.Properties.BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.GTDDPRO ||
                        m_DeviceWheel.Properties.BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2 ||
                        m_DeviceWheel.Properties.BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1_PS4 ||
                        m_DeviceWheel.Properties.BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1)
                    {
                        //CSDD or GT DD, force save Item
                        isItmSave = true;
                        isVibSave = true;
                    }
                }
            }
            catch (Exception)
            {
                // nothing
            }

            try
            {
                if (m_DevicePedal != null)
                {
                    // The CSPV3 pedal type forces the vibration section too; the pedal type text
                    // is set again from the pedal.
                    if (m_DevicePedal.Properties.PedalType == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3)
                    {
                        isVibSave = true; //will force vibration
                        PedalType = m_DevicePedal.Properties.PedalType.ToString();
                    }
                }
            }
            catch (Exception)
            {
                //nothing
            }

            // Sections not forced above are saved only when their checkbox is both checked and
            // enabled.
            if (isItmSave == false)
            {
                isItmSave = m_UiSaveLoad.CheckboxIsItmSaveChecked && m_UiSaveLoad.CheckboxIsItmSaveEnabled;
            }
            if (isVibSave == false)
            {
                isVibSave = m_UiSaveLoad.CheckboxIsVibrationSaveChecked && m_UiSaveLoad.CheckboxIsVibrationSaveEnabled;
            }

            // Major ids below 999 use the forced ITM and vibration values; larger ids use the
            // checkbox values only and pass true to Save as the last flag.
            if ((gameMajorId < 999))
            {
                Result = PCXmlFileWheelSettings.Save(m_UiSaveLoad.GameSettingsDir, m_UiSaveLoad.TextboxFileNameWithExtension, BaseType, WheelType, SWType, PedalType, ButtonType, ButtonledType, IsAdEnabled, m_UiSaveLoad.CheckboxIsTuningMenuSaveChecked && m_UiSaveLoad.CheckboxIsTuningMenuSaveEnabled, m_UiSaveLoad.CheckboxIsDynamicFfbSaveChecked && m_UiSaveLoad.CheckboxIsDynamicFfbSaveEnabled, isVibSave, m_UiSaveLoad.CheckboxIsLedSaveChecked && m_UiSaveLoad.CheckboxIsLedSaveEnabled, isItmSave, GameMajorId, GameMinorId, m_IsAutoSetupAvailable, false, ref xmlCheckResult);
            }
            else
            {// these games can have vib off 
                Result = PCXmlFileWheelSettings.Save(m_UiSaveLoad.GameSettingsDir, m_UiSaveLoad.TextboxFileNameWithExtension, BaseType, WheelType, SWType, PedalType, ButtonType, ButtonledType, IsAdEnabled, m_UiSaveLoad.CheckboxIsTuningMenuSaveChecked && m_UiSaveLoad.CheckboxIsTuningMenuSaveEnabled, m_UiSaveLoad.CheckboxIsDynamicFfbSaveChecked && m_UiSaveLoad.CheckboxIsDynamicFfbSaveEnabled, m_UiSaveLoad.CheckboxIsVibrationSaveChecked && m_UiSaveLoad.CheckboxIsVibrationSaveEnabled, m_UiSaveLoad.CheckboxIsLedSaveChecked && m_UiSaveLoad.CheckboxIsLedSaveEnabled, m_UiSaveLoad.CheckboxIsItmSaveChecked && m_UiSaveLoad.CheckboxIsItmSaveEnabled, GameMajorId, GameMinorId, m_IsAutoSetupAvailable, true, ref xmlCheckResult);
            }

            return Result;

        }

        /// <summary>
        /// Loads the selected profile with the tab's load checkboxes, asking first when the stored
        /// devices differ from the connected ones.
        /// </summary>
        private async void PrivateTryLoad()
        {


            // At least one load section must be checked; otherwise a prompt is shown and nothing
            // loads.
            if (PrivateIsSettingsChecked() == false)
            {
                return;
            }

            string BaseType = EndorFanatecSdkLibAdaptor.BASE_TYPE.UNINITIALIZED.ToString();
            string WheelType = EndorFanatecSdkLibAdaptor.WHEEL_TYPE.UNINITIALIZED.ToString();
            string SWType = EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED.ToString();
            string PedalType = EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNINITIALIZED.ToString();
            string ButtonType = EndorFanatecSdkLibAdaptor.BUTTON_MODULE_TYPE.UNINITIALIZED.ToString();
            string IsAdEnabled = "False";

            // SettingsListSelectedItem must be non-null here, since it is dereferenced without a
            // check.
            string ProfileName = m_UiSaveLoad.SettingsListSelectedItem.SettingListItemFileNameWithExtension;
            PCXmlFileWheelSettings.PreLoadDeviceInfo(m_UiSaveLoad.GameSettingsDir + "\\" + m_UiSaveLoad.SettingsListSelectedItem.SettingListItemFileNameWithExtension, ref BaseType, ref WheelType, ref SWType, ref PedalType, ref ButtonType, ref IsAdEnabled, false);
            Int16 ButtonLedType = EndorFanatecSdkLibAdaptor.BUTTONLED_TYPE.UNINITIALIZED;

            bool Result = false;

            Boolean wasRecommended = false;
            // Recommended profiles skip the device comparison and always load.
            PCXmlFileWheelSettings.PreLoadIsRecommended(m_UiSaveLoad.GameSettingsDir + "\\" + m_UiSaveLoad.SettingsListSelectedItem.SettingListItemFileNameWithExtension, ref wasRecommended);
            if (wasRecommended == false)
            {
                // The user can still load a profile saved for different hardware by answering yes.
                Result = await PrivateIsDevicesMatch(BaseType, WheelType, SWType, PedalType);
            }
            else
            {
                Result = true;
            }

            if (Result)
            {
                try
                {
                    if (m_DeviceWheel != null)
                    {
                        ButtonLedType = m_DeviceWheel.Properties.ButtonLedType;
                    }
                }
                catch (Exception)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelSaveLoad::PrivateTryLoad m_Device NULL");
                }
                // Unlike the auto-load paths, the tab's checkboxes choose the sections, not the
                // file's content.
                PrivateLoad(m_UiSaveLoad.GameSettingsDir, m_UiSaveLoad.SettingsListSelectedItem.SettingListItemFileNameWithExtension, Convert.ToInt32(m_UiSaveLoad.GameMajorId), Convert.ToInt32(m_UiSaveLoad.GameMinorId), m_UiSaveLoad.CheckboxIsTuningMenuLoadChecked, m_UiSaveLoad.CheckboxIsDynamicFfbLoadChecked, m_UiSaveLoad.CheckboxIsVibrationLoadChecked, m_UiSaveLoad.CheckboxIsLedLoadChecked, m_UiSaveLoad.CheckboxIsItmLoadChecked, ButtonLedType);
            }

            m_UiSaveLoad.ProfileListBuild(Path.GetFileNameWithoutExtension(ProfileName));

            // When one of the 4/9, 4/10 or 4/11 games is running and the selected file is the one
            // just made active, m_IsLoaded is cleared and that file becomes m_PrevProfile.
            if (IsF123CurrentGame || IsF124CurrentGame || IsF125CurrentGame)
            {
                if ((m_UiSaveLoad.SettingsListSelectedItem.SettingListItemFileNameWithExtension == m_CurrentProfile) == true)
                {
                    m_IsLoaded = false;
                    m_PrevProfile = m_CurrentProfile;
                }
            }
        }

        /// <summary>
        /// Applies a profile file and, on success, updates the active profile, rebuilds all three
        /// lists, records m_CurrentProfile and raises ProfileChanged.
        /// </summary>
        private void PrivateLoad(String Dir, String FileName, int MajorId, int MinorId, bool IsLoadTuningMenu, bool IsLoadDynamicFfb, bool IsLoadVibration, bool IsLoadLed, bool IsLoadItm, Int16 ButtonLedType)
        {
            // On a failed load only a log line is written: the UI, m_CurrentProfile and
            // ProfileChanged are left unchanged.
            if (PCXmlFileWheelSettings.Load(Dir + "\\" + FileName, IsLoadTuningMenu, IsLoadDynamicFfb, IsLoadVibration, IsLoadLed, IsLoadItm, m_IsAutoSetupAvailable, ButtonLedType) == false)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelSaveLoad::PrivateLoad PCXmlFileWheelSettings.Load Failed!");
                return;
            }
            var settingsLoaded = "";
            if (m_UiSaveLoad.CheckboxIsTuningMenuLoadChecked == true)
            {
                settingsLoaded += "Tuning Menu";
            }
            if (m_UiSaveLoad.CheckboxIsVibrationLoadChecked == true)
            {
                if (settingsLoaded == "")
                {
                    settingsLoaded += "Vibration";
                }
                else
                {
                    settingsLoaded += ", Vibration";
                }
            }
            if (m_UiSaveLoad.CheckboxIsLedLoadChecked == true)
            {
                if (settingsLoaded == "")
                {
                    settingsLoaded += "Led";
                }
                else
                {
                    settingsLoaded += ", Led";
                }
            }
            if (m_UiSaveLoad.CheckboxIsItmLoadChecked == true)
            {
                if (settingsLoaded == "")
                {
                    settingsLoaded += "ITM";
                }
                else
                {
                    settingsLoaded += ", ITM";
                }
            }

            // The active-profile display is set before the mismatch check reads it.
            m_UiSaveLoad.ActiveProfileUpdate(MajorId, MinorId, FileName);
            m_UiSaveLoad.ActiveProfileGameMismatchUpdate();
            m_UiSaveLoad.ProfileListBuild("");
            m_UiSaveLoad.CarListBuild();
            m_UiSaveLoad.ProfileToCarListBuild();
            // PrivateTryLoad compares the selected file with this value to detect a reload of the
            // active profile.
            m_CurrentProfile = FileName;
            // Invoke on a null delegate throws, so a subscriber must be set before any load
            // succeeds.
            ProfileChanged.Invoke(MajorId, MinorId);
        }
        private void SayProfileLoaded(string profileName)
        {
            var outputText = "Profil " + profileName + " geladen";

            speaker = new System.Speech.Synthesis.SpeechSynthesizer();

            var voices = new List<VoiceInfo>();
            voices = GetInstalledVoices();

            speaker.SetOutputToDefaultAudioDevice();
            speaker.Rate = -2;
            speaker.Volume = 80;
            speaker.SelectVoice(voices[0].Name);
            speaker.SpeakAsync(outputText);
        }
        private static List<VoiceInfo> GetInstalledVoices()
        {
            var voices = speaker.GetInstalledVoices().Select(voice => voice.VoiceInfo).ToList();
            return voices;
        }
        /// <summary>
        /// Deletes the selected profiles after confirmation: one prompt with the name for a single
        /// item, or one prompt with the count for several.
        /// </summary>
        private async void PrivateTryDelete()
        {
            var count = PCUiUserControlTabSaveLoad.Instance.SettingsListSelectedItems.Count;
            if (count == 0)
            {
                return;
            }
            // The selection is copied so the loop works on a fixed snapshot while PrivateDelete
            // rebuilds the lists.
            var SettingsListSelectedItems = new List<PCUiUserControlTabSaveLoad.SettingListItem>(PCUiUserControlTabSaveLoad.Instance.SettingsListSelectedItems);
            if (count == 1)
            {
                String Profile = SettingsListSelectedItems[0].SettingListItemFileNameWithExtension;
                // PrivateDelete receives the full path for deletion and the bare name for default
                // and active-profile checks.
                if (await PrivateIsDeleteOk(Profile))
                {
                    PrivateDelete(m_UiSaveLoad.GameSettingsDir + "\\" + Profile, SettingsListSelectedItems[0].SettingListItemFileName);
                }
            }
            else
            {
                if (!await PrivateIsDeleteOk(count))
                {
                    return;
                }
                // In multi-delete, items flagged as recommended are left in place.
                foreach (PCUiUserControlTabSaveLoad.SettingListItem Setting in SettingsListSelectedItems)
                {
                    if (Setting.SettingListItemIsRecommended == false)
                    {
                        String Profile = Setting.SettingListItemFileNameWithExtension;
                        PrivateDelete(m_UiSaveLoad.GameSettingsDir + "\\" + Profile, Setting.SettingListItemFileName);
                    }
                }
            }
        }

        /// <summary>
        /// Lets the user pick one or more .pws files and copies them into the selected game's
        /// settings folder.
        /// </summary>
        private async void PrivateTryImport()
        {
            var OpenFile = new OpenFileDialog
            {
                Filter = "VelvaLio Settings|*.pws",
                Title = "Import...",
                InitialDirectory = m_ImportDirectory,
                Multiselect = true
            };

            // ShowDialog returns bool?, so only an explicit false (cancel) returns here.
            if (OpenFile.ShowDialog() == false)
            {
                return;
            }

            // PrivateImport always returns true, so the list is rebuilt whenever the file dialog
            // was confirmed and a profile is selected.
            if (await PrivateImport(OpenFile.FileNames))
            {
                if (m_UiSaveLoad.SettingsListSelectedItem != null)
                {
                    String FileName = m_UiSaveLoad.SettingsListSelectedItem.SettingListItemFileNameWithExtension;
                    m_UiSaveLoad.ProfileListBuild(Path.GetFileNameWithoutExtension(FileName));
                }
            }
        }
        /// <summary>
        /// Copies each file into the game folder, asking before overwriting; the imported names are
        /// then listed in one success message.
        /// </summary>
        private async Task<bool> PrivateImport(String[] ImportFiles)
        {
            // Resets the do-for-all choice so it only applies within this import.
            m_UiSaveLoad.DialogProfileAlreadyExistsDoForAll = false;
            bool Result = false;

            var ProfilesImported = new List<String>();

            // The game's folder may not exist before its first profile, so it is created here.
            if (!PCUtilDirectoriesAndFiles.PathExists(m_UiSaveLoad.GameSettingsDir))
            {
                Directory.CreateDirectory(
                    m_UiSaveLoad.GameSettingsDir); // no noedd to check, this is our own variable it wont give error
            }

            foreach (var SourcePath in ImportFiles)
            {
                string DestPath = m_UiSaveLoad.GameSettingsDir + "\\" + Path.GetFileName(SourcePath);
                // New names are copied without asking.
                if (!PCUtilDirectoriesAndFiles.FileExists(DestPath))
                {
                    PCUtilDirectoriesAndFiles.Copy(SourcePath, DestPath, true);
                    ProfilesImported.Add(Path.GetFileNameWithoutExtension(SourcePath));
                }
                else
                {
                    PCUiPrompt.Instance.CustomDialogYesNoSet(m_UiSaveLoad.CustomDialogProfileAlreadyExists);
                    // Once do-for-all is set, the prompt is skipped and the last answer in Result
                    // is reused for the remaining duplicates.
                    if (!m_UiSaveLoad.DialogProfileAlreadyExistsDoForAll)
                    {
                        Result = await PCUiPrompt.Instance.ShowCustomDialog("Importing", "Profile " + Path.GetFileNameWithoutExtension(SourcePath) + " Already Exist, Overwrite?", "Yes", "No");
                    }

                    if (Result)
                    {
                        PCUtilDirectoriesAndFiles.Copy(SourcePath, DestPath, true);
                        ProfilesImported.Add(Path.GetFileNameWithoutExtension(SourcePath));
                    }
                }
            }


            // One file gets its name in the message for two seconds. Several get a count and a
            // comma list for three seconds; for example, A and B give "2 profiles: A, B". No
            // message appears when nothing was copied.
            if (ProfilesImported.Count == 1)
            {
                await PCUiPrompt.Instance.Show("Import Success", "Successfuly imported " + ProfilesImported[0], true, 2000);
            }
            else if (ProfilesImported.Count > 1)
            {
                string Imported = ProfilesImported[0];

                for (int i = 1; i < ProfilesImported.Count; i++)
                {
                    Imported += ", " + ProfilesImported[i];
                }

                await PCUiPrompt.Instance.Show("Import Success", "Successfuly imported " + ProfilesImported.Count.ToString() + " profiles: " + Imported, true, 3000);
            }
            return true;
        }

        /// <summary>
        /// Asks for a target folder and exports the selected profiles into it.
        /// </summary>
        private async void PrivateTryExport()
        {
            var folderDialog = new OpenFolderDialog
            {
                InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal),
                Title = "Export Folder"
            };

            // The dialog is shown with the process main window as owner; any result other than OK
            // cancels.
            if (System.Windows.Forms.DialogResult.OK != folderDialog.ShowDialog(Process.GetCurrentProcess().MainWindowHandle))
            {
                return;
            }

            await PrivateExport(folderDialog.SelectedPath);
        }

        /// <summary>
        /// Mirror of PrivateImport: copies each selected profile from the game folder to
        /// ExportFolder, with the same overwrite prompt, do-for-all reuse of the last answer and
        /// summary message.
        /// </summary>
        private async Task<bool> PrivateExport(string ExportFolder)
        {
            m_UiSaveLoad.DialogProfileAlreadyExistsDoForAll = false;
            bool Result = false;
            var ProfilesExported = new List<String>();
            // Works on a copy of the selection taken before any prompt, so a change in selection
            // during a dialog does not affect the loop.
            var SettingsListSelectedItems = new List<PCUiUserControlTabSaveLoad.SettingListItem>(PCUiUserControlTabSaveLoad.Instance.SettingsListSelectedItems);
            foreach (PCUiUserControlTabSaveLoad.SettingListItem Item in SettingsListSelectedItems)
            {
                var SourcePath = m_UiSaveLoad.GameSettingsDir + "\\" + Item.SettingListItemFileNameWithExtension;
                var DestPath = ExportFolder + "\\" + Item.SettingListItemFileNameWithExtension;
                if (!PCUtilDirectoriesAndFiles.FileExists(DestPath))
                {
                    PCUtilDirectoriesAndFiles.Copy(SourcePath, DestPath, true);
                    ProfilesExported.Add(Item.SettingListItemFileName);
                }
                else
                {
                    PCUiPrompt.Instance.CustomDialogYesNoSet(m_UiSaveLoad.CustomDialogProfileAlreadyExists);
                    if (!m_UiSaveLoad.DialogProfileAlreadyExistsDoForAll)
                    {
                        Result = await PCUiPrompt.Instance.ShowCustomDialog("Exporting", "Profile " + Item.SettingListItemFileName + " Already Exist, Overwrite?", "Yes", "No");
                    }

                    if (Result)
                    {
                        PCUtilDirectoriesAndFiles.Copy(SourcePath, DestPath, true);
                        ProfilesExported.Add(Item.SettingListItemFileName);
                    }
                }
            }
            if (ProfilesExported.Count == 1)
            {
                await PCUiPrompt.Instance.Show("Export Success", "Successfuly exported " + ProfilesExported[0], true, 2000);
            }
            else if (ProfilesExported.Count > 1)
            {
                string Exported = ProfilesExported[0];

                for (int i = 1; i < ProfilesExported.Count; i++)
                {
                    Exported += ", " + ProfilesExported[i];
                }

                await PCUiPrompt.Instance.Show("Export Success", "Successfuly exported " + ProfilesExported.Count.ToString() + " profiles: " + Exported, true, 3000);
            }
            return true;
        }
        /// <summary>
        /// Toggles the selected profile as the game's default: choosing the current default clears
        /// it, and any other choice replaces it.
        /// </summary>
        private void PrivateSetAsDefault()
        {
            String FileName = Convert.ToString(PCUiUserControlTabSaveLoad.Instance.SettingsListSelectedItem.SettingListItemFileNameWithExtension);

            PCXmlFileGameConfig Config = new PCXmlFileGameConfig();
            Config.Initialize();

            int i = Config.GameIndexGet(Convert.ToInt32(m_UiSaveLoad.GameMajorId), Convert.ToInt32(m_UiSaveLoad.GameMinorId));

            // The check reads the config's attribute entry, and the new value is written to
            // GameProfileList at the same index.
            if (String.Equals(Config.AttributeList[i].GameProfile, FileName))
            {
                Config.GameProfileList[i] = String.Empty;
            }
            else
            {
                Config.GameProfileList[i] = FileName;
            }

            // The list is rebuilt only when the config change was saved.
            if (Config.GameProfileSaveChanges(Config.MajorIdList[i], Config.MinorIdList[i], Config.GameProfileList[i]))
            {
                m_UiSaveLoad.ProfileListBuild(Path.GetFileNameWithoutExtension(FileName));
            }

        }
        /// <summary>
        /// Deletes one profile file and, only if that succeeded, removes the references to it: the
        /// game's default setting and the active-profile display.
        /// </summary>
        private void PrivateDelete(String Path, String Profile)
        {
            if (PCUtilDirectoriesAndFiles.Delete(Path))
            {
                PCXmlFileGameConfig Config = new PCXmlFileGameConfig();
                Config.Initialize();

                int Index = Config.GameIndexGet(Convert.ToInt32(m_UiSaveLoad.GameMajorId),
                    Convert.ToInt32(m_UiSaveLoad.GameMinorId));
                // A default that named the deleted file is cleared in memory and saved to the
                // config as an empty name.
                if (m_UiSaveLoad.DefaultSettingGet() == Profile + ".pws")
                {
                    Config.GameProfileList[Index] = "";
                    Config.GameProfileSaveChanges(Config.MajorIdList[Index], Config.MinorIdList[Index], "");
                }

                String GameTitle = Config.TitleList[Index];
                // The active profile is cleared only when both its file name and its bracketed
                // game title match, so a same-named profile of another game stays active.
                if (m_UiSaveLoad.ActiveProfileName == Profile + ".pws" && m_UiSaveLoad.ActiveProfileGameName == "[" + GameTitle + "]")
                {
                    m_UiSaveLoad.ActiveProfileClear();
                }
                m_UiSaveLoad.ProfileListBuild("");

                m_UiSaveLoad.CarListBuild();
                m_UiSaveLoad.ProfileToCarListBuild();

                // -1, -1 tells subscribers that no game's profile is now loaded from this change.
                ProfileChanged.Invoke(-1, -1);
            }
        }

        /// <summary>
        /// True when at least one load checkbox is checked; otherwise shows a 1.5-second prompt and
        /// returns false.
        /// </summary>
        private bool PrivateIsSettingsChecked()
        {
            bool Result = true;
            if (m_UiSaveLoad.CheckboxIsTuningMenuLoadChecked == false &&
                m_UiSaveLoad.CheckboxIsVibrationLoadChecked == false &&
                m_UiSaveLoad.CheckboxIsDynamicFfbLoadChecked == false &&
                m_UiSaveLoad.CheckboxIsLedLoadChecked == false &&
                m_UiSaveLoad.CheckboxIsItmLoadChecked == false)
            {
                Result = false;
            }

            if (Result == false)
            {
                PCUiPrompt.Instance.Show("Missing requirements", "Please select settings", true, 1500);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Device check for automatic loads: asks only when no wheel is connected or a stored type
        /// differs, and saves the answer in the per-user registry value DeviceMismatchOk, which
        /// CarLoad reads when the warning is off.
        /// </summary>
        async private Task<bool> PrivateIsDevicesMatchAutoLoad(string BaseType, string WheelType, string SWType, string PedalType)
        {
            bool Result = true;
            string ErrorStr = "";

            // No wheel: the user decides without any comparison, and the answer is stored as well.
            if ((m_DeviceWheel == null))
            {
                PCUiPrompt.Instance.CustomDialogYesNoSet(m_UiSaveLoad.CustomDialogDeviceMismatch);
                Result = await PCUiPrompt.Instance.ShowCustomDialog("Auto Loading Game Profile", "No Device Detected. Continue?", "Yes", "No");
                PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Settings", "DeviceMismatchOk", Result);
                return Result;
            }

            // The stored types must be numeric text; Convert.ToInt32 throws for anything else,
            // including null, which converts to 0 rather than throwing.
            bool Match = (m_DeviceWheel.Properties.BaseType == Convert.ToInt32(BaseType));
            bool Match1 = (m_DeviceWheel.Properties.WheelType == Convert.ToInt32(WheelType));
            bool Match2 = (m_DeviceWheel.Properties.SteeringWheelType == Convert.ToInt32(SWType));

            // The pedal type is compared with the standalone pedal when present, otherwise with
            // the pedal reported by the wheel.
            bool Match3 = ((m_DevicePedal == null) ? (m_DeviceWheel.Properties.WheelPedalType == Convert.ToInt32(PedalType)) : (m_DevicePedal.Properties.PedalType == Convert.ToInt32(PedalType)));

            // Base and wheel type are reported together as "Wheel Base"; for example, a base and
            // pedal mismatch gives "Wheel Base, pedal".
            if (!(Match && Match1))
            {
                ErrorStr += "Wheel Base";
            }

            if (!Match2)
            {
                if (ErrorStr == "")
                {
                    ErrorStr += "Steering wheel";
                }
                else
                {
                    ErrorStr += ", steering wheel";
                }
            }

            if (!Match3)
            {
                if (ErrorStr == "")
                {
                    ErrorStr += "Pedal";
                }
                else
                {
                    ErrorStr += ", pedal";
                }
            }

            // With everything matching there is no prompt, the registry value is not written and
            // true is returned.
            if (string.Empty != ErrorStr)
            {
                PCUiPrompt.Instance.CustomDialogYesNoSet(m_UiSaveLoad.CustomDialogDeviceMismatch);
                Result = await PCUiPrompt.Instance.ShowCustomDialog("Auto Loading Game Profile", "Device mismatch. " + ErrorStr + " doesn't match. Continue?", "Yes", "No");
                PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Settings", "DeviceMismatchOk", Result);
            }
            return Result;
        }

        /// <summary>
        /// Device check for manual loads: asks only when no device is connected or a stored type
        /// differs; the answer is not stored.
        /// </summary>
        async private Task<bool> PrivateIsDevicesMatch(string BaseType, string WheelType, string SWType, string PedalType)
        {
            bool Result = true;
            bool Match0 = true;
            bool Match = true;
            bool Match2 = true;
            Int16 Match3 = 0;
            string ErrorStr = "";

            // The question is asked only when neither device is present; a lone pedal still goes
            // through the comparison.
            if (m_DeviceWheel == null && m_DevicePedal == null)
            {
                Result = await PCUiPrompt.Instance.Show("No Device Detected", "No Device Detected. Continue?", "Yes", "No");
                return Result;
            }

            // Without a wheel, the base, wheel and steering wheel checks stay true and only the
            // pedal is compared.
            if (m_DeviceWheel != null)
            {
                Match0 = (m_DeviceWheel.Properties.BaseType == Convert.ToInt32(BaseType));
                Match = (m_DeviceWheel.Properties.WheelType == Convert.ToInt32(WheelType));
                Match2 = (m_DeviceWheel.Properties.SteeringWheelType == Convert.ToInt32(SWType));
                Match3 = m_DeviceWheel.Properties.WheelPedalType;
            }

            // A standalone pedal overrides the wheel's pedal type; with neither device's value
            // set, Match3 stays 0.
            if (m_DevicePedal != null)
            {
                Match3 = m_DevicePedal.Properties.PedalType;
            }

            // For example, a wrong base and pedal give "WHEEL BASE, PEDAL" inside the longer
            // mismatch message.
            bool Match4 = (Match3 == Convert.ToInt32(PedalType));
            if (!(Match0 && Match))
            {
                ErrorStr += "WHEEL BASE";
            }

            if (!Match2)
            {
                if (ErrorStr == "")
                {
                    ErrorStr += "Steering wheel";
                }
                else
                {
                    ErrorStr += ", STEERING WHEEL";
                }
            }

            if (!Match4)
            {
                if (ErrorStr == "")
                {
                    ErrorStr += "Pedal";
                }
                else
                {
                    ErrorStr += ", PEDAL";
                }
            }

            if (string.Empty != ErrorStr)
            {
                Result = await PCUiPrompt.Instance.Show("Device mismatch", "This profile was saved with a different " + ErrorStr + " than yours." + Environment.NewLine + "You can use this profile, but you might need to change some settings to your liking." + Environment.NewLine + "Once you save the profile with your hardware, this message will not be shown anymore when loading the profile." + Environment.NewLine + "Load the profile anyway?", "Yes", "No");
            }
            return Result;
        }

        /// <summary>
        /// Confirmation for deleting one profile; the text shows the name with its extension.
        /// </summary>
        private async Task<bool> PrivateIsDeleteOk(String Profile)
        {
            return await PCUiPrompt.Instance.Show("Delete profile", "Are you sure you want to delete " + Profile, "Yes", "No");
        }

        /// <summary>
        /// Confirmation for deleting several profiles, naming only the count.
        /// </summary>
        private async Task<bool> PrivateIsDeleteOk(int Count)
        {
            return await PCUiPrompt.Instance.Show("Delete " + Count.ToString() + " profiles", "Are you sure you want to delete " + Count.ToString() + " profiles", "Yes", "No");
        }

        /// <summary>
        /// Enables telemetry output for the selected game using its config entry and Steam id,
        /// shows the result text for two seconds and refreshes the status display.
        /// </summary>
        private void PrivateGameTelemetrySetup()
        {
            var GameConfig = new PCXmlFileGameConfig();
            GameConfig.Initialize();
            int Index = GameConfig.GameIndexGet(Convert.ToInt32(m_UiSaveLoad.GameMajorId), Convert.ToInt32(m_UiSaveLoad.GameMinorId));

            var GameMajor = Convert.ToInt32(m_UiSaveLoad.GameMajorId);
            var GameMinor = Convert.ToInt32(m_UiSaveLoad.GameMinorId);
            var SteamId = GameConfig.SteamIdList[Index];

            var Out = "";
            var GameSteamFiles = new PCGameSteamFiles();
            GameSteamFiles.Initialize();

            // Out is filled by the feature call and shown as the prompt message.
            PCGameFeatureTelemetry.Enable(GameMajor, GameMinor, SteamId, GameSteamFiles, ref Out);
            PCUiPrompt.Instance.Show("Setup", Out, false, 2000);

            m_UiSaveLoad.GameTelemetryStatusRefresh();

        }

        /// <summary>
        /// Same lookup as the telemetry setup, but turns off the game's native LED feature; it also
        /// passes the game's ini path and an empty string.
        /// </summary>
        private void PrivateGameNativeLedFeatureDisable()
        {
            var GameConfig = new PCXmlFileGameConfig();
            GameConfig.Initialize();
            int Index = GameConfig.GameIndexGet(Convert.ToInt32(m_UiSaveLoad.GameMajorId), Convert.ToInt32(m_UiSaveLoad.GameMinorId));

            var GameMajor = Convert.ToInt32(m_UiSaveLoad.GameMajorId);
            var GameMinor = Convert.ToInt32(m_UiSaveLoad.GameMinorId);
            var IniPath = GameConfig.IniPathList[Index];
            var SteamId = GameConfig.SteamIdList[Index];

            var Out = "";
            var GameSteamFiles = new PCGameSteamFiles();
            GameSteamFiles.Initialize();

            PCGameFeatureNativeLed.Disable(GameMajor, GameMinor, "", IniPath, SteamId, GameSteamFiles, ref Out);
            PCUiPrompt.Instance.Show("Setup", Out, false, 2000);
            m_UiSaveLoad.GameTelemetryStatusRefresh();
        }

        /// <summary>
        /// Turns the native LED feature back on for the selected game, then shows the result text
        /// and refreshes the status.
        /// </summary>
        private void PrivateNativeLedFeatureEnable()
        {
            var GameConfig = new PCXmlFileGameConfig();
            GameConfig.Initialize();
            int Index = GameConfig.GameIndexGet(Convert.ToInt32(m_UiSaveLoad.GameMajorId), Convert.ToInt32(m_UiSaveLoad.GameMinorId));

            var GameMajor = Convert.ToInt32(m_UiSaveLoad.GameMajorId);
            var GameMinor = Convert.ToInt32(m_UiSaveLoad.GameMinorId);
            var SteamId = GameConfig.SteamIdList[Index];

            var Out = "";
            var GameSteamFiles = new PCGameSteamFiles();
            GameSteamFiles.Initialize();

            PCGameFeatureNativeLed.Enable(GameMajor, GameMinor, SteamId, GameSteamFiles, ref Out);
            PCUiPrompt.Instance.Show("Setup", Out, false, 2000);        
            m_UiSaveLoad.GameTelemetryStatusRefresh();
        }

        /// <summary>
        /// Opens the selected game's recommended-settings link from the config with the shell's
        /// default handler; a failed start is only logged.
        /// </summary>
        private void PrivateRecommendedSettings()
        {
            var GameConfig = new PCXmlFileGameConfig();
            GameConfig.Initialize();
            int Index = GameConfig.GameIndexGet(Convert.ToInt32(m_UiSaveLoad.GameMajorId), Convert.ToInt32(m_UiSaveLoad.GameMinorId));
            var Link = GameConfig.RecommendedSettingsLink[Index];

            // UseShellExecute lets the shell open a URL or file with its registered handler
            // instead of running it as an executable.
            var Browser = new Process();
            Browser.StartInfo.UseShellExecute = true;
            Browser.StartInfo.FileName = Link;

            try
            {
                Browser.Start();
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlFlyoutAbout::PrivateLaunchBrowser | Browser.Start() Failed! " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// After a wheel arrives, reapplies only the LED section of the active profile, and only
        /// when the profile was saved with the same steering wheel type as the one connected.
        /// </summary>
        private void PrivateLedRevProfileSettingReload()
        {
            // Requires a non-blank active profile name and a connected wheel; otherwise there is
            // nothing to reapply.
            if (String.IsNullOrEmpty(m_UiSaveLoad.ActiveProfileName) || String.IsNullOrWhiteSpace(m_UiSaveLoad.ActiveProfileName) || m_DeviceWheel == null)
            {
                //No active profile, nothing to reload
                return;
            }

            string BaseType = EndorFanatecSdkLibAdaptor.BASE_TYPE.UNINITIALIZED.ToString();
            string WheelType = EndorFanatecSdkLibAdaptor.WHEEL_TYPE.UNINITIALIZED.ToString();
            string SWType = EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED.ToString();
            string PedalType = EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNINITIALIZED.ToString();
            String isAdEnabled = false.ToString();
            String wasRecommended = false.ToString();

            string ProfilePath = m_UiSaveLoad.GameSettingsDir + "\\" + m_UiSaveLoad.ActiveProfileName;
            Int16 ButtonLedType = EndorFanatecSdkLibAdaptor.BUTTONLED_TYPE.UNINITIALIZED;
            PCXmlFileWheelSettings.PreLoadDeviceInfo(ProfilePath, ref BaseType, ref WheelType, ref SWType, ref PedalType, ref isAdEnabled, ref wasRecommended, false);

            // A different steering wheel type means the stored LED layout does not apply, so
            // nothing is loaded.
            if (Convert.ToInt32(SWType) != m_DeviceWheel.Properties.SteeringWheelType)
            {
                return;//nothing to check
            }

            try
            {
                if (m_DeviceWheel != null)
                {
                    ButtonLedType = m_DeviceWheel.Properties.ButtonLedType;
                }
            }
            catch (Exception)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelSaveLoad::PrivateLedRevProfileSettingReload m_Device NULL");
            }

            //No reload for wheelbase or steeringwheel
            if (PCXmlFileWheelSettings.Load(ProfilePath, false, false, false, true, false, m_IsAutoSetupAvailable, ButtonLedType) == false)
            {
                // The Load call above passes only the LED flag, so the tuning menu, force
                // feedback, vibration and ITM sections are left untouched; a failure is only
                // logged.
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelSaveLoad::PrivateLoad PCXmlFileWheelSettings.Load Failed!");
            }
        }
    }
}
