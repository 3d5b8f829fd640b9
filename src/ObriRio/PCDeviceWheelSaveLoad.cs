/*
 * Saves, loads and automatically picks per-game wheel-setting profile files (.pws), driven by
 * device arrival and removal, telemetry ticks and commands from the save/load tab. Device events
 * store the attached wheel and pedal and rebuild the tab's profile, car and binding lists.
 * EventTelemetryDataReady works out which game and car are running and calls
 * EventCarChangeDetected, which finds the profile bound to that car, checks it against the
 * attached hardware and hands it to PrivateLoad. Manual save, load, import, export, delete,
 * default and car-binding commands end in the same PrivateLoad and list-rebuild calls. All paths
 * share the current-game, previous-car, previous-profile, stopped and loaded fields, so Initialize
 * must supply the telemetry source before any game or telemetry event arrives.
 */
using EndorFanatecSdkDll;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Speech.Synthesis;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Text.RegularExpressions;

namespace ObriRio
{
    /// <summary>
    /// The constructor writes its handlers into the tab singleton's command properties, so each new
    /// instance replaces the commands wired by an earlier one.
    /// </summary>
    public class PCDeviceWheelSaveLoad
    {
        /// <summary>
        /// Taken from the tab's static Instance when the object is created; every list, selection,
        /// checkbox, label and button state this class reads or changes belongs to this one object.
        /// </summary>
        private PCUiUserControlTabSaveLoad           m_UiSaveLoad           = PCUiUserControlTabSaveLoad.Instance;

        /// <summary>
        /// Null while no wheel is attached. PrivateSave, PrivateLoad and both device-match checks
        /// test it and fall back to UNINITIALIZED types or a "No Device Detected" prompt.
        /// </summary>
        private EfsdDeviceWheel                       m_DeviceWheel          = null;
        /// <summary>
        /// Optional standalone pedal. When it is null, the pedal type used for saving and matching
        /// comes from the wheel's own WheelPedalType.
        /// </summary>
        private EfsdDevicePedal                       m_DevicePedal          = null;
        /// <summary>
        /// A new tuning menu is created on each wheel arrival and bound to that wheel; here it is
        /// only asked whether auto setup is available, and it is unbound and released on removal.
        /// </summary>
        private EfsdTuningMenu                        m_TuningMenu           = null;
        /// <summary>
        /// Telemetry source, read by key ("Major", "Minor", "CarId", "CarIdLong", "IsInGame",
        /// "FrameId"). Initialize assigns it, and the handlers that read it do not check for null.
        /// </summary>
        private PCGameTelemetryDataJsonShared         m_TelemetryDataJsonShared = null;
        /// <summary>
        /// Read from the tuning menu on wheel arrival and passed unchanged to every
        /// PCXmlFileWheelSettings Save and Load call.
        /// </summary>
        private bool                                  m_IsAutoSetupAvailable = false;
        /// <summary>
        /// True after a car-bound profile has been auto loaded. It is cleared by a default load and
        /// by any car-binding change. While it is true, the telemetry branches skip the "bound to
        /// current profile" reload.
        /// </summary>
        private bool                                  m_IsLoaded             = false;
        /// <summary>
        /// True once the game's default profile has been loaded. EventGameDetected then does
        /// nothing until EventGameRemoved or a car-bound load clears it.
        /// </summary>
        private bool                                  m_IsLoadedDefault             = false;
        /// <summary>
        /// Id and display name of the car last matched in CarList. The name is reset to null
        /// whenever a lookup fails, and callers read a null name as "no known car".
        /// </summary>
        private string                                m_currentCarId         = null;
        private string                                m_currentCarName       = null;
        /// <summary>
        /// Game label for the telemetry Major/Minor pair, written by DetectCurrentGame. It is
        /// compared with m_currentGameList to see whether the running game is the one selected in
        /// the tab.
        /// </summary>
        private string                                m_currentGame          = "UNDEFINED";
        /// <summary>
        /// Game label of the tab's selected game-list item, written by DetectCurrentGameListItem.
        /// It stays "UNDEFINED" until a known pair matches.
        /// </summary>
        private string                                m_currentGameList      = "UNDEFINED";
        /// <summary>
        /// Game label latched while a game is running. EventTelemetryDataReady repeats game
        /// detection only while this differs from m_currentGame.
        /// </summary>
        private string                                m_prevGame             = null;
        /// <summary>
        /// Car ids for which an auto load was last triggered. The short and long ids are tracked
        /// separately because the IsrF2CurrentGame branch receives both.
        /// </summary>
        private string                                m_PrevCarId            = null;
        private string                                m_PrevCarIdLong        = null;
        /// <summary>
        /// File name last passed to PrivateLoad. m_PrevProfile and m_PrevProfileLong hold the last
        /// car-bound profile, so the telemetry checks do not reload the same profile on every tick.
        /// </summary>
        private string                                m_CurrentProfile       = "UNDEFINED";
        private string                                m_PrevProfile          = null;
        private string                                m_PrevProfileLong      = null;
        // optimize iinterval
        private int PrevFrameId = -1;
        /// <summary>
        /// Set from the telemetry Major/Minor pair by DetectCurrentGame. The eight pairs are all
        /// different, so at most one flag is true after a refresh. EventTelemetryDataReady tests
        /// them in this order.
        /// </summary>
        private bool IsACCurrentGame = false;
        private bool IsACCCurrentGame = false;
        private bool IsAMS2CurrentGame = false;
        private bool IsF12021CurrentGame = false;
        private bool IsF122CurrentGame = false;
        private bool IsiRacingCurrentGame = false;
        private bool IsR3ECurrentGame = false;
        private bool IsrF2CurrentGame = false;

        /// <summary>
        /// Same eight pairs, tested against the tab's selected game-list item. They are refreshed
        /// on every telemetry tick.
        /// </summary>
        private bool IsAcCurrentGameList = false;
        private bool IsACCCurrentGameList = false;
        private bool IsAMS2CurrentGameList = false;
        private bool IsF12021CurrentGameList = false;
        private bool IsF122CurrentGameList = false;
        private bool IsiRacingCurrentGameList = false;
        private bool IsR3ECurrentGameList = false;
        private bool IsrF2CurrentGameList = false;

        /// <summary>
        /// True while no game is considered running. EventGameRemoved and the IsInGame checks set
        /// it; game detection and a FrameId change clear it. While true, it blocks car detection,
        /// EventCarChangeDetected and the change-triggered loads.
        /// </summary>
        private bool m_GameStopped             = false;
        /// <summary>
        /// True when the last car lookup found no CarList entry. It decides whether the car button
        /// offers to add the detected car or to add a custom car.
        /// </summary>
        private bool m_CustomCar               = false;

        /// <summary>
        /// Starting folder of the import dialog: the user's personal documents folder.
        /// </summary>
        private string m_ImportDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        public delegate void DelegateProfileState(int MajorId, int MinorId);
        /// <summary>
        /// Raised with the game ids after every successful PrivateLoad, and with (-1, -1) after a
        /// delete. It is invoked directly, so a handler must be assigned before any load or delete
        /// runs.
        /// </summary>
        public DelegateProfileState ProfileChanged { get; set; }

        // tts
        static SpeechSynthesizer speaker;

        /// <summary>
        /// Wires every tab command to a private handler. Each relay ignores its parameter, so the
        /// handlers read everything they need from the tab's current state.
        /// </summary>
        public PCDeviceWheelSaveLoad()
        {
            m_UiSaveLoad.CommandSave     = new PCUiCommandRelay((param) => { this.PrivateTrySave(); });
            m_UiSaveLoad.CommandLoad     = new PCUiCommandRelay((param) => { this.PrivateTryLoad(); });
            m_UiSaveLoad.CommandImport   = new PCUiCommandRelay((param) => { this.PrivateTryImport(); });
            m_UiSaveLoad.CommandExport   = new PCUiCommandRelay((param) => { this.PrivateTryExport(); });
            m_UiSaveLoad.CommandDelete   = new PCUiCommandRelay((param) => { this.PrivateTryDelete(); });
            m_UiSaveLoad.CommandSetAsDefault = new PCUiCommandRelay((param) => { this.PrivateSetAsDefault(); });

            m_UiSaveLoad.CommandGameTelemetrySetup = new PCUiCommandRelay((param) => { this.PrivateGameTelemetrySetup(); });
            m_UiSaveLoad.CommandGameNativeLedFeatureDisable = new PCUiCommandRelay((param) => { this.PrivateGameNativeLedFeatureDisable(); });
            m_UiSaveLoad.CommandGameNativeLedFeatureEnable = new PCUiCommandRelay((param) => { this.PrivateNativeLedFeatureEnable(); });
            m_UiSaveLoad.CommandGameRecommendedSettings = new PCUiCommandRelay((param) => { this.PrivateRecommendedSettings(); });

            m_UiSaveLoad.CommandSaveProfileCarsListAdd    = new PCUiCommandRelay((param) => { this.PrivateTrySaveProfileCarsListAdd(); });
            m_UiSaveLoad.CommandSaveProfileCarsListRemove = new PCUiCommandRelay((param) => { this.PrivateTrySaveProfileCarsListRemove(); });
            m_UiSaveLoad.CommandSaveCustomCarsList = new PCUiCommandRelay((param) => { this.PrivateTrySaveCustomCarsList(); });

            // Fires when the tab's game selection changes. It only toggles the detect-car button
            // and never loads anything.
            m_UiSaveLoad.CommandGameSelectionChangedTelemetry = new PCUiCommandRelay((param) => this.PrivateGameSelectionChanged());

            // The class starts in the no-wheel state. EventWheelArrived and EventWheelRemoved
            // switch this text and IsDeviceWheelPresent together.
            m_UiSaveLoad.TextblockWarning = "No wheel device detected. Loading/Saving setting is disabled";
        }

        /// <summary>
        /// Must run before any game or telemetry event, because those handlers call DataGet on this
        /// reference without a null check.
        /// </summary>
        public void Initialize(PCGameTelemetryDataJsonShared TelemetryDataJsonShared)
        {
            m_TelemetryDataJsonShared = TelemetryDataJsonShared;
        }

        /// <summary>
        /// Stores the wheel and builds a tuning menu for it. It then copies the recommended
        /// profiles for this base and wheel type into local storage and rebuilds the tab lists so
        /// those copies appear. Last, it reapplies the LED part of the active profile to the new
        /// wheel.
        /// </summary>
        public void EventWheelArrived(EfsdDeviceWheel DeviceWheel)
        {
            m_DeviceWheel            = DeviceWheel;

            // The tuning menu has to be bound to the wheel before TuningMenuIsAutoSetupAvailable
            // is asked below.
            m_TuningMenu = new EfsdTuningMenu();
            m_TuningMenu.DeviceWheelSet(DeviceWheel);

            // Runs before ProfileListBuild, so the duplicated recommended profiles are already on
            // disk when the list is rebuilt.
            PCXmlFileWheelSettings.PwsRecommendedProfileDuplicateLocally(m_DeviceWheel.Properties.BaseType, m_DeviceWheel.Properties.WheelType);

            m_IsAutoSetupAvailable = m_TuningMenu.TuningMenuIsAutoSetupAvailable();

            m_UiSaveLoad.TextblockWarning            = "Wheel device detected";
            m_UiSaveLoad.IsDeviceWheelPresent                 = true;
            m_UiSaveLoad.ProfileListBuild("");
            m_UiSaveLoad.CarListBuild();
            
            // Car-to-profile bindings are rebuilt after the profile and car lists they refer to.
            m_UiSaveLoad.ProfileToCarListBuild();
            // Device properties are handed to the tab before the checkbox and button updates that
            // depend on them.
            m_UiSaveLoad.WheelDeviceProperties       = m_DeviceWheel.Properties;
            m_UiSaveLoad.SaveCheckboxEnabledWheelUpdate();
            m_UiSaveLoad.SaveLoadButtonEnabledSet();

            // Runs last, once m_DeviceWheel is set, because the reload compares the active
            // profile's steering-wheel type with this wheel.
            PrivateLedRevProfileSettingReload();
        }

        /// <summary>
        /// Reverses EventWheelArrived. The tuning menu is unbound and released, the tab is switched
        /// to the no-wheel state, and the lists are rebuilt.
        /// </summary>
        public void EventWheelRemoved()
        {
            m_DeviceWheel             = null;
            // m_TuningMenu is the one created by the last arrival, so a removal has to follow an
            // arrival.
            m_TuningMenu.DeviceWheelSet(null);

            m_TuningMenu.Release();

            m_UiSaveLoad.TextblockWarning             = "No wheel device detected. Loading/Saving setting is disabled";
            m_UiSaveLoad.IsDeviceWheelPresent                  = false;
            m_UiSaveLoad.WheelDeviceProperties        = null;
            m_UiSaveLoad.SaveCheckboxEnabledWheelUpdate();
            m_UiSaveLoad.SaveLoadButtonEnabledSet();
            // Recommended profiles are duplicated for types (0, 0) before the lists are rebuilt
            // without a wheel.
            PCXmlFileWheelSettings.PwsRecommendedProfileDuplicateLocally(0, 0);
            m_UiSaveLoad.ProfileListBuild("");
            m_UiSaveLoad.CarListBuild();
            
            m_UiSaveLoad.ProfileToCarListBuild();
        }

        /// <summary>
        /// Stores the standalone pedal and refreshes the save checkboxes, which depend on which
        /// devices are attached.
        /// </summary>
        public void EventPedalArrived(EfsdDevicePedal DevicePedal)
        {
            m_DevicePedal              = DevicePedal;
            m_UiSaveLoad.PedalDeviceProperties       = m_DevicePedal.Properties;
            m_UiSaveLoad.SaveCheckboxEnabledWheelUpdate();
        }

        public void EventPedalRemoved()
        {
            // Once the pedal is cleared, later saves and device checks use the wheel's built-in
            // pedal type.
            m_DevicePedal              = null;

            if (null != m_DeviceWheel)
            {
                int x = m_DeviceWheel.Properties.SteeringWheelType;
            }

            m_UiSaveLoad.PedalDeviceProperties       = null;
            m_UiSaveLoad.SaveCheckboxEnabledWheelUpdate();
        }
        // initial load on default
        public async void EventGameDetected(int MajorId, int MinorId)
        {
            // Default-profile load runs once per game session. When a default is set, the device
            // info stored in the file is checked against the attached devices. On a match, each
            // settings group present in the file is loaded.
            if (m_IsLoadedDefault)
            {
                return;
            }
            // Selects the detected game in the tab before anything is looked up.
            m_UiSaveLoad.GameListSelectedSet(MajorId.ToString(), MinorId.ToString());
            var xml = new PCXmlFileGameConfig();
            xml.Initialize();
            // GameIndexGet maps the Major/Minor pair to one row index, shared by the config's
            // per-game lists (GameProfileList, TitleList, SteamIdList and the rest).
            int index = xml.GameIndexGet(MajorId, MinorId);

            // An empty entry means no default profile is set for this game. In that case only the
            // mismatch indicator is refreshed.
            string DefaultSetting = xml.GameProfileList[index];
            // Cleared before the empty-default return, so car detection can run even when no
            // default gets loaded.
            m_GameStopped = false;
            if (DefaultSetting == "")
            {
                m_UiSaveLoad.ActiveProfileGameMismatchUpdate();
                return;
            }
            // Placeholder values that PreLoadDeviceInfo overwrites with the types stored in the
            // profile. The match check parses them with Convert.ToInt32.
            string PriorBaseType = EndorFanatecSdkLibAdaptor.BASE_TYPE.UNINITIALIZED.ToString();
            string PriorWheelType = EndorFanatecSdkLibAdaptor.WHEEL_TYPE.UNINITIALIZED.ToString();
            string PriorSWType = EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED.ToString();
            string PriorPedalType = EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNINITIALIZED.ToString();
            string PriorIsRimButtonModuleEnduranceConnected = "False";
            string PriorIsRimAdvancedPaddleConnected = "False";

            // A game's profiles live in a folder named Major_Minor under the settings folder. For
            // example, Major 4 and Minor 7 gives "...\4_7".
            string GameSettingsDir = DIR.APPDATASETTINGSFOLDER + @"\" + MajorId.ToString() + "_" + MinorId.ToString();
            PCXmlFileWheelSettings.PreLoadDeviceInfo(GameSettingsDir + @"\" + DefaultSetting,
                                                      ref PriorBaseType, ref PriorWheelType, ref PriorSWType, ref PriorPedalType, ref PriorIsRimButtonModuleEnduranceConnected, ref PriorIsRimAdvancedPaddleConnected, false);
            // With the mismatch-warning option on, the user is asked and the answer is stored.
            // With it off, the answer last stored under DeviceMismatchOk decides without a prompt.
            bool isWarningSet = PCUiUserControlFlyoutSettings.Instance.DeviceMismatchWarningIsChecked;

            bool isDevicesMatch = true;
            if (isWarningSet)
            {
                isDevicesMatch = await PrivateIsDevicesMatchAutoLoad(PriorBaseType, PriorWheelType, PriorSWType, PriorPedalType);
            }
            else
            {
                // Reads the value written by PrivateIsDevicesMatchAutoLoad, so one earlier answer
                // keeps applying to later automatic loads.
                PCUtilRegistry.GetRegistryValueCurrentUser(@"SOFTWARE\Endor\PodiumSuite\Settings", "DeviceMismatchOk", ref isDevicesMatch);
            }

            if (isDevicesMatch)
            {
                string filename = GameSettingsDir + @"\" + DefaultSetting;
                // Each PreLoad call returns non-null only when the file holds that section, so a
                // group is loaded only if it was saved.
                bool TuningMenuIsSaved = PCXmlFileWheelSettings.PreLoadTuningMenu(filename) != null;
                bool DynFfbIsSaved = PCXmlFileWheelSettings.PreLoadDynamicFfb(filename) != null;
                bool VibrationIsSaved = PCXmlFileWheelSettings.PreLoadVibration(filename) != null;
                // The non-short-circuit | runs all four LED probes. LED counts as saved if any one
                // section exists; ITM likewise needs either of its two sections.
                bool LedIsSaved = (PCXmlFileWheelSettings.PreLoadLedDisplay(filename) != null) |
                                   (PCXmlFileWheelSettings.PreLoadLedFlags(filename) != null) |
                                   (PCXmlFileWheelSettings.PreLoadRevLed(filename) != null) |
                                   (PCXmlFileWheelSettings.PreLoadRevLedBase(filename) != null);
                bool ItmIsSaved = (PCXmlFileWheelSettings.PreLoadWheelBaseITM(filename) != null) |
                                   (PCXmlFileWheelSettings.PreLoadWheelRimITM(filename) != null);

                PrivateLoad(GameSettingsDir,
                            DefaultSetting,
                            MajorId,
                            MinorId,
                            TuningMenuIsSaved,
                            DynFfbIsSaved,
                            VibrationIsSaved,
                            LedIsSaved,
                            ItmIsSaved);

               
                // Rebuilding with the default's bare name selects it in the profile list.
                m_UiSaveLoad.ProfileListBuild(Path.GetFileNameWithoutExtension(DefaultSetting));

                
                // Marks the default as loaded so later detection events return at once.
                m_IsLoadedDefault = true;

                // m_IsLoaded stays false, so a car-bound profile can still replace the default
                // when telemetry reports a bound car.
                m_IsLoaded = false;
            }
        }

        // AutoLoad
        public async void EventCarChangeDetected(int MajorId, int MinorId, string carId)
        {

            // Auto-load entry point. It looks up the profile bound to carId and returns when the
            // car has no binding or the game is stopped. Otherwise it follows EventGameDetected's
            // steps, but reads device info from, and loads, the bound profile.
            string ProfileName = GetProfileName(carId);

            // A null ProfileName here means no ProfileCarList entry carries this id, so nothing is
            // loaded.
            if (ProfileName == null || m_GameStopped == true)
            {
                return;
            }
            // The game is selected in the tab first, as in EventGameDetected.
            m_UiSaveLoad.GameListSelectedSet(MajorId.ToString(), MinorId.ToString());
            var xml = new PCXmlFileGameConfig();
            xml.Initialize();
            int index = xml.GameIndexGet(MajorId, MinorId);

            // The game's default profile name is read for the default branch further down.
            string DefaultSetting = xml.GameProfileList[index];

            string PriorBaseType = EndorFanatecSdkLibAdaptor.BASE_TYPE.UNINITIALIZED.ToString();
            string PriorWheelType = EndorFanatecSdkLibAdaptor.WHEEL_TYPE.UNINITIALIZED.ToString();
            string PriorSWType = EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED.ToString();
            string PriorPedalType = EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNINITIALIZED.ToString();
            string PriorIsRimButtonModuleEnduranceConnected = "False";
            string PriorIsRimAdvancedPaddleConnected = "False";

            string GameSettingsDir = DIR.APPDATASETTINGSFOLDER + @"\" + MajorId.ToString() + "_" + MinorId.ToString();
            // Device info comes from the car-bound profile, not from the default.
            PCXmlFileWheelSettings.PreLoadDeviceInfo(GameSettingsDir + @"\" + ProfileName,
                                                      ref PriorBaseType, ref PriorWheelType, ref PriorSWType, ref PriorPedalType, ref PriorIsRimButtonModuleEnduranceConnected, ref PriorIsRimAdvancedPaddleConnected, false);
            // The same prompt-or-stored-answer rule as EventGameDetected applies, including the
            // DeviceMismatchOk registry value.
            bool isWarningSet = PCUiUserControlFlyoutSettings.Instance.DeviceMismatchWarningIsChecked;

            bool isDevicesMatch = true;
            if (isWarningSet)
            {
                isDevicesMatch = await PrivateIsDevicesMatchAutoLoad(PriorBaseType, PriorWheelType, PriorSWType, PriorPedalType);
            }
            else
            {
                PCUtilRegistry.GetRegistryValueCurrentUser(@"SOFTWARE\Endor\PodiumSuite\Settings", "DeviceMismatchOk", ref isDevicesMatch);
            }

            if (isDevicesMatch)
            {
                // Section probes run on the bound profile, so only groups saved in that file are
                // applied.
                string filename = GameSettingsDir + @"\" + ProfileName;
                bool TuningMenuIsSaved = PCXmlFileWheelSettings.PreLoadTuningMenu(filename) != null;
                bool DynFfbIsSaved = PCXmlFileWheelSettings.PreLoadDynamicFfb(filename) != null;
                bool VibrationIsSaved = PCXmlFileWheelSettings.PreLoadVibration(filename) != null;
                bool LedIsSaved = (PCXmlFileWheelSettings.PreLoadLedDisplay(filename) != null) |
                                   (PCXmlFileWheelSettings.PreLoadLedFlags(filename) != null) |
                                   (PCXmlFileWheelSettings.PreLoadRevLed(filename) != null) |
                                   (PCXmlFileWheelSettings.PreLoadRevLedBase(filename) != null);
                bool ItmIsSaved = (PCXmlFileWheelSettings.PreLoadWheelBaseITM(filename) != null) |
                                   (PCXmlFileWheelSettings.PreLoadWheelRimITM(filename) != null);

                // initial load on default
                if (ProfileName == null && DefaultSetting == "")
                {

                    return;
                }
                else if (ProfileName == null && DefaultSetting != "")
                {

                    if (!m_IsLoadedDefault)
                    {
                        PrivateLoad(GameSettingsDir,
                                    DefaultSetting,
                                    MajorId,
                                    MinorId,
                                    TuningMenuIsSaved,
                                    DynFfbIsSaved,
                                    VibrationIsSaved,
                                    LedIsSaved,
                                    ItmIsSaved);

                        m_UiSaveLoad.ProfileListBuild(Path.GetFileNameWithoutExtension(DefaultSetting));


                        m_IsLoadedDefault = true;
                        m_IsLoaded = false;
                    }
                    return;
                }
                else
                {

                    // Loads the car-bound profile in place of whatever was active.
                    PrivateLoad(GameSettingsDir,
                                ProfileName,
                                MajorId,
                                MinorId,
                                TuningMenuIsSaved,
                                DynFfbIsSaved,
                                VibrationIsSaved,
                                LedIsSaved,
                                ItmIsSaved);

                    m_UiSaveLoad.ProfileListBuild(Path.GetFileNameWithoutExtension(ProfileName));
                    // The telemetry triggers compare against m_PrevProfile, so the same profile is
                    // not reloaded on the next tick.
                    m_PrevProfile = ProfileName;
                    m_PrevProfileLong = ProfileName;
                    // m_IsLoaded true stops the "bound to current profile" reload until a binding
                    // change clears it. With m_IsLoadedDefault false, the next game detection may
                    // load the default again.
                    m_IsLoadedDefault = false;
                    m_IsLoaded = true;
                }
            }
        }

        
        /// <summary>
        /// Returns the profile file name bound to carId in ProfileCarList, or null if there is
        /// none. The comparison is exact and case-sensitive. For example, id "gt3" does not match a
        /// binding stored as "GT3".
        /// </summary>
        private string GetProfileName(string carId)
        {
            string ProfileName = null;
            foreach (var profileCarListItem in m_UiSaveLoad.ProfileCarList)
            {
                // Scanning stops at the first entry whose id is null, so bindings listed after it
                // are not searched.
                if (profileCarListItem.ProfileListItemId == null) { break; }
                if (profileCarListItem.ProfileListItemId.ToString() == carId)
                {
                    ProfileName = profileCarListItem.ProfileListItemProfileName.ToString();
                    break;
                }
            }
            return ProfileName;

        }

        /// <summary>
        /// Maps a car id to its display name through CarList and returns null when the id is not
        /// listed. The binding commands use that null to leave such entries out.
        /// </summary>
        private string GetFriendlyCarName(string carName)
        {
            string FriendlyCarName = null;
            foreach (var carListItem in m_UiSaveLoad.CarList)
            {
                if (carListItem.CarListItemId == carName)
                {
                    FriendlyCarName = carListItem.CarListItemCarName;
                    break;
                }
            }
            return FriendlyCarName;
        }

        /// <summary>
        /// Resets session state when the game ends. It first runs EventCarChangeDetected with the
        /// last telemetry ids and an empty car id. It then clears car, game and profile tracking
        /// and marks the game stopped, so later ticks do not auto load.
        /// </summary>
        public void EventGameRemoved()
        {
            // initial load on default
            m_IsLoadedDefault = false;

            int majorId = -1;
            int minorId = -1;
            string carId = "";
           // Major and Minor keep their last telemetry values, since DataGet overwrites the -1
           // placeholders.
           m_TelemetryDataJsonShared.DataGet("Major", ref majorId);
           m_TelemetryDataJsonShared.DataGet("Minor", ref minorId);
           // With carId "" the lookup matches only a binding stored with an empty id.
           // m_GameStopped still holds whatever the last tick set.
           EventCarChangeDetected(majorId, minorId, carId);

            m_UiSaveLoad.ActiveProfileGameMismatchUpdate();

            // The car button stays disabled and its label reset until telemetry detects a car
            // again.
            m_UiSaveLoad.ButtonDetectCarEnabled = false;
            m_UiSaveLoad.CurrentCar = "Detect custom car";

            // Clearing the previous car and profile lets the same car trigger a load again in the
            // next session.
            m_currentCarId = null;
            m_currentCarName = null;
            m_PrevCarId = null;
            m_PrevProfile = null;
            m_prevGame = null;

            m_currentGame = "UNDEFINED";
            m_currentGameList = "UNDEFINED";

            IsACCurrentGame = false;
            IsACCCurrentGame = false;
            IsAMS2CurrentGame = false;
            IsF12021CurrentGame = false;
            IsF122CurrentGame = false;
            IsiRacingCurrentGame = false;
            IsR3ECurrentGame = false;
            IsrF2CurrentGame = false;
            // Set after the EventCarChangeDetected call above; set earlier, it would make that
            // call return at once.
            m_GameStopped = true;
            m_CustomCar = false;


        }

        

        // AutoLoad
        private bool CurrentCarBoundToCurrentProfile()
        {
            
            // Tells the telemetry branches whether an auto load may go ahead. It returns false
            // with no selected profile, a stopped game, an unknown car or a custom car. It returns
            // true when the detected car is bound to the selected profile, and also for a known
            // car that is not yet bound, after offering to add it.
            if (m_UiSaveLoad.SettingsListSelectedItem == null || m_GameStopped == true)
            {
                return false;
            }
            string carId = null;
            string carIdLong = null;

            // Both locals receive the same "CarId" value.
            m_TelemetryDataJsonShared.DataGet("CarId", ref carId);
            m_TelemetryDataJsonShared.DataGet("CarId", ref carIdLong);

            // DetectCurrentCar sets m_currentCarId, m_currentCarName and the car button label; a
            // null name afterwards means the car is not in CarList.
            DetectCurrentCar(carId);
            if (m_currentCarName == null)
            {
                return false;
            }

            // SettingListItemBoundCarsId lists the car ids bound to the selected profile. A hit
            // disables the add button because there is nothing left to add.
            foreach (var carRef in m_UiSaveLoad.SettingsListSelectedItem.SettingListItemBoundCarsId)
            {
                if (carRef == m_currentCarId)
                {
                    m_UiSaveLoad.ButtonDetectCarEnabled = false;
                    return true;
                }
            }


            // Example: the car is in CarList but not bound to the selected profile, so the label
            // reads "Add current car [name] to profile", the button is enabled and the method
            // returns true.
            if (m_CustomCar == false)
            {
                m_UiSaveLoad.CurrentCar = "Add current car [" + m_currentCarName + "] to profile";
                m_UiSaveLoad.ButtonDetectCarEnabled = true;
                return true;
            }
            else
            {
                // Custom car: the button offers a custom entry instead, and no auto load follows.
                m_UiSaveLoad.CurrentCar = "Detect custom car";
                m_UiSaveLoad.ButtonDetectCarEnabled = true;
                return false;
            }

        }

        // AutoLoad
        private bool CurrentCarBoundToCurrentProfilerF2()
        {

            // Variant of CurrentCarBoundToCurrentProfile for the IsrF2CurrentGame branch. It reads
            // both CarId and CarIdLong, filters the long id, and lets DetectCurrentCarrF2 match
            // either one. The rest follows the same return rules.
            if (m_UiSaveLoad.SettingsListSelectedItem == null || m_GameStopped == true)
            {
                return false;
            }
            string carId = null;
            string carIdLong = null;
            string carIdLongFiltered = null;

            m_TelemetryDataJsonShared.DataGet("CarId", ref carId);
            // The long id comes from its own key, unlike the non-variant method.
            m_TelemetryDataJsonShared.DataGet("CarIdLong", ref carIdLong);


            // filterContent needs a non-null string, because Regex.Replace throws
            // ArgumentNullException on null input.
            carIdLongFiltered = filterContent(carIdLong);
            DetectCurrentCarrF2(carId, carIdLongFiltered);
            if (m_currentCarName == null)
            {
                return false;
            }

            // Bound-car ids are compared with m_currentCarId, which DetectCurrentCarrF2 copies
            // from whichever CarList entry matched.
            foreach (var carRef in m_UiSaveLoad.SettingsListSelectedItem.SettingListItemBoundCarsId)
            {
                if (carRef == m_currentCarId)
                {
                    m_UiSaveLoad.ButtonDetectCarEnabled = false;
                    return true;
                }
            }


            // As in the non-variant method, a known but unbound car returns true after offering
            // the add button.
            if (m_CustomCar == false)
            {
                m_UiSaveLoad.CurrentCar = "Add current car [" + m_currentCarName + "] to profile";
                m_UiSaveLoad.ButtonDetectCarEnabled = true;
                return true;
            }
            else
            {
                // Custom car: the label and button offer a custom entry and the method returns
                // false.
                m_UiSaveLoad.CurrentCar = "Detect custom car";
                m_UiSaveLoad.ButtonDetectCarEnabled = true;
                carId = carIdLong;
                return false;
            }

        }

        /// <summary>
        /// Same as DetectCurrentCar, except a CarList entry matches when its id equals either the
        /// short id or the filtered long id. For example, with short id "" the early return still
        /// fires even if the long id would match.
        /// </summary>
        private void DetectCurrentCarrF2(string carId, string carIdLong)
        {
            // A stopped game disables detection outright, whatever ids are passed.
            if (m_GameStopped == true)
            {
                m_UiSaveLoad.CurrentCar = "Detect custom car";
                m_UiSaveLoad.ButtonDetectCarEnabled = false;
                m_currentCarName = null;
                return;
            }
            else if (carId == "Id-1")
            {
                // The literal id "Id-1" is handled like a stopped game.
                m_UiSaveLoad.CurrentCar = "Detect custom car";
                m_UiSaveLoad.ButtonDetectCarEnabled = false;
                m_currentCarName = null;
                return;

            }
            else if (carId == null || carId == "")
            {
                if (m_GameStopped == true)
                {
                    m_UiSaveLoad.CurrentCar = "Detect custom car";
                    m_UiSaveLoad.ButtonDetectCarEnabled = false;
                    m_currentCarName = null;
                    return;
                }
            }
            if (carId == null || carId == "")
            {

                m_UiSaveLoad.CurrentCar = "Add current car to profile";
                m_UiSaveLoad.ButtonDetectCarEnabled = false;
                m_currentCarName = null;
                return;
            }



            m_currentCarName = null;
            foreach (var carListItem in m_UiSaveLoad.CarList)
            {
                // Either id form can match. The stored m_currentCarId is the list's own id, so
                // later comparisons use that form.
                if (carListItem.CarListItemId == carId || carListItem.CarListItemId == carIdLong)
                {
                    m_currentCarId = carListItem.CarListItemId.ToString();
                    m_currentCarName = carListItem.CarListItemCarName.ToString();
                    m_CustomCar = false;

                    if (m_GameStopped == false)
                    {
                        m_UiSaveLoad.CurrentCar = "Add current car [" + m_currentCarName + "] to profile";
                        m_UiSaveLoad.ButtonDetectCarEnabled = true;
                        return;
                    }
                    m_UiSaveLoad.CurrentCar = "Detect custom car";
                    m_UiSaveLoad.ButtonDetectCarEnabled = true;
                    return;
                }

                // Same per-entry custom marking as in DetectCurrentCar below.
                m_CustomCar = true;
                if (m_currentGameList == m_currentGame)
                {
                    m_UiSaveLoad.CurrentCar = "Detect custom car";
                    m_UiSaveLoad.ButtonDetectCarEnabled = true;
                }
                else
                {
                    m_UiSaveLoad.CurrentCar = "Detect custom car";
                    m_UiSaveLoad.ButtonDetectCarEnabled = false;
                }
            }
        }

        /// <summary>
        /// Resolves carId against CarList and updates the car button. A stopped game, the literal
        /// id "Id-1", or a null or empty id all clear m_currentCarName and disable the button. When
        /// an entry matches, its id and name are stored, the car is marked not custom and the
        /// button offers to add it.
        /// </summary>
        private void DetectCurrentCar(string carId)
        {
            // Checked first, so nothing below runs while the game is stopped.
            if (m_GameStopped == true)
            {
                m_UiSaveLoad.CurrentCar = "Detect custom car";
                m_UiSaveLoad.ButtonDetectCarEnabled = false;
                m_currentCarName = null;
                return;
            }
            else if (carId == "Id-1")
            {
                // The literal "Id-1" gets the same treatment as a stopped game.
                m_UiSaveLoad.CurrentCar = "Detect custom car";
                m_UiSaveLoad.ButtonDetectCarEnabled = false;
                m_currentCarName = null;
                return;

            }
            else if (carId == null || carId == "")
            {
                if (m_GameStopped == true)
                {
                    m_UiSaveLoad.CurrentCar = "Detect custom car";
                    m_UiSaveLoad.ButtonDetectCarEnabled = false;
                    m_currentCarName = null;
                    return;
                }
            }
            // Reached for a null or empty id while the game runs. The label offers to add a car,
            // but the button stays disabled.
            if (carId == null || carId == "")
            {

                m_UiSaveLoad.CurrentCar = "Add current car to profile";
                m_UiSaveLoad.ButtonDetectCarEnabled = false;
                m_currentCarName = null;
                return;
            }



            // Cleared before the scan, so a failed lookup leaves the name null for the callers.
            m_currentCarName = null;
            foreach (var carListItem in m_UiSaveLoad.CarList)
            {
                // Exact string comparison with the list's id. Telemetry ids are filtered before
                // they reach this method, so list ids must be stored in filtered form.
                if (carListItem.CarListItemId == carId)
                {
                    m_currentCarId = carListItem.CarListItemId.ToString();
                    m_currentCarName = carListItem.CarListItemCarName.ToString();
                    m_CustomCar = false;

                    if (m_GameStopped == false)
                    {
                        m_UiSaveLoad.CurrentCar = "Add current car [" + m_currentCarName + "] to profile";
                        m_UiSaveLoad.ButtonDetectCarEnabled = true;
                        return;
                    }
                    m_UiSaveLoad.CurrentCar = "Detect custom car";
                    m_UiSaveLoad.ButtonDetectCarEnabled = true;
                    return;
                }

                // Runs for every non-matching entry that comes before a match. A later match
                // resets m_CustomCar and the label and returns. Example: CarList [A, B] with carId
                // "B" marks the car custom after A, then B resets it. With an empty CarList,
                // m_CustomCar keeps its previous value.
                m_CustomCar = true;
                // The custom-car button is enabled only when the running game is also the one
                // selected in the tab.
                if (m_currentGameList == m_currentGame)
                {
                    m_UiSaveLoad.CurrentCar = "Detect custom car";
                    m_UiSaveLoad.ButtonDetectCarEnabled = true;
                }
                else
                {
                    m_UiSaveLoad.CurrentCar = "Detect custom car";
                    m_UiSaveLoad.ButtonDetectCarEnabled = false;
                }
            }
        }

        /// <summary>
        /// Compares the given pair with telemetry Major/Minor; on a match it stores game in
        /// m_currentGame and returns true. minorId defaults to 0, so ("AC", 0) tests (0, 0). A
        /// non-match leaves m_currentGame unchanged.
        /// </summary>
        private bool DetectCurrentGame(string game, int majorId, int minorId = 0)
        {
            int prevMajorId = -1;
            int prevMinorId = -1;
            m_TelemetryDataJsonShared.DataGet("Major", ref prevMajorId);
            m_TelemetryDataJsonShared.DataGet("Minor", ref prevMinorId);
            
            // Telemetry is read fresh on each call, so all eight calls in one tick compare against
            // the same pair only if telemetry does not change between them.
            if (majorId == prevMajorId && minorId == prevMinorId)
            {
                m_currentGame = game;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same test against the tab's selected game-list item, compared as strings. For example,
        /// (4, 7) matches only ids "4" and "7". GameListSelectedItem must be non-null.
        /// </summary>
        private bool DetectCurrentGameListItem(string game, int majorId, int minorId = 0)
        {
            // On a match the label is written to m_currentGameList; a non-match leaves the old
            // label.
            if (m_UiSaveLoad.GameListSelectedItem.GameListItemMajorId == majorId.ToString() && m_UiSaveLoad.GameListSelectedItem.GameListItemMinorId == minorId.ToString())
            {
                m_currentGameList = game;
                return (true);
            }
            return (false);
        }
       

        /// <summary>
        /// Runs on each telemetry tick. It refreshes the running-game and selected-game flags and
        /// publishes the car id to the tab. The branch for the running game then: reloads the bound
        /// profile when the current car is bound and nothing is marked loaded; updates
        /// m_GameStopped from IsInGame or from FrameId; and auto loads when the car id and its
        /// bound profile changed while running. Unknown games only reset the car label.
        /// </summary>
        public void EventTelemetryDataReady()
        {
            string carId = "";
            bool isIngame = false;

            // Initially null differs from "UNDEFINED", so the first tick detects. Once a game's
            // label is latched in m_prevGame, the flags keep their values until EventGameRemoved
            // resets both fields.
            if (m_prevGame != m_currentGame)
            {
                // Detect Game

                IsACCurrentGame = DetectCurrentGame("AC", 0);
                // With minor 1 this pair is (0, 1), unlike the (0, 0) default used by the call
                // above.
                IsACCCurrentGame = DetectCurrentGame("ACC", 0, 1);
                IsAMS2CurrentGame = DetectCurrentGame("AMS2", 1, 1);
                IsF12021CurrentGame = DetectCurrentGame("F1", 4, 7);
                IsF122CurrentGame = DetectCurrentGame("F1", 4, 8);
                IsiRacingCurrentGame = DetectCurrentGame("iRacing", 5);
                IsR3ECurrentGame = DetectCurrentGame("R3E", 10);
                IsrF2CurrentGame = DetectCurrentGame("rF2", 11, 1);
                // While the game is stopped m_prevGame is not latched, so detection runs again on
                // the next tick.
                if (m_GameStopped == false)
                {
                    m_prevGame = m_currentGame;
                }

            }

            // Detect GameList
            
            //Set flags relative to games selected in GameList tree
            IsAcCurrentGameList = DetectCurrentGameListItem("AC", 0);
            // Refreshed on every tick because the user can change the tab selection at any time.
            IsACCCurrentGameList = DetectCurrentGameListItem("ACC", 0, 1);
            IsAMS2CurrentGameList = DetectCurrentGameListItem("AMS2", 1, 1);
            IsF12021CurrentGameList = DetectCurrentGameListItem("F1", 4, 7);
            IsF122CurrentGameList = DetectCurrentGameListItem("F1", 4, 8);
            IsiRacingCurrentGameList = DetectCurrentGameListItem("iRacing", 5);
            IsR3ECurrentGameList = DetectCurrentGameListItem("R3E", 10);
            IsrF2CurrentGameList = DetectCurrentGameListItem("rF2", 11, 1);

            // The raw car id is published to the tab; PrivateTrySaveCustomCarsList reads it back
            // from there.
            m_TelemetryDataJsonShared.DataGet("CarId", ref carId);
            m_UiSaveLoad.CarId = carId;

            // Branch for IsACCurrentGame: filtered ids for loading, IsInGame for running state.
            if (IsACCurrentGame)
            {
                m_UiSaveLoad.ButtonDetectCarEnabled = false;
                string carIdFiltered = "";
                int majorId = -1;
                int minorId = -1;
                m_TelemetryDataJsonShared.DataGet("Major", ref majorId);
                m_TelemetryDataJsonShared.DataGet("Minor", ref minorId);
                // filterContent strips punctuation and whitespace so the id matches the filtered
                // ids stored in the car lists. For example, "gt3 (2019)" becomes "gt32019".
                carIdFiltered = filterContent(carId);
                //Automatic update car detection and load game profile tied to that car 
                if (CurrentCarBoundToCurrentProfile() && m_IsLoaded == false)
                {
                    // Reload when the selected profile covers the current car, no car-bound
                    // profile is marked loaded, and the bound profile differs from the last one
                    // loaded.
                    if (carIdFiltered != "" && m_PrevProfile != GetProfileName(carIdFiltered))
                    {
                        EventCarChangeDetected(majorId, minorId, carIdFiltered);
                        m_PrevCarId = carIdFiltered;
                        
                    }
                }
                isIngame = false;
                // IsInGame alone sets m_GameStopped for this game.
                m_TelemetryDataJsonShared.DataGet("IsInGame", ref isIngame);
                if (isIngame == false)
                {
                    m_GameStopped = true;
                }
                else
                {
                    m_GameStopped = false;
                }
                // Second trigger: a new car whose bound profile differs from the last one, while
                // running. m_PrevCarId stores the filtered id, and the return ends the tick.
                if (m_PrevCarId != carId && m_PrevProfile != GetProfileName(carId) && m_GameStopped == false)
                {
                    EventCarChangeDetected(majorId, minorId, carIdFiltered);
                    m_PrevCarId = carIdFiltered;
                    return;
                }
            }
            else if (IsACCCurrentGame)
            {
                // The IsACCCurrentGame branch uses the raw, unfiltered car id throughout.
                m_UiSaveLoad.ButtonDetectCarEnabled = false;
                int majorId = -1;
                int minorId = -1;
                m_TelemetryDataJsonShared.DataGet("Major", ref majorId);
                m_TelemetryDataJsonShared.DataGet("Minor", ref minorId);
                //Automatic update car detection and load game profile tied to that car 
                if (CurrentCarBoundToCurrentProfile() == true && m_IsLoaded == false)
                {
                    // An empty id never triggers the bound-profile reload.
                    if (carId != "" && m_PrevProfile != GetProfileName(carId))
                    {
                        EventCarChangeDetected(majorId, minorId, carId);
                        m_PrevCarId = carId;
                    }
                }
                isIngame = false;
                m_TelemetryDataJsonShared.DataGet("IsInGame", ref isIngame);
                if (isIngame == false)
                {
                    m_GameStopped = true;
                }
                else
                {
                    m_GameStopped = false;
                }


                // Same change trigger as the first branch, but with raw ids and no early return.
                if (m_PrevCarId != carId && m_PrevProfile != GetProfileName(carId) && m_GameStopped == false)
                {
                    EventCarChangeDetected(majorId, minorId, carId);
                    m_PrevCarId = carId;
                }
                // Outside the game, the car label is reset and the tick ends.
                if (isIngame == false)
                {
                    m_UiSaveLoad.CurrentCar = "Detect custom car";
                    m_UiSaveLoad.ButtonDetectCarEnabled = false;
                    return;
                }



            }
            else if (IsAMS2CurrentGame)
            {
                
                // The IsAMS2CurrentGame branch reads no IsInGame value; running state comes from
                // FrameId below. The detect button is left as it is.
                string carIdFiltered = "";
                int majorId = -1;
                int minorId = -1;
                m_TelemetryDataJsonShared.DataGet("Major", ref majorId);
                m_TelemetryDataJsonShared.DataGet("Minor", ref minorId);
                carIdFiltered = filterContent(carId);
                //Automatic update car detection and load game profile tied to that car 
                if (CurrentCarBoundToCurrentProfile() == true && m_IsLoaded == false)
                {
                    // Filtered id, same bound-profile reload rule as the other branches.
                    if (carIdFiltered != "" && m_PrevProfile != GetProfileName(carIdFiltered))
                    {
                        EventCarChangeDetected(majorId, minorId, carIdFiltered);
                        m_PrevCarId = carIdFiltered;
                        
                    }
                }


                // isIngame is set locally but only m_GameStopped feeds the check below.
                isIngame = false;
                int FrameId = 0;
                m_TelemetryDataJsonShared.DataGet("FrameId", ref FrameId);
                // A changed FrameId marks the game running. An unchanged one leaves m_GameStopped
                // as it was, so a stop has to come from EventGameRemoved.
                if (PrevFrameId != FrameId)
                {
                    isIngame = true;
                    m_GameStopped = false;
                    PrevFrameId = FrameId;
                    // Blocks the calling thread for 40 ms on every tick where the frame changed.
                    Thread.Sleep(40);
                }
                
                    
                

                // Compares the raw id with m_PrevCarId but stores the filtered id after loading.
                if (m_PrevCarId != carId && m_PrevProfile != GetProfileName(carId) && m_GameStopped == false )
                {
                    EventCarChangeDetected(majorId, minorId, carIdFiltered);
                    m_PrevCarId = carIdFiltered;
                    return;
                }
                
            }
            else if (IsF12021CurrentGame)
            {
                // The IsF12021CurrentGame branch works like the FrameId branch above, but compares
                // filtered ids in its change trigger.
                m_UiSaveLoad.ButtonDetectCarEnabled = false;
                string carIdFiltered = "";
                int majorId = -1;
                int minorId = -1;
                m_TelemetryDataJsonShared.DataGet("Major", ref majorId);
                m_TelemetryDataJsonShared.DataGet("Minor", ref minorId);
                carIdFiltered = filterContent(carId);
                //Automatic update car detection and load game profile tied to that car 
                if (CurrentCarBoundToCurrentProfile() == true && m_IsLoaded == false)
                {
                    if (carIdFiltered != "" && m_PrevProfile != GetProfileName(carIdFiltered))
                    {
                        EventCarChangeDetected(majorId, minorId, carIdFiltered);
                        m_PrevCarId = carIdFiltered;
                        
                    }
                }

                isIngame = false;
                int FrameId = 0;
                m_TelemetryDataJsonShared.DataGet("FrameId", ref FrameId);
                if (PrevFrameId != FrameId)
                {
                    isIngame = true;
                    m_GameStopped = false;
                    PrevFrameId = FrameId;
                    Thread.Sleep(40);
                }
                
                // Both sides of the change test use the filtered id, so m_PrevCarId and the lookup
                // agree.
                if (m_PrevCarId != carIdFiltered && m_PrevProfile != GetProfileName(carIdFiltered) && m_GameStopped == false)
                {
                    EventCarChangeDetected(majorId, minorId, carIdFiltered);
                    m_PrevCarId = carIdFiltered;
                    return;
                }
                
            }
            else if (IsF122CurrentGame)
            {
                // The IsF122CurrentGame branch is identical to the previous one, for the (4, 8)
                // pair.
                m_UiSaveLoad.ButtonDetectCarEnabled = false;
                string carIdFiltered = "";
                int majorId = -1;
                int minorId = -1;
                m_TelemetryDataJsonShared.DataGet("Major", ref majorId);
                m_TelemetryDataJsonShared.DataGet("Minor", ref minorId);
                carIdFiltered = filterContent(carId);
                //Automatic update car detection and load game profile tied to that car 
                if (CurrentCarBoundToCurrentProfile() == true && m_IsLoaded == false)
                {
                    if (carIdFiltered != "" && m_PrevProfile != GetProfileName(carIdFiltered))
                    {
                        EventCarChangeDetected(majorId, minorId, carIdFiltered);
                        m_PrevCarId = carIdFiltered;
                        
                    }
                }

                // Running state again comes from a FrameId change, followed by the same 40 ms
                // sleep.
                isIngame = false;
                int FrameId = 0;
                m_TelemetryDataJsonShared.DataGet("FrameId", ref FrameId);
                if (PrevFrameId != FrameId)
                {
                    isIngame = true;
                    m_GameStopped = false;
                    PrevFrameId = FrameId;
                    Thread.Sleep(40);
                }
                

                if (m_PrevCarId != carIdFiltered && m_PrevProfile != GetProfileName(carIdFiltered) && m_GameStopped == false)
                {
                    EventCarChangeDetected(majorId, minorId, carIdFiltered);
                    m_PrevCarId = carIdFiltered;
                    return;
                }
                


            }
            else if (IsiRacingCurrentGame)
            {
                // The IsiRacingCurrentGame branch uses raw ids and IsInGame, with the same two
                // triggers.
                m_UiSaveLoad.ButtonDetectCarEnabled = false;

                int majorId = -1;
                int minorId = -1;
                m_TelemetryDataJsonShared.DataGet("Major", ref majorId);
                m_TelemetryDataJsonShared.DataGet("Minor", ref minorId);

                //Automatic update car detection and load game profile tied to that car 
                if (CurrentCarBoundToCurrentProfile() == true && m_IsLoaded == false)
                {
                    // An empty raw id blocks the bound-profile reload.
                    if (carId != "" && m_PrevProfile != GetProfileName(carId))
                    {
                        EventCarChangeDetected(majorId, minorId, carId);
                        m_PrevCarId = carId;
                        
                    }
                }
                isIngame = false;
                m_TelemetryDataJsonShared.DataGet("IsInGame", ref isIngame);
                if (isIngame == false)
                {
                    m_GameStopped = true;
                }
                else
                {
                    m_GameStopped = false;
                }


                // The raw id is stored in m_PrevCarId after a change load, and the tick ends.
                if (m_PrevCarId != carId && m_PrevProfile != GetProfileName(carId) && m_GameStopped == false)
                {
                    EventCarChangeDetected(majorId, minorId, carId);
                    m_PrevCarId = carId;
                    return;
                }


            }
            else if (IsR3ECurrentGame)
            {
                // The IsR3ECurrentGame branch is identical to the previous one, for the (10, 0)
                // pair.
                m_UiSaveLoad.ButtonDetectCarEnabled = false;

                int majorId = -1;
                int minorId = -1;
                m_TelemetryDataJsonShared.DataGet("Major", ref majorId);
                m_TelemetryDataJsonShared.DataGet("Minor", ref minorId);

                //Automatic update car detection and load game profile tied to that car 
                if (CurrentCarBoundToCurrentProfile() == true && m_IsLoaded == false)
                {
                    if (carId != "" && m_PrevProfile != GetProfileName(carId))
                    {
                        EventCarChangeDetected(majorId, minorId, carId);
                        m_PrevCarId = carId;
                        
                    }
                }
                // IsInGame alone sets m_GameStopped here.
                isIngame = false;
                m_TelemetryDataJsonShared.DataGet("IsInGame", ref isIngame);
                if (isIngame == false)
                {
                    m_GameStopped = true;
                }
                else
                {
                    m_GameStopped = false;
                }


                // Same raw-id change trigger with early return.
                if (m_PrevCarId != carId && m_PrevProfile != GetProfileName(carId) && m_GameStopped == false)
                {
                    EventCarChangeDetected(majorId, minorId, carId);
                    m_PrevCarId = carId;
                    return;
                }


            }
            else if (IsrF2CurrentGame)
            {
                
                // The IsrF2CurrentGame branch handles both a short and a long car id; either one
                // can be bound to a profile.
                string carIdLong = "";
                string carIdFiltered = "";
                string carIdLongFiltered = ""; ;
                int majorId = -1;
                int minorId = -1;
                // The long id is published to the tab for the custom-car dialog.
                m_TelemetryDataJsonShared.DataGet("CarIdLong", ref carIdLong);
                m_UiSaveLoad.CarIdLong = carIdLong;
                m_TelemetryDataJsonShared.DataGet("Major", ref majorId);
                m_TelemetryDataJsonShared.DataGet("Minor", ref minorId);

                // Both ids are filtered, so either form can match a stored binding.
                carIdFiltered = filterContent(carId);
                carIdLongFiltered = filterContent(carIdLong);

                //Automatic update car detection and load game profile tied to that car 
                if (CurrentCarBoundToCurrentProfilerF2() == true && m_IsLoaded == false)
                {
                    // Each id is checked against its own previous-profile field, so both reloads
                    // can run in one tick.
                    if (carIdFiltered != "" || carIdLongFiltered != "")
                    {
                        // The short id is compared with m_PrevProfile.
                        if (m_PrevProfile != GetProfileName(carIdFiltered))
                        {
                            EventCarChangeDetected(majorId, minorId, carIdFiltered);
                            m_PrevCarId = carIdFiltered;
                            
                        }
                        // The long id is compared with m_PrevProfileLong, which only
                        // EventCarChangeDetected's bound-load branch sets.
                        if (m_PrevProfileLong != GetProfileName(carIdLongFiltered))
                        {
                            EventCarChangeDetected(majorId, minorId, carIdLongFiltered);
                            m_PrevCarId = carIdLongFiltered;
                            
                        }
                    }
                    
                }

                // IsInGame drives m_GameStopped for this branch.
                isIngame = false;
                m_TelemetryDataJsonShared.DataGet("IsInGame", ref isIngame);
                if (isIngame == false)
                {
                    m_GameStopped = true;
                }
                else
                {
                    m_GameStopped = false;
                }


                // Short-id change trigger, with no early return, so the long-id trigger below
                // still runs.
                if (m_PrevCarId != carIdFiltered && m_PrevProfile != GetProfileName(carIdFiltered) && m_GameStopped == false)
                {
                    EventCarChangeDetected(majorId, minorId, carIdFiltered);
                    m_PrevCarId = carIdFiltered;
                }
                // The long id is tracked in m_PrevCarIdLong, so a change in either id triggers a
                // load.
                if (m_PrevCarIdLong != carIdLongFiltered && m_PrevProfileLong != GetProfileName(carIdLongFiltered) && m_GameStopped == false)
                {
                    EventCarChangeDetected(majorId, minorId, carIdLongFiltered);
                    m_PrevCarIdLong = carIdLongFiltered;
                }
                // Outside the game, the label resets and the tick ends.
                if (isIngame == false)
                {
                    m_UiSaveLoad.CurrentCar = "Detect custom car";
                    m_UiSaveLoad.ButtonDetectCarEnabled = false;
                    return;
                }


            }

            //Update GUI according to detection logic
            else
            {
                if (isIngame == true)
                {
                    if (m_currentGame != m_currentGameList)
                    {
                        m_UiSaveLoad.CurrentCar = "Detect custom car";
                        m_UiSaveLoad.ButtonDetectCarEnabled = false;
                        return;
                    }
                }
                // For a game with no known pair, the car label is reset and the button disabled.
                if (isIngame == false)
                {
                    m_UiSaveLoad.CurrentCar = "Detect custom car";
                    m_UiSaveLoad.ButtonDetectCarEnabled = false;
                }
                return;
            }

        }

        /// <summary>
        /// Enables the detect-car button only when the tab's selected game is the one telemetry
        /// reports and that pair is one of those listed below. Any other case disables it and
        /// leaves car detection to the telemetry ticks.
        /// </summary>
        private async void PrivateGameSelectionChanged()
        {
            int majorId = -1;
            int minorId = -1;
            m_TelemetryDataJsonShared.DataGet("Major", ref majorId);
            m_TelemetryDataJsonShared.DataGet("Minor", ref minorId);

            // Disabled first, so every early return leaves it off.
            m_UiSaveLoad.ButtonDetectCarEnabled = false;

            // prevent detection of current car in gui, leave for output update to take care of it
            if (m_UiSaveLoad.GameListSelectedItem.GameListItemMajorId != majorId.ToString() || m_UiSaveLoad.GameListSelectedItem.GameListItemMinorId != minorId.ToString())
            {
                // For example, telemetry (4, 7) with tab selection (4, 8) returns here with the
                // button disabled.
                return;
            }
            // Each listed pair enables the button; the chain ends in an else that disables it.
            if (majorId == 0 && minorId == 0)
            {
                m_UiSaveLoad.ButtonDetectCarEnabled = true;
            }
            else if (majorId == 0 && minorId == 1)
            {
                m_UiSaveLoad.ButtonDetectCarEnabled = true;
            }
            else if (majorId == 1 && minorId == 1)
            {
                m_UiSaveLoad.ButtonDetectCarEnabled = true;
            }
            else if (majorId == 4 && minorId == 7)
            {
                m_UiSaveLoad.ButtonDetectCarEnabled = true;
            }
            else if (majorId == 4 && minorId == 8)
            {
                m_UiSaveLoad.ButtonDetectCarEnabled = true;
            }
            else if (majorId == 5 && minorId == 0)
            {
                m_UiSaveLoad.ButtonDetectCarEnabled = true;
            }
            else if (majorId == 8 && minorId == 1)
            {
                m_UiSaveLoad.ButtonDetectCarEnabled = true;
            }
            else if (majorId == 10 && minorId == 0)
            {
                m_UiSaveLoad.ButtonDetectCarEnabled = true;
            }
            else if (majorId == 11 && minorId == 1)
            {
                m_UiSaveLoad.ButtonDetectCarEnabled = true;
            }
            else
            {
                // Any pair not listed above keeps the button disabled.
                m_UiSaveLoad.ButtonDetectCarEnabled = false;
            }
        }

        /// <summary>
        /// Saves the checked setting groups to the file named in the tab, asking before an
        /// overwrite. It then loads the saved file so it becomes the active profile, and rebuilds
        /// the profile list.
        /// </summary>
        private async void PrivateTrySave()
        {
            // Also guards calls that arrive while the save button is disabled.
            if (m_UiSaveLoad.ButtonSaveEnabled == false)
            {
                return;
            }

            // At least one save checkbox must be ticked; otherwise a prompt is shown and nothing
            // is saved.
            if (!PrivateIsSettingsChecked())
            {            
                return;
            }

            // Name validation uses the name without extension; the path uses the name with
            // extension.
            bool IsFileNameValid = PCUtilDirectoriesAndFiles.FileNameValid(m_UiSaveLoad.TextboxFileName);
            string FileNamePath = m_UiSaveLoad.GameSettingsDir + @"\" + m_UiSaveLoad.TextboxFileNameWithExtension;
            string ProfileName = m_UiSaveLoad.TextboxFileNameWithExtension;
            
            bool OverwriteIsOk = true;
            // ProfileName is reduced to the bare name only for the overwrite prompt. Otherwise it
            // keeps its extension, which the final ProfileListBuild strips.
            if (File.Exists(FileNamePath))
            {
                ProfileName = Path.GetFileNameWithoutExtension(FileNamePath);
                OverwriteIsOk = await PCUiPrompt.Instance.Show("Saving", "Profile " + ProfileName + " Already Exist, Overwrite?", "Yes", "No");
            }

            // The non-short-circuit & requires both flags. An invalid name or a declined overwrite
            // skips saving, but the list is still rebuilt below.
            if (IsFileNameValid & OverwriteIsOk)
            {
                if (PrivateSave())
                {
                    // The reload uses the load checkboxes, which can differ from the save
                    // checkboxes.
                    PrivateLoad(m_UiSaveLoad.GameSettingsDir,
                                m_UiSaveLoad.TextboxFileNameWithExtension,
                                Convert.ToInt32(m_UiSaveLoad.GameMajorId),
                                Convert.ToInt32(m_UiSaveLoad.GameMinorId),
                                m_UiSaveLoad.CheckboxIsTuningMenuLoadChecked,
                                m_UiSaveLoad.CheckboxIsDynamicFfbLoadChecked,
                                m_UiSaveLoad.CheckboxIsVibrationLoadChecked,
                                m_UiSaveLoad.CheckboxIsLedLoadChecked,
                                m_UiSaveLoad.CheckboxIsItmLoadChecked);
                }
            }
            // Runs on every path past the two guards, selecting the typed name.
            m_UiSaveLoad.ProfileListBuild(Path.GetFileNameWithoutExtension(ProfileName));
        }

        /// <summary>
        /// Adds the detected car to the game's custom car list through a dialog. A copy of the
        /// existing list is made first, leaving out the entry with the same filtered id, so adding
        /// a car again replaces its entry. Entries with a null id or name are also left out.
        /// </summary>
        private async void PrivateTrySaveCustomCarsList()
        {
            // Needs a detected car id and a selected game.
            if (m_UiSaveLoad.CarId == null || m_UiSaveLoad.GameMajorId == null || m_UiSaveLoad.GameMinorId == null)
            {
                return;
            }

            var dialog = new UserControlDialogAddCustomCar();

            // Changes to add a custom car
            m_UiSaveLoad.CarName = m_UiSaveLoad.CarId;
            // The raw id has just been copied into CarName, so it doubles as the default display
            // name.
            string newCarId = m_UiSaveLoad.CarId;
            string newCarIdLong = m_UiSaveLoad.CarIdLong;
             
            string newCarIdFiltered = filterContent(newCarId);
            string newCarIdLongFiltered = filterContent(newCarIdLong);
            string newCarName = m_UiSaveLoad.CarName;
            string MajorId = m_UiSaveLoad.GameMajorId;
            string MinorId = m_UiSaveLoad.GameMinorId;


            // For the IsrF2CurrentGame case the long id replaces the short one, and its filtered
            // form becomes the name.
            if (IsrF2CurrentGame)
            {
                newCarId = newCarIdLong;
                newCarIdFiltered = newCarIdLongFiltered;
                newCarName = newCarIdLongFiltered;

            }
            // Prefills the dialog singleton. The values are read back after it closes, so edits
            // made in the dialog are kept.
            PCUserControlDialogAddCustomCar.Instance.CarId = newCarId;
            PCUserControlDialogAddCustomCar.Instance.CarIdFiltered = newCarIdFiltered;
            PCUserControlDialogAddCustomCar.Instance.CarName = newCarName;

            // The empty collection is immediately replaced by the tab's list.
            ObservableCollection<PCUiUserControlTabSaveLoad.CarListItem> carListCustom = new ObservableCollection<PCUiUserControlTabSaveLoad.CarListItem>();
            carListCustom = m_UiSaveLoad.CarListCustom;
            ObservableCollection<PCUiUserControlTabSaveLoad.CarListItem> newcarListCustom = new ObservableCollection<PCUiUserControlTabSaveLoad.CarListItem>();
            foreach (var carCustom in carListCustom)
            {
                PCUiUserControlTabSaveLoad.CarListItem newCar = new PCUiUserControlTabSaveLoad.CarListItem();
                // Example: an existing entry "abc" is left out when the new filtered id is also
                // "abc", so only the new entry remains after Add.
                if (carCustom.CarListItemId != newCarIdFiltered)
                {
                    var carListItemId = carCustom.CarListItemId;
                    var carListItemCarName = carCustom.CarListItemCarName;
                    if (carListItemId != null && carListItemCarName != null)
                    {
                        
                        newCar = new PCUiUserControlTabSaveLoad.CarListItem(carListItemId, carListItemCarName, false, false);
                        newcarListCustom.Add(newCar);
                    }

                }
            }

            // The custom dialog has to be registered with the prompt before ShowCustomDialog shows
            // it.
            PCUiPrompt.Instance.CustomDialogYesNoSet((CustomDialog)dialog["DialogAddCustomCar"]);
            // Cancel leaves the stored list untouched.
            Boolean IsNewCarAssigneOk = await PCUiPrompt.Instance.ShowCustomDialog("Add a custom car", "", "Add", "Cancel");
            if (IsNewCarAssigneOk)
            {
                var carId = PCUserControlDialogAddCustomCar.Instance.CarId;
                var carIdFiltered = PCUserControlDialogAddCustomCar.Instance.CarIdFiltered;
                var carName = PCUserControlDialogAddCustomCar.Instance.CarName;

                PCUiUserControlTabSaveLoad.CarListItem carListCustomAdd = new PCUiUserControlTabSaveLoad.CarListItem();

                // The filtered id is stored as the key, matching what filterContent produces for
                // telemetry ids.
                carListCustomAdd = new PCUiUserControlTabSaveLoad.CarListItem(carIdFiltered, carName, false, false);

                newcarListCustom.Add(carListCustomAdd);

                string fileName = "";
                // The whole rebuilt list is written, then CarListBuild reloads it into the tab.
                PCXmlFileWheelSettings.SaveCarsListCustomAdd(newcarListCustom, MajorId, MinorId, ref fileName);

                m_UiSaveLoad.CarListBuild();
            }
                

        }
        // runtime remove of illegal charcters
        private static string filterContent(string content)
        {
            // Replaces each of ~ # % & * { } ( ) / : < > ? | " - with a space, then removes all
            // whitespace. For example, "a-b / c" becomes "a b   c" and then "abc".
            string strRegex = "[\\~#%&*{}()/:<>?|\"-]";
            string strReplace = " ";
            Regex myRegex1 = new Regex(strRegex);

            // The inner Replace substitutes spaces; the outer one deletes every whitespace run,
            // including spaces already in the input.
            string tagLineOne = Regex.Replace(myRegex1.Replace(content, strReplace), @"\s+", "");

            return tagLineOne;
        }

        /// <summary>
        /// Binds the selected car to the selected profile. If the car is already bound, the user
        /// chooses whether to move it. The binding list is then written back in full, or a single
        /// binding is appended when the car had none. Entries whose car is not in CarList are left
        /// out of the rewrite.
        /// </summary>
        private async void PrivateTrySaveProfileCarsListAdd()
        {
            // Needs a selected car with a name, a selected profile with a file name, and game ids.
            if (m_UiSaveLoad.CarListSelectedItem == null
             || m_UiSaveLoad.CarListSelectedItem.CarListItemCarName == null
             || m_UiSaveLoad.SettingsListSelectedItem == null
             || m_UiSaveLoad.SettingsListSelectedItem.SettingListItemFileName == null
             || m_UiSaveLoad.GameMajorId == null
             || m_UiSaveLoad.GameMinorId == null)
            {
                return;
            }

            string CarName = m_UiSaveLoad.CarListSelectedItem.CarListItemCarName;
            string CarId = m_UiSaveLoad.CarListSelectedItem.CarListItemId;
            string ProfileName = m_UiSaveLoad.SettingsListSelectedItem.SettingListItemFileName;
            // The profile file name gets the .pws extension that the bindings store.
            string ProfileNamePws = ProfileName + ".pws";
            string MajorId = m_UiSaveLoad.GameMajorId;
            string MinorId = m_UiSaveLoad.GameMinorId;
            bool OverwriteIsOk = false;
            bool Result = false;
            bool done = false;

            ObservableCollection<PCUiUserControlTabSaveLoad.ProfileListItem> profileCarList = new ObservableCollection<PCUiUserControlTabSaveLoad.ProfileListItem>();
            ObservableCollection<PCUiUserControlTabSaveLoad.ProfileCarListItem> newListNewCar = new ObservableCollection<PCUiUserControlTabSaveLoad.ProfileCarListItem>();
            ObservableCollection<PCUiUserControlTabSaveLoad.ProfileCarListItem> newListOldCar = new ObservableCollection<PCUiUserControlTabSaveLoad.ProfileCarListItem>();

            // The empty collection created above is replaced by the tab's current bindings.
            profileCarList = m_UiSaveLoad.ProfileCarList;

            // newListOldCar collects the rewritten bindings in list order.
            foreach (var profileCar in profileCarList)
            {
                string carId;
                string profileName;
                string carName;
                PCUiUserControlTabSaveLoad.ProfileCarListItem newListItem = new PCUiUserControlTabSaveLoad.ProfileCarListItem();
                // Branch for the binding that already holds the selected car.
                if (profileCar.ProfileListItemId == CarId)
                {
                    PCUiPrompt.Instance.CustomDialogYesNoSet(m_UiSaveLoad.CustomDialogCarProfileRelation);

                    // The prompt appears only while the dialog's assign-new option is off.
                    // Otherwise OverwriteIsOk keeps its earlier value, which is false the first
                    // time.
                    if (m_UiSaveLoad.DialogCarProfileRelationAssignNew == false)
                    {
                        OverwriteIsOk = await PCUiPrompt.Instance.ShowCustomDialog("Car Profile Assignment", "Car " + CarName + " is already assigned to a profile, Assign the car to the new profile?", "Yes", "No");
                    }
                    
                    // Yes moves the binding to the selected profile; No keeps the profile it had.
                    if (OverwriteIsOk == true)
                    {
                        profileName = ProfileName + ".pws";
                    }
                    else
                    {
                        profileName = profileCar.ProfileListItemProfileName;
                    }

                    carId = profileCar.ProfileListItemId;
                    carName = GetFriendlyCarName(profileCar.ProfileListItemId);
                    // An entry is skipped when any part is null, for example when its car is
                    // missing from CarList.
                    if (carId == null || profileName == null || carName == null)
                    {
                        continue;
                    }
                    newListItem = new PCUiUserControlTabSaveLoad.ProfileCarListItem(carId, profileName, carName, false);
                    newListOldCar.Add(newListItem);
                    done = true;

                }
                // All other bindings are copied as they are.
                if (profileCar.ProfileListItemId != CarId)
                {
                    carName = GetFriendlyCarName(profileCar.ProfileListItemId);
                    carId = profileCar.ProfileListItemId;
                    profileName = profileCar.ProfileListItemProfileName;

                    if (carId == null || profileName == null || carName == null)
                    {
                        continue;
                    }
                    newListItem = new PCUiUserControlTabSaveLoad.ProfileCarListItem(carId, profileName, carName, false);
                    newListOldCar.Add(newListItem);
                }
                string fileName = "";
                // The file is rewritten after each entry with the list built so far. The last
                // write holds every kept entry, and Result reflects that last write.
                Result = PCXmlFileWheelSettings.SaveProfileCarsListChange(newListOldCar, MajorId, MinorId, ref fileName);
                // Clearing m_IsLoaded lets the next telemetry tick reload a bound profile under
                // the new bindings.
                m_IsLoaded = false;

            }
            // The car was not bound before, so one binding is appended instead.
            if (done == false)
            {
                string fileName = "";
                Result = PCXmlFileWheelSettings.SaveProfileCarsListAdd(CarId, ProfileName, CarName, MajorId, MinorId, ref fileName);
                m_IsLoaded = false;
            }



           


            // The tab lists are rebuilt only when the last write succeeded.
            if (Result)
            {
                m_UiSaveLoad.CarListBuild();
                m_UiSaveLoad.ProfileListBuild(m_UiSaveLoad.TextboxFileName);
                
                m_UiSaveLoad.ProfileToCarListBuild();
            }
            // Blocks the calling thread for 40 ms after the update.
            Thread.Sleep(40);

        }

        /// <summary>
        /// Unbinds the selected car by rewriting the binding list with every other entry. A
        /// selected profile must exist for the guard, but it is not compared.
        /// </summary>
        private async void PrivateTrySaveProfileCarsListRemove()
        {
            if (m_UiSaveLoad.CarListSelectedItem == null
             || m_UiSaveLoad.CarListSelectedItem.CarListItemId == null
             || m_UiSaveLoad.GameMajorId == null
             || m_UiSaveLoad.GameMinorId == null
             || m_UiSaveLoad.SettingsListSelectedItem == null
             || m_UiSaveLoad.SettingsListSelectedItem.SettingListItemFileName == null)
            {
                return;
            }

            string CarId = m_UiSaveLoad.CarListSelectedItem.CarListItemId;
            string MajorId = m_UiSaveLoad.GameMajorId;
            string MinorId = m_UiSaveLoad.GameMinorId;
            string ProfileName = m_UiSaveLoad.SettingsListSelectedItem.SettingListItemFileName;
            string ProfileNamePws = ProfileName + ".pws";
            bool isIngame = false;

            ObservableCollection<PCUiUserControlTabSaveLoad.ProfileListItem> profileCarList = new ObservableCollection<PCUiUserControlTabSaveLoad.ProfileListItem>();
            ObservableCollection<PCUiUserControlTabSaveLoad.ProfileCarListItem> newListNewCar = new ObservableCollection<PCUiUserControlTabSaveLoad.ProfileCarListItem>();
            ObservableCollection<PCUiUserControlTabSaveLoad.ProfileCarListItem> newListOldCar = new ObservableCollection<PCUiUserControlTabSaveLoad.ProfileCarListItem>();
            

            // The empty collection created above is replaced by the tab's current bindings.
            profileCarList = m_UiSaveLoad.ProfileCarList;
            m_TelemetryDataJsonShared.DataGet("IsInGame", ref isIngame);

            foreach (var profileCar in profileCarList)
            {
                // Every binding whose car id differs is kept; its display name is looked up again
                // from CarList.
                if (profileCar.ProfileListItemId != CarId)
                {
                    string carName = GetFriendlyCarName(profileCar.ProfileListItemId);
                    string carId = profileCar.ProfileListItemId;
                    string profileName = profileCar.ProfileListItemProfileName;
                    PCUiUserControlTabSaveLoad.ProfileCarListItem newListItem = new PCUiUserControlTabSaveLoad.ProfileCarListItem(carId, profileName, carName, false);
                    newListOldCar.Add(newListItem);
                }

            }


            string fileName = "";
            // The tab lists are rebuilt only when the write succeeds.
            if (PCXmlFileWheelSettings.SaveProfileCarsListRemove(newListOldCar, MajorId, MinorId, ref fileName))
            {
                m_UiSaveLoad.CarListBuild();
                m_UiSaveLoad.ProfileListBuild(m_UiSaveLoad.TextboxFileName);
                
                m_UiSaveLoad.ProfileToCarListBuild();
            }

        }

        /// <summary>
        /// Writes the checked groups together with the types of the attached devices, so later
        /// loads can compare them. Without a wheel all types stay UNINITIALIZED.
        /// </summary>
        private bool PrivateSave()
        {
            string GameMajorId = m_UiSaveLoad.GameMajorId;
            string GameMinorId = m_UiSaveLoad.GameMinorId;
            string FileNamePath = "";

            string BaseType = EndorFanatecSdkLibAdaptor.BASE_TYPE.UNINITIALIZED.ToString();
            string WheelType = EndorFanatecSdkLibAdaptor.WHEEL_TYPE.UNINITIALIZED.ToString();
            string SWType = EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED.ToString();
            string PedalType = EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNINITIALIZED.ToString();
            string ButtonModuleType = EndorFanatecSdkLibAdaptor.BUTTON_MODULE_TYPE.UNINITIALIZED.ToString();
            string ButtonLedType = EndorFanatecSdkLibAdaptor.BUTTONLED_TYPE.UNINITIALIZED.ToString();
            string IsRimAdvancedPaddleConnected = "False";
            // Device types are read only while a wheel is attached.
            if (null != m_DeviceWheel)
            {
                BaseType = m_DeviceWheel.Properties.BaseType.ToString();
                WheelType = m_DeviceWheel.Properties.WheelType.ToString();
                SWType = m_DeviceWheel.Properties.SteeringWheelType.ToString();
                // A standalone pedal takes precedence over the wheel's built-in pedal type.
                PedalType = (null != m_DevicePedal) ? m_DevicePedal.Properties.PedalType.ToString() : m_DeviceWheel.Properties.WheelPedalType.ToString();
                ButtonModuleType = m_DeviceWheel.Properties.WheelModuleType.ToString();
                ButtonLedType = m_DeviceWheel.Properties.ButtonLedType.ToString();
                IsRimAdvancedPaddleConnected = m_DeviceWheel.Properties.IsWheelRimAdvancedPaddleConnected.ToString();

                
            }
            
            // A group is saved only when its checkbox is both checked and enabled.
            bool Result = PCXmlFileWheelSettings.Save(m_UiSaveLoad.GameSettingsDir,
                                                       m_UiSaveLoad.TextboxFileNameWithExtension,
                                                       BaseType, WheelType, SWType, PedalType, ButtonModuleType, ButtonLedType, IsRimAdvancedPaddleConnected,
                                                       m_UiSaveLoad.CheckboxIsTuningMenuSaveChecked && m_UiSaveLoad.CheckboxIsTuningMenuSaveEnabled,
                                                       m_UiSaveLoad.CheckboxIsDynamicFfbSaveChecked && m_UiSaveLoad.CheckboxIsDynamicFfbSaveEnabled,
                                                       m_UiSaveLoad.CheckboxIsVibrationSaveChecked && m_UiSaveLoad.CheckboxIsVibrationSaveEnabled,
                                                       m_UiSaveLoad.CheckboxIsLedSaveChecked && m_UiSaveLoad.CheckboxIsLedSaveEnabled,
                                                       m_UiSaveLoad.CheckboxIsItmSaveChecked && m_UiSaveLoad.CheckboxIsItmSaveEnabled,
                                                       GameMajorId, GameMinorId, m_IsAutoSetupAvailable, false, ref FileNamePath);

            return Result;
        }

        /// <summary>
        /// Loads the profile selected in the list, using the load checkboxes. Recommended profiles
        /// skip the device comparison. Other profiles are compared with the devices they were saved
        /// with, and the user may be asked.
        /// </summary>
        private async void PrivateTryLoad()
        {

            // PrivateIsSettingsChecked tests the save checkboxes, so at least one of those must be
            // ticked before loading.
            if (!PrivateIsSettingsChecked())
            {
                return;
            }
            
            string PriorBaseType = EndorFanatecSdkLibAdaptor.BASE_TYPE.UNINITIALIZED.ToString();
            string PriorWheelType = EndorFanatecSdkLibAdaptor.WHEEL_TYPE.UNINITIALIZED.ToString();
            string PriorSWType = EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED.ToString();
            string PriorPedalType = EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNINITIALIZED.ToString();
            string PriorIsRimButtonModuleEnduranceConnected = "False";
            string PriorIsRimAdvancedPaddleConnected = "False";

            // A selected list item is required here.
            string ProfileName = m_UiSaveLoad.SettingsListSelectedItem.SettingListItemFileNameWithExtension;
            PCXmlFileWheelSettings.PreLoadDeviceInfo(m_UiSaveLoad.GameSettingsDir + @"\" + m_UiSaveLoad.SettingsListSelectedItem.SettingListItemFileNameWithExtension,
                                                      ref PriorBaseType, ref PriorWheelType, ref PriorSWType, ref PriorPedalType, ref PriorIsRimButtonModuleEnduranceConnected, ref PriorIsRimAdvancedPaddleConnected, false);

            bool devicesMatch = false;
            bool recommendedProfile = false;
            // Reads the file's recommended flag; recommendedProfile stays false unless the file
            // sets it.
            PCXmlFileWheelSettings.PreLoadIsRecommended(m_UiSaveLoad.GameSettingsDir + @"\" + m_UiSaveLoad.SettingsListSelectedItem.SettingListItemFileNameWithExtension, ref recommendedProfile);
            if (!recommendedProfile)
            {
                devicesMatch = await PrivateIsDevicesMatch(PriorBaseType, PriorWheelType, PriorSWType, PriorPedalType);
            }
            else
            {
                devicesMatch = true;
            }

            // Loading is skipped when the user declines the mismatch prompt.
            if (devicesMatch)
            {
                PrivateLoad(m_UiSaveLoad.GameSettingsDir,
                            m_UiSaveLoad.SettingsListSelectedItem.SettingListItemFileNameWithExtension,
                            Convert.ToInt32(m_UiSaveLoad.GameMajorId),
                            Convert.ToInt32(m_UiSaveLoad.GameMinorId),
                            m_UiSaveLoad.CheckboxIsTuningMenuLoadChecked,
                            m_UiSaveLoad.CheckboxIsDynamicFfbLoadChecked,
                            m_UiSaveLoad.CheckboxIsVibrationLoadChecked,
                            m_UiSaveLoad.CheckboxIsLedLoadChecked,
                            m_UiSaveLoad.CheckboxIsItmLoadChecked);

            }
            // The list is rebuilt with the selection even when loading was declined.
            m_UiSaveLoad.ProfileListBuild(Path.GetFileNameWithoutExtension(ProfileName));
        }

        /// <summary>
        /// Applies the chosen groups from Dir\FileName to the devices. It then marks the file as
        /// active in the tab, rebuilds the lists, records m_CurrentProfile and raises
        /// ProfileChanged. A failed load is logged and returns with nothing else changed.
        /// </summary>
        private void PrivateLoad(string Dir, string FileName, int MajorId, int MinorId, bool IsLoadTuningMenu, bool IsLoadDynamicFfb, bool IsLoadVibration, bool IsLoadLed, bool IsLoadItm)
        {
            // The button LED type comes from the wheel, or is UNINITIALIZED without one.
            if (!PCXmlFileWheelSettings.Load(Dir + @"\" + FileName, IsLoadTuningMenu, IsLoadDynamicFfb, IsLoadVibration, IsLoadLed, IsLoadItm, m_IsAutoSetupAvailable, (null != m_DeviceWheel) ? m_DeviceWheel.Properties.ButtonLedType : EndorFanatecSdkLibAdaptor.BUTTONLED_TYPE.UNINITIALIZED))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelSaveLoad::PrivateLoad PCXmlFileWheelSettings.Load Failed!");
                return;
            }

            string loadedSettings = "";

            if (m_UiSaveLoad.CheckboxIsTuningMenuLoadChecked)
            { loadedSettings += "Tuning Menu"; }

            if (m_UiSaveLoad.CheckboxIsVibrationLoadChecked)
            { loadedSettings += (loadedSettings == "") ? "Vibration" : ", Vibration"; }

            if (m_UiSaveLoad.CheckboxIsLedLoadChecked)
            { loadedSettings += (loadedSettings == "") ? "Led" : ", Led"; }

            if (m_UiSaveLoad.CheckboxIsItmLoadChecked)
            { loadedSettings += (loadedSettings == "") ? "ITM" : ", ITM"; }

            // Records the game ids and file name as active, then refreshes the mismatch indicator.
            m_UiSaveLoad.ActiveProfileUpdate(MajorId, MinorId, FileName);
            m_UiSaveLoad.ActiveProfileGameMismatchUpdate();


            // A full list rebuild with no name to select.
            m_UiSaveLoad.ProfileListBuild("");
            m_UiSaveLoad.CarListBuild();
            
            m_UiSaveLoad.ProfileToCarListBuild();

            // Recorded before ProfileChanged, so handlers that query this object see the new
            // profile.
            m_CurrentProfile = FileName;
            // Invoked without a null check; see the ProfileChanged property.
            ProfileChanged(MajorId, MinorId);

        }

        /// <summary>
        /// Speaks an announcement containing the profile name through the default audio device.
        /// </summary>
        private void SayProfileLoaded(string profileName)
        {
            // The spoken text is built by interpolating profileName.
            string whattosay = $"Profil {profileName} geladen";

            // A new synthesizer is stored in the static field on every call.
            speaker = new SpeechSynthesizer();
            List<VoiceInfo> voices = new List<VoiceInfo>();
            // GetInstalledVoices reads the static speaker, so speaker must be assigned before this
            // call.
            voices = GetInstalledVoices();

            /* Set audio output to default audio device. */
            speaker.SetOutputToDefaultAudioDevice();

            /* Adjust voice output Rate and Volume. */
            speaker.Rate = -2;
            // Rate -2 and volume 80 are set before speaking.
            speaker.Volume = 80;

            // Uses the first voice in the installed list.
            speaker.SelectVoice(voices[0].Name);
            // SpeakAsync returns without waiting for speech to finish.
            speaker.SpeakAsync(whattosay);
        }

        /// <summary>
        /// Reads the installed voices from the static speaker field, not from a new synthesizer.
        /// </summary>
        private static List<VoiceInfo> GetInstalledVoices()
        {
            return speaker.GetInstalledVoices().Select(voice => voice.VoiceInfo).ToList();
        }

        /// <summary>
        /// Deletes the selected profiles after confirmation. A single selection gets a prompt
        /// naming the file. Several selections get one prompt with the count, and recommended
        /// profiles among them are skipped.
        /// </summary>
        private async void PrivateTryDelete()
        {
            // An empty selection does nothing.
            if (PCUiUserControlTabSaveLoad.Instance.SettingsListSelectedItems.Count == 0)
            {
                return;
            }

            // The selection is copied first, so the loop does not depend on the tab's collection
            // while PrivateDelete rebuilds the lists.
            List<PCUiUserControlTabSaveLoad.SettingListItem> SettingsListSelectedItems = new List<PCUiUserControlTabSaveLoad.SettingListItem>(PCUiUserControlTabSaveLoad.Instance.SettingsListSelectedItems);
            // The single-item path deletes the item even if it is recommended.
            if (1 == SettingsListSelectedItems.Count)
            {
                if( await PrivateIsDeleteOk(SettingsListSelectedItems[0].SettingListItemFileNameWithExtension))
                {
                    string FileName = SettingsListSelectedItems[0].SettingListItemFileNameWithExtension;
                    PrivateDelete(m_UiSaveLoad.GameSettingsDir + @"\" + FileName, SettingsListSelectedItems[0].SettingListItemFileName);
                }
            }
            else
            {
                if (!await PrivateIsDeleteOk(SettingsListSelectedItems.Count))
                { 
                    return;
                }

                // One confirmation covers every item in the loop.
                foreach (PCUiUserControlTabSaveLoad.SettingListItem Item in SettingsListSelectedItems)
                {
                    if (Item.SettingListItemIsRecommended)
                    { continue; }
                    string FileName = Item.SettingListItemFileNameWithExtension;
                    PrivateDelete(m_UiSaveLoad.GameSettingsDir + @"\" + FileName, Item.SettingListItemFileName);
                }
            }

        }

        /// <summary>
        /// Lets the user pick one or more .pws files, copies them into the selected game's folder
        /// and reselects the current profile.
        /// </summary>
        private async void PrivateTryImport()
        {
            Microsoft.Win32.OpenFileDialog Dlg = new Microsoft.Win32.OpenFileDialog();

            // Only files with the .pws extension are offered.
            Dlg.Filter = "FanaLab Settings|*.pws";
            Dlg.Title = "Import...";
            Dlg.InitialDirectory = m_ImportDirectory;
            // Several files can be picked and imported in one run.
            Dlg.Multiselect = true;

            bool Result = false;
            // ShowDialog returns bool?. Comparing with false returns on cancel; true (and null)
            // continue.
            if (Result == Dlg.ShowDialog())
            {
                return;
            }

            // PrivateImport always returns true, so the reselect runs whenever a profile is
            // selected.
            if (await PrivateImport(Dlg.FileNames))
            {
                if (null != m_UiSaveLoad.SettingsListSelectedItem)
                {
                    string FileName = m_UiSaveLoad.SettingsListSelectedItem.SettingListItemFileNameWithExtension;
                    m_UiSaveLoad.ProfileListBuild(Path.GetFileNameWithoutExtension(FileName));
                }
            }

        }

        /// <summary>
        /// Copies each file into GameSettingsDir, creating the folder if needed. On a name conflict
        /// the user is asked, unless "do for all" was ticked, in which case the last answer covers
        /// the remaining conflicts. A summary of the imported names follows. Always returns true.
        /// </summary>
        private async Task<bool> PrivateImport(string[] ImportFiles)
        {
            // Reset so each import run asks at least once on its first conflict.
            m_UiSaveLoad.DialogProfileAlreadyExistsDoForAll = false;
            bool OverwriteIsOk = false;
            List<string> ProfilesImported = new List<string>();

            // The game folder is created on the first import for that game.
            if (!PCUtilDirectoriesAndFiles.PathExists(m_UiSaveLoad.GameSettingsDir))
            {
                Directory.CreateDirectory(m_UiSaveLoad.GameSettingsDir);
            }

            foreach (string SourcePath in ImportFiles)
            {
                string FileName = Path.GetFileName(SourcePath);
                string DestPath = m_UiSaveLoad.GameSettingsDir + @"\" + FileName;
                // A new destination name is copied without asking.
                if (!PCUtilDirectoriesAndFiles.FileExists(DestPath))
                {
                    PCUtilDirectoriesAndFiles.Copy(SourcePath, DestPath, true);
                    ProfilesImported.Add(Path.GetFileNameWithoutExtension(SourcePath));
                }
                else
                {

                    // The dialog carrying the "do for all" option must be registered before
                    // ShowCustomDialog.
                    PCUiPrompt.Instance.CustomDialogYesNoSet(m_UiSaveLoad.CustomDialogProfileAlreadyExists);
                    if (m_UiSaveLoad.DialogProfileAlreadyExistsDoForAll == false)
                    {
                        OverwriteIsOk = await PCUiPrompt.Instance.ShowCustomDialog("Importing", "Profile " + Path.GetFileNameWithoutExtension(SourcePath) + " Already Exist, Overwrite?", "Yes", "No");
                    }
                    
                    // With "do for all" set, OverwriteIsOk keeps the answer from the last prompt.
                    // For example, answering No once with it ticked skips every later conflict.
                    if (OverwriteIsOk)
                    {
                        PCUtilDirectoriesAndFiles.Copy(SourcePath, DestPath, true);
                        ProfilesImported.Add(Path.GetFileNameWithoutExtension(SourcePath));
                    }
                }
            }

            // One name, several names, or no message when nothing was copied.
            if (ProfilesImported.Count == 1)
            {
                await PCUiPrompt.Instance.Show("Import Success", "Successfuly imported " + ProfilesImported[0], true, 2000);
            }
            else if (ProfilesImported.Count > 1)
            {
                // Names are joined with ", ", for example "a, b, c" for three imports.
                string ImportedNames = ProfilesImported[0];
                for (int i = 1; i < ProfilesImported.Count; ++i)
                    ImportedNames += (", " + ProfilesImported[i]);
                await PCUiPrompt.Instance.Show("Import Success", "Successfuly imported " + ProfilesImported.Count.ToString() + " profiles: " + ImportedNames, true, 3000);
            }

            return true;
        }

        /// <summary>
        /// Asks for a target folder and exports the selected profiles there.
        /// </summary>
        private async void PrivateTryExport()
        {
            OpenFolderDialog Dlg = new OpenFolderDialog();
            Dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            Dlg.Title = "Export Folder";

            // The main window handle is used as the dialog owner.
            DialogResult result = Dlg.ShowDialog(Process.GetCurrentProcess().MainWindowHandle);

            if (DialogResult.OK != result)
            {
                return;
            }
            await PrivateExport(Dlg.SelectedPath);
        }

        /// <summary>
        /// Copies the selected profiles out of GameSettingsDir into ExportFolder, with the same
        /// overwrite and "do for all" rules as PrivateImport. Always returns true.
        /// </summary>
        private async Task<bool> PrivateExport(string ExportFolder)
        {
            m_UiSaveLoad.DialogProfileAlreadyExistsDoForAll = false;
            bool OverwriteIsOk = false;
            List<string> ProfilesExported = new List<string>();

            // The selection is copied before the loop, so prompts during the loop work from a
            // fixed set of items.
            List<PCUiUserControlTabSaveLoad.SettingListItem> SettingsListSelectedItems = new List<PCUiUserControlTabSaveLoad.SettingListItem>(PCUiUserControlTabSaveLoad.Instance.SettingsListSelectedItems);
            foreach (PCUiUserControlTabSaveLoad.SettingListItem Item in SettingsListSelectedItems)
            {
                string SourcePath = m_UiSaveLoad.GameSettingsDir + @"\" + Item.SettingListItemFileNameWithExtension;
                string DestPath = ExportFolder + @"\" + Item.SettingListItemFileNameWithExtension;
                // A destination name that does not exist yet is copied without asking.
                if (!PCUtilDirectoriesAndFiles.FileExists(DestPath))
                {
                    PCUtilDirectoriesAndFiles.Copy(SourcePath, DestPath, true);
                    ProfilesExported.Add(Item.SettingListItemFileName);
                }
                else
                {
                    PCUiPrompt.Instance.CustomDialogYesNoSet(m_UiSaveLoad.CustomDialogProfileAlreadyExists);
                    // Once "do for all" is ticked, the remaining conflicts reuse the last answer.
                    if (m_UiSaveLoad.DialogProfileAlreadyExistsDoForAll == false)
                    {
                        OverwriteIsOk = await PCUiPrompt.Instance.ShowCustomDialog("Exporting", "Profile " + Item.SettingListItemFileName + " Already Exist, Overwrite?", "Yes", "No");
                    }
                    
                    if (OverwriteIsOk)
                    {
                        PCUtilDirectoriesAndFiles.Copy(SourcePath, DestPath, true);
                        ProfilesExported.Add(Item.SettingListItemFileName);
                    }
                }
            }

            // Shows a summary only when at least one profile was copied.
            if (ProfilesExported.Count == 1)
            {
                await PCUiPrompt.Instance.Show("Export Success", "Successfuly exported " + ProfilesExported[0], true, 2000);
            }
            else if (ProfilesExported.Count > 1)
            {
                string ExportedNames = ProfilesExported[0];
                for (int i = 1; i < ProfilesExported.Count; ++i)
                    ExportedNames += (", " + ProfilesExported[i]);
                await PCUiPrompt.Instance.Show("Export Success", "Successfuly exported " + ProfilesExported.Count.ToString() + " profiles: " + ExportedNames, true, 3000);
            }


            return true;
        }

        /// <summary>
        /// Toggles the selected profile as the game's default. If it is already the default, the
        /// entry is cleared; otherwise it becomes the default. The change is written through
        /// GameProfileSaveChanges, and the list is rebuilt on success.
        /// </summary>
        private void PrivateSetAsDefault()
        {
            // A selected list item is required.
            string FileName = Convert.ToString(PCUiUserControlTabSaveLoad.Instance.SettingsListSelectedItem.SettingListItemFileNameWithExtension);

            PCXmlFileGameConfig xml = new PCXmlFileGameConfig();
            xml.Initialize();
            // The row index comes from the tab's selected game ids.
            int index = xml.GameIndexGet(Convert.ToInt32(m_UiSaveLoad.GameMajorId), Convert.ToInt32(m_UiSaveLoad.GameMinorId));

            // Compares with the stored default attribute. For example, selecting "x.pws" while the
            // default is "x.pws" clears the default.
            if (string.Equals(xml.AttributeList[index].GameProfile, FileName))
            {
                xml.GameProfileList[index] = string.Empty;
            }
            else
            {
                xml.GameProfileList[index] = FileName;
            }

            // The row's own ids and new value are written back.
            if (xml.GameProfileSaveChanges(xml.MajorIdList[index], xml.MinorIdList[index], xml.GameProfileList[index]))
            {
                m_UiSaveLoad.ProfileListBuild(Path.GetFileNameWithoutExtension(FileName));
            }
        }

        /// <summary>
        /// After the file is deleted, this clears the game's default if it named this profile, and
        /// clears the active profile if it is this profile for the same game. It then rebuilds the
        /// lists and raises ProfileChanged(-1, -1). If the delete fails, nothing else happens.
        /// </summary>
        private void PrivateDelete(string Path, string Profile)
        {
            // Everything below depends on the delete succeeding.
            if (PCUtilDirectoriesAndFiles.Delete(Path))
            {
                PCXmlFileGameConfig xml = new PCXmlFileGameConfig();
                xml.Initialize();
                int index = xml.GameIndexGet(Convert.ToInt32(m_UiSaveLoad.GameMajorId), Convert.ToInt32(m_UiSaveLoad.GameMinorId));

                // The default is stored with its extension, so ".pws" is appended before
                // comparing.
                if (m_UiSaveLoad.DefaultSettingGet() == Profile + ".pws")
                {
                    xml.GameProfileList[index] = "";
                    xml.GameProfileSaveChanges(xml.MajorIdList[index], xml.MinorIdList[index], "");
                }

                // The game title is needed for the active-profile check below.
                string GameName = xml.TitleList[index];

                // The active game name is stored in brackets, for example "[Title]", so the title
                // is wrapped before comparing.
                if ((m_UiSaveLoad.ActiveProfileName == Profile + ".pws") &&
                    (m_UiSaveLoad.ActiveProfileGameName == "[" + GameName + "]"))
                {
                    m_UiSaveLoad.ActiveProfileClear();
                }

                m_UiSaveLoad.ProfileListBuild("");
                m_UiSaveLoad.CarListBuild();
                
                m_UiSaveLoad.ProfileToCarListBuild();
                // The (-1, -1) pair tells handlers that no game-specific profile is implied.
                ProfileChanged(-1, -1);
            }
        }

        /// <summary>
        /// Returns true when any of the five save checkboxes is ticked. Otherwise it shows a prompt
        /// without awaiting it and returns false.
        /// </summary>
        private bool PrivateIsSettingsChecked()
        {
            bool Result = true;

            // All five must be unticked for the check to fail.
            if (!m_UiSaveLoad.CheckboxIsTuningMenuSaveChecked &&
                !m_UiSaveLoad.CheckboxIsVibrationSaveChecked &&
                !m_UiSaveLoad.CheckboxIsDynamicFfbSaveChecked &&
                !m_UiSaveLoad.CheckboxIsLedSaveChecked &&
                !m_UiSaveLoad.CheckboxIsItmSaveChecked)
            {
                Result = false;
            }

            if (!Result)
            {
                // Not awaited, so the caller returns while the prompt is still showing.
                PCUiPrompt.Instance.Show("Missing requirements", "Please select settings", true, 1500);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares stored device types with the attached ones. On any mismatch, or when no wheel
        /// is attached, it asks whether to continue. The answer is written to the DeviceMismatchOk
        /// registry value, which the automatic loads reuse when the warning option is off.
        /// </summary>
        private async Task<bool> PrivateIsDevicesMatchAutoLoad(string BaseType, string WheelType, string SWType, string PedalType)
        {
            bool ret = true;
            string mismatches = "";

            // Without a wheel, no comparison is possible, so the user decides and that answer is
            // stored.
            if (null == m_DeviceWheel)
            {
                PCUiPrompt.Instance.CustomDialogYesNoSet(m_UiSaveLoad.CustomDialogDeviceMismatch);
                ret = await PCUiPrompt.Instance.ShowCustomDialog("Auto Loading Game Profile", "No Device Detected. Continue?", "Yes", "No");
                // The stored answer also applies to later automatic loads while the warning option
                // is off.
                PCUtilRegistry.SetRegistryValueCurrentUser(@"SOFTWARE\Endor\PodiumSuite\Settings", "DeviceMismatchOk", ret);
                return ret;
            }

            // Convert.ToInt32 parses each stored value, so they must be numeric strings.
            bool isBaseTypeMatch = m_DeviceWheel.Properties.BaseType == Convert.ToInt32(BaseType);
            bool isWheelTypeMatch = m_DeviceWheel.Properties.WheelType == Convert.ToInt32(WheelType);
            bool isSWTypeMatch = m_DeviceWheel.Properties.SteeringWheelType == Convert.ToInt32(SWType);
            // A standalone pedal is compared when one is attached; otherwise the wheel's built-in
            // pedal is compared.
            bool isPedalTypeMatch = ((null != m_DevicePedal) ? m_DevicePedal.Properties.PedalType : m_DeviceWheel.Properties.WheelPedalType) == Convert.ToInt32(PedalType);

            // Base and wheel type count as one item. For example, a different base and pedal gives
            // "Wheel Base, pedal".
            if (!isBaseTypeMatch || !isWheelTypeMatch)
            { mismatches += "Wheel Base"; }
            if (!isSWTypeMatch)
            { mismatches += (mismatches == "") ? "Steering wheel" : ", steering wheel"; }
            if (!isPedalTypeMatch)
            { mismatches += (mismatches == "") ? "Pedal" : ", pedal"; }

            // With no mismatch it returns true without a prompt or a registry write.
            if (string.Empty != mismatches)
            {
                PCUiPrompt.Instance.CustomDialogYesNoSet(m_UiSaveLoad.CustomDialogDeviceMismatch);
                ret = await PCUiPrompt.Instance.ShowCustomDialog("Auto Loading Game Profile", "Device mismatch. " + mismatches + " doesn't match. Continue?", "Yes", "No");
                PCUtilRegistry.SetRegistryValueCurrentUser(@"SOFTWARE\Endor\PodiumSuite\Settings", "DeviceMismatchOk", ret);
            }

            return ret;
        }
        /// <summary>
        /// Interactive variant for manual loads. It makes the same comparisons with different
        /// wording and does not store the answer.
        /// </summary>
        private async Task<bool> PrivateIsDevicesMatch(string BaseType, string WheelType, string SWType, string PedalType)
        {
            bool ret = true;
            string mismatches = "";
            
            // Without a wheel, the user is asked but nothing is recorded.
            if (null == m_DeviceWheel)
            {
                ret = await PCUiPrompt.Instance.Show("No Device Detected", "No Device Detected. Continue?", "Yes", "No");
                return ret;
            }

            // The same numeric parsing and comparisons as the automatic variant.
            bool isBaseTypeMatch   = m_DeviceWheel.Properties.BaseType       == Convert.ToInt32(BaseType);
            bool isWheelTypeMatch  = m_DeviceWheel.Properties.WheelType      == Convert.ToInt32(WheelType);
            bool isSWTypeMatch     = m_DeviceWheel.Properties.SteeringWheelType  == Convert.ToInt32(SWType);
            bool isPedalTypeMatch  = ((null != m_DevicePedal) ? m_DevicePedal.Properties.PedalType : m_DeviceWheel.Properties.WheelPedalType) == Convert.ToInt32(PedalType);

            // For example, a different base and steering wheel gives "WHEEL BASE, STEERING WHEEL";
            // a different steering wheel alone gives "Steering wheel".
            if (!isBaseTypeMatch || !isWheelTypeMatch)
            { mismatches += "WHEEL BASE"; }
            if (!isSWTypeMatch)
            { mismatches += (mismatches == "") ? "Steering wheel" : ", STEERING WHEEL"; }
            if (!isPedalTypeMatch)
            { mismatches += (mismatches == "") ? "Pedal" : ", PEDAL"; }

            // The explanatory prompt appears only when something differs; otherwise ret stays
            // true.
            if (string.Empty != mismatches)
            {
                ret = await PCUiPrompt.Instance.Show("Device mismatch", "This profile was saved with a different " + mismatches + " than yours." + Environment.NewLine
                                                                         + "You can use this profile, but you might need to change some settings to your liking." + Environment.NewLine
                                                                         + "Once you save the profile with your hardware, this message will not be shown anymore when loading the profile." + Environment.NewLine
                                                                         + "Load the profile anyway?", "Yes", "No");
            }

            return ret;
        }

       

        /// <summary>
        /// Confirmation that names one profile file.
        /// </summary>
        private async Task<bool> PrivateIsDeleteOk(string Profile)
        {
            return await PCUiPrompt.Instance.Show("Delete profile", "Are you sure you want to delete " + Profile , "Yes", "No");
        }

        /// <summary>
        /// Overload for multiple selections. For example, three items give the title "Delete 3
        /// profiles".
        /// </summary>
        private async Task<bool> PrivateIsDeleteOk(int Count)
        {
            return await PCUiPrompt.Instance.Show("Delete " + Count.ToString() + " profiles", "Are you sure you want to delete " + Count.ToString() + " profiles" , "Yes", "No");
        }

        /// <summary>
        /// Turns on the game's telemetry output for the game selected in the tab, using the config
        /// row's id from SteamIdList and the located game files. It then shows the status text and
        /// refreshes the tab's telemetry status.
        /// </summary>
        private void PrivateGameTelemetrySetup()
        {
            var xml = new PCXmlFileGameConfig();
            xml.Initialize();
            // The row index comes from the tab's selected game ids.
            int index = xml.GameIndexGet(Convert.ToInt32(m_UiSaveLoad.GameMajorId), Convert.ToInt32(m_UiSaveLoad.GameMinorId));

            int MajorId = Convert.ToInt32(m_UiSaveLoad.GameMajorId);
            int MinorId = Convert.ToInt32(m_UiSaveLoad.GameMinorId);
            // Taken from the same config row as the index.
            string SteamId = xml.SteamIdList[index];
            string Status = "";

            PCGameSteamFiles SteamFiles = new PCGameSteamFiles();
            SteamFiles.Initialize();
            // Enable fills Status with the text shown to the user next.
            PCGameFeatureTelemetry.Enable(MajorId, MinorId, SteamId, SteamFiles, ref Status);

            PCUiPrompt.Instance.Show("Setup", Status, false, 2000);

            m_UiSaveLoad.GameTelemetryStatusRefresh();
        }

        /// <summary>
        /// Turns off the game's own LED feature, using the config row's ini path and id, then
        /// reports the status and refreshes the tab.
        /// </summary>
        private void PrivateGameNativeLedFeatureDisable()
        {
            var xml = new PCXmlFileGameConfig();
            xml.Initialize();
            int index = xml.GameIndexGet(Convert.ToInt32(m_UiSaveLoad.GameMajorId), Convert.ToInt32(m_UiSaveLoad.GameMinorId));
            int MajorId = Convert.ToInt32(m_UiSaveLoad.GameMajorId);
            int MinorId = Convert.ToInt32(m_UiSaveLoad.GameMinorId);
            // The ini path is read from the same row as the id.
            string EndorPath = xml.IniPathList[index];
            string SteamId = xml.SteamIdList[index];
            string Status = "";

            PCGameSteamFiles SteamFiles = new PCGameSteamFiles();
            SteamFiles.Initialize();
            // The empty third argument is passed as given.
            PCGameFeatureNativeLed.Disable(MajorId, MinorId, "", EndorPath, SteamId, SteamFiles, ref Status);

            PCUiPrompt.Instance.Show("Setup", Status, false, 2000);

            m_UiSaveLoad.GameTelemetryStatusRefresh();
        }

        /// <summary>
        /// Turns the game's own LED feature back on; only the row's id is needed.
        /// </summary>
        private void PrivateNativeLedFeatureEnable()
        {
            var xml = new PCXmlFileGameConfig();
            xml.Initialize();
            int index = xml.GameIndexGet(Convert.ToInt32(m_UiSaveLoad.GameMajorId), Convert.ToInt32(m_UiSaveLoad.GameMinorId));

            int MajorId = Convert.ToInt32(m_UiSaveLoad.GameMajorId);
            int MinorId = Convert.ToInt32(m_UiSaveLoad.GameMinorId);
            string SteamId = xml.SteamIdList[index];
            string Status = "";

            PCGameSteamFiles SteamFiles = new PCGameSteamFiles();
            SteamFiles.Initialize();
            // Status is filled by Enable and shown in the prompt that follows.
            PCGameFeatureNativeLed.Enable(MajorId, MinorId, SteamId, SteamFiles, ref Status);

            PCUiPrompt.Instance.Show("Setup", Status, false, 2000);

            m_UiSaveLoad.GameTelemetryStatusRefresh();
        }

        /// <summary>
        /// Opens the game's recommended-settings link with shell execute, so the system's default
        /// handler starts it. A start failure is logged, not shown.
        /// </summary>
        private void PrivateRecommendedSettings()
        {
            var xml = new PCXmlFileGameConfig();
            xml.Initialize();
            int index = xml.GameIndexGet(Convert.ToInt32(m_UiSaveLoad.GameMajorId), Convert.ToInt32(m_UiSaveLoad.GameMinorId));

            // The link comes from the config row of the tab's selected game.
            string link = xml.RecommendedSettingsLink[index];

            var browser = new Process();
            // Shell execute is required so a link, rather than an executable path, can be started.
            browser.StartInfo.UseShellExecute = true;
            browser.StartInfo.FileName = link;
            // Start failures are caught and logged, so the command never throws to the UI.
            try
            {
                browser.Start();
            }
            catch (Exception e)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlFlyoutAbout::PrivateLaunchBrowser | Browser.Start() Failed! " + e.Message.ToString());
            }
        }

        // need to reload (only) LED and RevLedProfile settings after recomendation load
        private void PrivateLedRevProfileSettingReload()
        {
            // Reapplies only the LED group of the active profile, and only when that profile was
            // saved with the same steering-wheel type as the attached wheel. Without an active
            // profile or a wheel it returns at once.
            if (string.IsNullOrEmpty(m_UiSaveLoad.ActiveProfileName) || string.IsNullOrWhiteSpace(m_UiSaveLoad.ActiveProfileName) || m_DeviceWheel == null)
            { return; }

            string PriorBaseType = EndorFanatecSdkLibAdaptor.BASE_TYPE.UNINITIALIZED.ToString();
            string PriorWheelType = EndorFanatecSdkLibAdaptor.WHEEL_TYPE.UNINITIALIZED.ToString();
            string PriorSWType = EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED.ToString();
            string PriorPedalType = EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNINITIALIZED.ToString();
            string PriorIsRimButtonModuleEnduranceConnected = "False";
            string PriorIsRimAdvancedPaddleConnected = "False";
            string FileName = m_UiSaveLoad.GameSettingsDir + @"\" + m_UiSaveLoad.ActiveProfileName;

            // Reads the steering-wheel type the active profile was saved with.
            PCXmlFileWheelSettings.PreLoadDeviceInfo(FileName, ref PriorBaseType, ref PriorWheelType, ref PriorSWType, ref PriorPedalType, ref PriorIsRimButtonModuleEnduranceConnected, ref PriorIsRimAdvancedPaddleConnected, false);

            // For example, a profile saved with a different rim type than the attached one is not
            // reloaded.
            if (Convert.ToInt32(PriorSWType) == m_DeviceWheel.Properties.SteeringWheelType)
            {
                // Of the five group flags, only the fourth (LED) is true, so the other groups stay
                // as they are.
                if (!PCXmlFileWheelSettings.Load(FileName, false, false, false, true, false, m_IsAutoSetupAvailable, (null != m_DeviceWheel) ? m_DeviceWheel.Properties.ButtonLedType : EndorFanatecSdkLibAdaptor.BUTTONLED_TYPE.UNINITIALIZED))
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelSaveLoad::PrivateLoad PCXmlFileWheelSettings.Load Failed!");
                }
            }
            
        }
    }
}
