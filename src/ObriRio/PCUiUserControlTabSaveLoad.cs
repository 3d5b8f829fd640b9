/*
 * Acts as the view model of the profile save/load tab: it lists the .pws profile files of the
 * selected game, the cars of that game, and which cars are bound to which profile, and it drives
 * the enabled and checked state of every button and checkbox on the tab. Choosing a game runs
 * PrivateGameSelectionChanged, which rebuilds the profile list, car list and profile-to-car list
 * in that order and then recomputes the buttons. Choosing a profile runs ProfileSelectionChanged,
 * which brings the file up to the "4.8" format through ProfileUpdater, sets the preview and marks
 * the bound cars. Saving, loading, import, export and binding persistence run through settable
 * ICommand properties that this class never assigns; it only executes them when they are non-null.
 * All of this state lives on one shared static instance, and several methods reach their commands
 * through that instance.
 */
namespace ObriRio
{
using EndorFanatecSdkDll;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Xml.Serialization;
using System.Net.NetworkInformation;

public class PCUiUserControlTabSaveLoad : PCUiModelBase
{
    /// <summary>
    /// Created once when the type is first used. The car-binding methods read their save commands
    /// through this field rather than through this, so those commands only take effect when they
    /// are assigned on this shared instance.
    /// </summary>
    public static PCUiUserControlTabSaveLoad Instance = new PCUiUserControlTabSaveLoad();

    private string m_VelvalioVersion;
    private Visibility m_IconTelemetryWarningVisibility = Visibility.Hidden;
    private Visibility m_TelemetryWarningVisibility = Visibility.Hidden;

    /// <summary>
    /// These five fields are public and also back the Car* properties below. Writing a field
    /// directly changes the value without raising OnPropertyChanged, so bound controls only refresh
    /// when the property setter is used.
    /// </summary>
    public string m_CarId = "";
    public string m_CarIdLong = "";
    public string m_CarName = "";
    public string m_CarNameLong = "";
    public bool m_CarAvailable;

    private ObservableCollection<CarListItem> carListItem = new ObservableCollection<CarListItem>();
    private ObservableCollection<ProfileCarListItem> profileCarListItem = new ObservableCollection<ProfileCarListItem>();

    /// <summary>
    /// Both device properties start null, which SaveCheckboxEnabledWheelUpdate reads as no wheel
    /// and no pedal connected. The last call, SaveLoadButtonEnabledSet, sees no selected profile,
    /// the "New Profile" text, a null RecommendedProfileName and both presence flags false. As a
    /// result Load, Set Default and Save start disabled, and Delete starts enabled because "New
    /// Profile" differs from null.
    /// </summary>
    public PCUiUserControlTabSaveLoad()
    {
        WheelDeviceProperties = null;
        PedalDeviceProperties = null;

        ProfileListWidth = new GridLength(350);

        double value = 0;
        // The read fills value through ref and returns false when the value is absent. When it is
        // absent, the default width of 350 is written so that later reads succeed. When it is
        // present, the stored number is used as is; for example, a stored 420 gives a column of
        // 420.
        if (!PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Settings", "ProfileListWidth", ref value))
        {
            PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Settings", "ProfileListWidth", ProfileListWidth.Value);
        }
        else
        {
            ProfileListWidth = new GridLength(value);
        }

        m_VelvalioVersion = APP.APP_VERSION;

        m_IconTelemetryWarningVisibility = Visibility.Hidden;

        SaveLoadButtonEnabledSet();
    }

    /// <summary>
    /// Every property of this shape stores the value and then raises OnPropertyChanged with its
    /// literal name, even when the new value equals the old one. The literal must match the
    /// property name, or bindings to it never refresh.
    /// </summary>
    public string VelvalioVersion
    {
        get
        {
            return m_VelvalioVersion;
        }
        set
        {
            m_VelvalioVersion = value;
            OnPropertyChanged("VelvalioVersion"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public Visibility IconTelemetryWarningVisibility
    {
        get
        {
            return m_IconTelemetryWarningVisibility;
        }
        set
        {
            m_IconTelemetryWarningVisibility = value;
            OnPropertyChanged("IconTelemetryWarningVisibility"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public Visibility TelemetryWarningVisibility
    {
        get
        {
            return m_TelemetryWarningVisibility;
        }
        set
        {
            m_TelemetryWarningVisibility = value;
            OnPropertyChanged("TelemetryWarningVisibility"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public string CarId
    {
        get
        {
            return m_CarId;
        }
        set
        {
            m_CarId = value;
            OnPropertyChanged("CarId"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public string CarIdLong
    {
        get
        {
            return m_CarIdLong;
        }

        set
        {
            m_CarIdLong = value;
            OnPropertyChanged("CarIdLong");
        }
    }
    public string CarName
    {
        get
        {
            return m_CarName;
        }
        set
        {
            m_CarName = value;
            OnPropertyChanged("CarName"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public string CarNameLong
    {
        get
        {
            return m_CarNameLong;
        }
        set
        {
            m_CarNameLong = value;
            OnPropertyChanged("CarNameLong"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public bool CarAvailable
    {
        get
        {
            return m_CarAvailable;
        }
        set
        {
            m_CarAvailable = value;
            OnPropertyChanged("CarAvailable"); // Make sure that the property name matches the property you are referring to.
        }
    }

    #region Game List
    /// <summary>
    /// GameListBuild replaces this field with the collection held by the games listbox, after which
    /// both share the same collection object; changes to its items show up in both places.
    /// </summary>
    ObservableCollection<PCUiUserControlListboxGames.GameListItem> m_GameList = new ObservableCollection<PCUiUserControlListboxGames.GameListItem>();
    public ObservableCollection<PCUiUserControlListboxGames.GameListItem> GameList
    {
        get
        {
            return m_GameList;
        }
        set
        {
            m_GameList = value;
            OnPropertyChanged("GameList"); // Make sure that the property name matches the property you are referring to.
        }
    }

    // variable to indicate that a device with lib was found and we need an update of the possible devices
    // set to null to indicate that there was no wheel found
    public EfsdDeviceWheelProperties WheelDeviceProperties { get; set; }
    /// <summary>
    /// Null means no pedal device. SaveCheckboxEnabledWheelUpdate picks its branch from which of
    /// this and WheelDeviceProperties are null, so the pair must be updated before that method
    /// runs.
    /// </summary>
    public EfsdDevicePedalProperties PedalDeviceProperties { get; set; }

    /// <summary>
    /// Starts as an empty item, not null, so code that reads its members before a game is chosen
    /// does not hit a null reference. The setter below dereferences the new value, so assigning
    /// null throws.
    /// </summary>
    PCUiUserControlListboxGames.GameListItem m_GameListSelectedItem = new PCUiUserControlListboxGames.GameListItem();
    public PCUiUserControlListboxGames.GameListItem GameListSelectedItem
    {
        get
        {
            return m_GameListSelectedItem;
        }
        // The setter only updates the header text and the two game buttons; it does not rebuild
        // any list, which CommandGameSelectionChanged does. For example, a title "X" that is not
        // supported gives "   Currently Modifying Game Profile: X (Work in Progress)". The game
        // settings button needs the game to be enabled, supported and not custom, all three.
        set
        {
            m_GameListSelectedItem = value;
            GameTitleSelected = "   Currently Modifying Game Profile: " + GameListSelectedItem.GameListItemTitle;
            GameTitleSelected += GameListSelectedItem.GameListItemSupported ? "" : " (Work in Progress)";

            ButtonGameSettingsEnabled = GameListSelectedItem.GameListItemIsEnabled && GameListSelectedItem.GameListItemSupported && !GameListSelectedItem.IsCustomGame;
            ButtonRecommendedSettingsEnabled = GameListSelectedItem.GameListItemRecommendedLinkAvailable;

            OnPropertyChanged("GameListSelectedItem"); // Make sure that the property name matches the property you are referring to.
        }
    }

    private ICommand m_CommandGameSelectionChanged;
    public ICommand CommandGameSelectionChanged
    {
        get
        {
            if (m_CommandGameSelectionChanged == null)
            {
                // The relay is created on first read and then reused. Its parameter is ignored, so
                // the command rebuilds from GameListSelectedItem whatever the view passes.
                m_CommandGameSelectionChanged = new PCUiCommandRelay(param => this.PrivateGameSelectionChanged());
            }
            return m_CommandGameSelectionChanged;
        }
    }

    /// <summary>
    /// The order of these calls matters. ProfileListBuild copies the game ids and sets
    /// RecommendedProfileName, and SaveLoadButtonEnabledSet compares against those values. The car
    /// lists are rebuilt from the new game ids before the buttons are recomputed, and the car list
    /// panel is closed last so it never shows cars of the previous game.
    /// </summary>
    private void PrivateGameSelectionChanged()
    {
        ProfileListBuild();
        CarListBuild();
        ProfileToCarListBuild();
        SaveLoadButtonEnabledSet();
        GameTelemetryStatusRefresh();
        CommandCloseCarList.Execute(null);
    }
    #endregion

    #region Layout Variables
    /// <summary>
    /// Persisted by ProfileListWidthSaveToRegistry under the same key and value name the
    /// constructor reads, so the width survives a restart only if that method is called.
    /// </summary>
    private GridLength m_ProfileListWidth;
    public GridLength ProfileListWidth
    {
        get
        {
            return m_ProfileListWidth;
        }
        set
        {
            m_ProfileListWidth = value;
            OnPropertyChanged("ProfileListWidth"); // Make sure that the property name matches the property you are referring to.
        }
    }

    private double m_ListboxGamesHeight = 0;
    public double ListboxGamesHeight
    {
        get { return m_ListboxGamesHeight; }
        set
        {
            m_ListboxGamesHeight = value;
            OnPropertyChanged("ListboxGamesHeight");
        }
    }

    /// <summary>
    /// Set by ProfileSelectionChanged to true only when the selected file is the game's recommended
    /// profile.
    /// </summary>
    private bool m_IsProfileRecommended = false;
    public bool IsProfileRecommended
    {
        get { return m_IsProfileRecommended; }
        set
        {
            m_IsProfileRecommended = value;
            OnPropertyChanged("IsProfileRecommended");
        }
    }

    /// <summary>
    /// ProfileListBuild resets this to "" and then sets it to the name, without extension, of the
    /// recommended file it finds. Before the first build it is null, so the derived name below is
    /// then just ".pws".
    /// </summary>
    public string RecommendedProfileName { get; set; }
    public string RecommendedProfileNameWithExtension => RecommendedProfileName + ".pws";

    /// <summary>
    /// Holds the last value returned by ProfileUpdater in ProfileSelectionChanged, to be compared
    /// against the PROFILE_VERSION_STATE values.
    /// </summary>
    private int m_ProfileStatus;
    public int ProfileStatus
    {
        get
        {
            return m_ProfileStatus;
        }
        set
        {
            m_ProfileStatus = value;
            OnPropertyChanged("ProfileStatus"); // Make sure that the property name matches the property you are referring to.
        }
    }

    private string m_GameTitleSelected = "";
    public string GameTitleSelected
    {
        get
        {
            return m_GameTitleSelected;
        }
        set
        {
            m_GameTitleSelected = value;
            OnPropertyChanged("GameTitleSelected"); // Make sure that the property name matches the property you are referring to.
        }
    }
    #endregion

    #region Profiles
    /// <summary>
    /// The three values are static int fields, not constants, so they cannot serve as switch case
    /// labels and can be reassigned at run time. SaveLoadButtonEnabledSet enables Load only when a
    /// profile's state equals OK, which is 0; ProfileSelectionChanged tests the same 0 as a
    /// literal.
    /// </summary>
    public struct PROFILE_VERSION_STATE
    {
        public static int PROFILE_OUTDATED = -1;
        public static int OK = 0;
        public static int VELVALIO_OUTDATED = 1;
    }

    ObservableCollection<SettingListItem> m_SettingsList = new ObservableCollection<SettingListItem>();
    public ObservableCollection<SettingListItem> SettingsList
    {
        get
        {
            return m_SettingsList;
        }
        set
        {
            m_SettingsList = value;
            OnPropertyChanged("SettingsList"); // Make sure that the property name matches the property you are referring to.
        }
    }

    /// <summary>
    /// One row per .pws file, filled by ProfileListBuild. Its members are plain auto-properties, so
    /// changing one after the row is shown, as ProfileSelectionChanged does with the version,
    /// raises no change notification; the view sees the new value only after a rebuild or a refresh
    /// of its own.
    /// </summary>
    public class SettingListItem : PCUiModelBase
    {
        public string SettingListItemFileName { get; set; }
        public string SettingListItemFileNameWithExtension { get; set; }
        public string SettingListItemDate { get; set; }
        public string SettingListItemMajorId { get; set; }
        public string SettingListItemMinorId { get; set; }
        public bool SettingListItemIsDefault { get; set; }
        public string SettingListItemVersion { get; set; }
        public int SettingListItemVersionState { get; set; }
        public bool SettingListItemIsRecommended { get; set; }
        public bool SettingListItemIsLoaded { get; set; }
        public bool SettingListItemIsProfileBoundToCar { get; set; }
        public List<string> SettingListItemBoundCarsId { get; set; }
        public List<string> SettingListItemBoundCarsName { get; set; }
    }

    /// <summary>
    /// Null means no profile is selected. ProfileSelectionChanged, SaveLoadButtonEnabledSet and the
    /// car-binding methods each branch on this null before reading the item.
    /// </summary>
    SettingListItem m_SettingsListSelectedItem = null;
    public SettingListItem SettingsListSelectedItem
    {
        get
        {
            return m_SettingsListSelectedItem;
        }
        set
        {
            m_SettingsListSelectedItem = value;
            OnPropertyChanged("SettingsListSelectedItem"); // Make sure that the property name matches the property you are referring to.
        }
    }

    /// <summary>
    /// PrivateProfileSelectionChanged clears and refills this same list object in place, so the
    /// setter is not called and no change notification is raised for the multi-selection.
    /// </summary>
    List<SettingListItem> m_SettingsListSelectedItems = new List<SettingListItem>();
    public List<SettingListItem> SettingsListSelectedItems
    {
        get
        {
            return m_SettingsListSelectedItems;
        }
        set
        {
            m_SettingsListSelectedItems = value;
            OnPropertyChanged("SettingsListSelectedItems"); // Make sure that the property name matches the property you are referring to.
        }
    }
    #endregion

    #region Cars
    /// <summary>
    /// CarListBuild and PrivateCarListSort replace this collection as a whole instead of editing
    /// it, and the setter's notification makes bound views switch to the new object.
    /// </summary>
    ObservableCollection<CarListItem> m_CarList = new ObservableCollection<CarListItem>();
    public ObservableCollection<CarListItem> CarList
    {
        get
        {
            return m_CarList;
        }
        set
        {
            m_CarList = value;
            OnPropertyChanged("CarList"); // Make sure that the property name matches the property you are referring to.
        }
    }
    /// <summary>
    /// Holds only the custom cars of the games whose CarListBuild branch reads a custom list; for
    /// every other game it is set to an empty collection.
    /// </summary>
    ObservableCollection<CarListItem> m_CarListCustom = new ObservableCollection<CarListItem>();
    public ObservableCollection<CarListItem> CarListCustom
    {
        get
        {
            return m_CarListCustom;
        }
        set
        {
            m_CarListCustom = value;
            OnPropertyChanged("CarListCustom"); // Make sure that the property name matches the property you are referring to.
        }
    }

    /// <summary>
    /// Refilled in place by PrivateCarsListSelectionChanged; as with the profile multi-selection,
    /// no notification is raised.
    /// </summary>
    List<CarListItem> m_CarsListSelectedItems = new List<CarListItem>();
    public List<CarListItem> CarsListSelectedItems
    {
        get
        {
            return m_CarsListSelectedItems;
        }
        set
        {
            m_CarsListSelectedItems = value;
            OnPropertyChanged("CarsListSelectedItems"); // Make sure that the property name matches the property you are referring to.
        }
    }

    /// <summary>
    /// The profile-to-car bindings of the current game, each entry built from a key and value of
    /// the game config. ProfileToCarListBuild clears and refills it, and the add, remove and
    /// set-default methods edit it before running their save command.
    /// </summary>
    ObservableCollection<ProfileListItem> m_ProfileCarList = new ObservableCollection<ProfileListItem>();
    public ObservableCollection<ProfileListItem> ProfileCarList
    {
        get
        {
            return m_ProfileCarList;
        }
        set
        {
            m_ProfileCarList = value;
            OnPropertyChanged("ProfileCarList"); // Make sure that the property name matches the property you are referring to.
        }
    }

    /// <summary>
    /// Starts as an empty item whose id is null. CarsListSelectionChanged reads this single item,
    /// not CarsListSelectedItems, to set the add and remove buttons.
    /// </summary>
    CarListItem m_CarListSelectedItem = new CarListItem();
    public CarListItem CarListSelectedItem
    {
        get
        {
            return m_CarListSelectedItem;
        }
        set
        {
            m_CarListSelectedItem = value;
            OnPropertyChanged("CarListSelectedItem"); // Make sure that the property name matches the property you are referring to.
        }
    }

    /// <summary>
    /// The entry that the add, remove and set-default methods push into or take out of
    /// ProfileCarList. The same object is inserted, so later changes to its flag are seen through
    /// the list.
    /// </summary>
    ProfileListItem m_ProfileListSelectedItem = new ProfileListItem();
    public ProfileListItem ProfileListSelectedItem
    {
        get
        {
            return m_ProfileListSelectedItem;
        }
        set
        {
            m_ProfileListSelectedItem = value;
            OnPropertyChanged("ProfileListSelectedItem"); // Make sure that the property name matches the property you are referring to.
        }
    }
    #endregion

    #region Setting List Variables
    /// <summary>
    /// Copied from the selected game by ProfileListBuild. The id strings are converted to numbers
    /// later in several places, so they must hold integers or those conversions throw.
    /// </summary>
    public string GameMajorId { get; set; }
    public string GameMinorId { get; set; }
    public bool IsCustomGame { get; set; } = false;
    /// <summary>
    /// Composed on every read. For example, ids "3" and "4" give APPDATASETTINGSFOLDER + "\\3_4".
    /// ProfileSelectionChanged builds the full profile paths by appending "\\" and a file name to
    /// it.
    /// </summary>
    public string GameSettingsDir => DIR.APPDATASETTINGSFOLDER + "\\" + GameMajorId + "_" + GameMinorId;
    /// <summary>
    /// These two flags are separate from the device property objects. Only SaveLoadButtonEnabledSet
    /// reads them: when both are false, Save and Load are disabled.
    /// </summary>
    public bool IsDeviceWheelPresent { get; set; }
    public bool IsDevicePedalPresent { get; set; }
    /// <summary>
    /// ProfileListBuild compares this with each file's Name, which includes the .pws extension. A
    /// row is flagged as loaded only if this holds the full file name in exactly that form.
    /// </summary>
    private string m_ActiveProfileName = "";
    public string ActiveProfileName
    {
        get
        {
            return m_ActiveProfileName;
        }
        set
        {
            m_ActiveProfileName = value;
            OnPropertyChanged("ActiveProfileName");
        }
    }

    private string m_ActiveProfileGameName = "";
    public string ActiveProfileGameName
    {
        get
        {
            return m_ActiveProfileGameName;
        }
        set
        {
            m_ActiveProfileGameName = value;
            OnPropertyChanged("ActiveProfileGameName");
        }
    }

    /// <summary>
    /// The same default image path is restored by ActiveProfileClear.
    /// </summary>
    private string m_ActiveProfileGameImageDir = "image\\no_game.png";
    public string ActiveProfileGameImageDir
    {
        get { return m_ActiveProfileGameImageDir; }
        set
        {
            m_ActiveProfileGameImageDir = value;
            OnPropertyChanged("ActiveProfileGameImageDir");
        }
    }

    #region Active Profile Information Below Image
    /// <summary>
    /// A value of -1 means no active profile. ActiveProfileGameMismatchUpdate treats -1 as unknown
    /// and hides the warning instead of comparing.
    /// </summary>
    private int m_ActiveProfileGameMajorId = -1;
    public int ActiveProfileGameMajorId
    {
        get { return m_ActiveProfileGameMajorId; }
        set
        {
            m_ActiveProfileGameMajorId = value;
            OnPropertyChanged("ActiveProfileGameMajorId");
        }
    }

    private int m_ActiveProfileGameMinorId = -1;
    public int ActiveProfileGameMinorId
    {
        get { return m_ActiveProfileGameMinorId; }
        set
        {
            m_ActiveProfileGameMinorId = value;
            OnPropertyChanged("ActiveProfileGameMinorId");
        }
    }

    private Visibility m_ActiveProfileMismatchWarning = Visibility.Hidden;
    public Visibility ActiveProfileMismatchWarning
    {
        get { return m_ActiveProfileMismatchWarning; }
        set
        {
            m_ActiveProfileMismatchWarning = value;
            OnPropertyChanged("ActiveProfileMismatchWarning");
        }
    }

    /// <summary>
    /// The setter recomputes the button states before it notifies, so Save and Delete follow every
    /// edit of the name. The starting text "New Profile" also serves as a marker:
    /// ProfileSelectionChanged checks for it to decide which file to preview.
    /// </summary>
    private string m_TextboxFileName = "New Profile";
    public string TextboxFileName
    {
        get
        {
            return m_TextboxFileName;
        }
        set
        {
            m_TextboxFileName = value;
            SaveLoadButtonEnabledSet();
            OnPropertyChanged("TextboxFileName");
        }
    }
    public string TextboxFileNameWithExtension => m_TextboxFileName + ".pws";

    private string m_TextblockWarning = "";
    public string TextblockWarning
    {
        get
        {
            return m_TextblockWarning;
        }
        set
        {
            m_TextblockWarning = value;
            OnPropertyChanged("TextblockWarning");
        }
    }
    #endregion
    #endregion

    #region Car/Profile List Handling
    private ICommand m_CommandCarsSelectionChanged;
    public ICommand CommandCarsSelectionChanged
    {
        get
        {
            if (m_CommandCarsSelectionChanged == null)
            {
                // The relay passes its parameter through; the view is expected to bind it to the
                // listbox's selected items collection.
                m_CommandCarsSelectionChanged = new PCUiCommandRelay(param => this.PrivateCarsListSelectionChanged(param));
            }
            return m_CommandCarsSelectionChanged;
        }
    }

    private ICommand m_CommandProfileSelectionChanged;
    public ICommand CommandProfileSelectionChanged
    {
        get
        {
            if (m_CommandProfileSelectionChanged == null)
            {
                m_CommandProfileSelectionChanged = new PCUiCommandRelay(param => this.PrivateProfileSelectionChanged(param));
            }
            return m_CommandProfileSelectionChanged;
        }
    }

    /// <summary>
    /// The parameter must be a non-null IList whose elements are all CarListItem. A null throws
    /// when foreach starts, and any other element type throws an InvalidCastException partway
    /// through the copy.
    /// </summary>
    private void PrivateCarsListSelectionChanged(object SelectedItems)
    {
        CarsListSelectedItems.Clear();
        foreach (CarListItem carItem in (System.Collections.IList)SelectedItems)
        {
            CarsListSelectedItems.Add(carItem);
        }
        // The follow-up step uses the single CarListSelectedItem, not the multi-selection just
        // copied.
        CarsListSelectionChanged();
    }

    /// <summary>
    /// Same contract as the car version: a non-null IList of SettingListItem. The add-car button is
    /// forced off after ProfileSelectionChanged, so a car has to be chosen again before it can be
    /// bound to the newly selected profile.
    /// </summary>
    private void PrivateProfileSelectionChanged(object SelectedItems)
    {
        SettingsListSelectedItems.Clear();
        foreach (SettingListItem profileItem in (System.Collections.IList)SelectedItems)
        {
            SettingsListSelectedItems.Add(profileItem);
        }
        ProfileSelectionChanged();
        ButtonAddCarEnabled = false;
    }

    /// <summary>
    /// With no selected car, both buttons are disabled and the method returns. Otherwise the
    /// ShowIcon test at the end decides the final state of both buttons in every case: a car
    /// already bound to the profile (icon shown) enables only Remove, and any other car enables
    /// only Add. For example, an unbound car with a null id ends with Add enabled and Remove
    /// disabled.
    /// </summary>
    public void CarsListSelectionChanged()
    {
        if (CarListSelectedItem == null)
        {
            ButtonAddCarEnabled = false;
            ButtonRemoveCarEnabled = false;
            return;
        }
        if (CarListSelectedItem.CarListItemId != null)
        {
            ButtonAddCarEnabled = true;
        }
        else
        {
            ButtonAddCarEnabled = false;
            ButtonRemoveCarEnabled = false;
        }

        if (CarListSelectedItem.CarListItemShowIcon == true)
        {
            ButtonAddCarEnabled = false;
            ButtonRemoveCarEnabled = true;
        }
        else
        {
            ButtonAddCarEnabled = true;
            ButtonRemoveCarEnabled = false;
        }
    }

    /// <summary>
    /// In the recommended branch, the name box is reset to "New Profile" so that a save creates a
    /// new file. Only the tuning menu is checked for loading, and every load checkbox is locked. In
    /// the other branch, the name box takes the file name; the tuning menu and ITM checkboxes are
    /// enabled, while the vibration, LED and dynamic FFB checkboxes are enabled only for non-custom
    /// games. Their checked states are left as they were.
    /// </summary>
    public void ProfileSelectionChanged()
    {
        if (SettingsListSelectedItem != null)
        {
            if (SettingsListSelectedItem.SettingListItemFileName == RecommendedProfileName)
            {
                IsProfileRecommended = true;
                TextboxFileName = "New Profile";

                CheckboxIsTuningMenuLoadChecked = true;
                CheckboxIsDynamicFfbLoadChecked = false;
                CheckboxIsVibrationLoadChecked = false;
                CheckboxIsLedLoadChecked = false;
                CheckboxIsItmLoadChecked = false;

                CheckboxIsTuningMenuLoadEnabled = false;
                CheckboxIsDynamicFfbLoadEnabled = false;
                CheckboxIsVibrationLoadEnabled = false;
                CheckboxIsLedLoadEnabled = false;
                CheckboxIsItmLoadEnabled = false;

            }
            else
            {
                IsProfileRecommended = false;

                CheckboxIsTuningMenuLoadEnabled = true;
                CheckboxIsDynamicFfbLoadEnabled = !IsCustomGame;
                CheckboxIsVibrationLoadEnabled = !IsCustomGame;
                CheckboxIsLedLoadEnabled = !IsCustomGame;
                CheckboxIsItmLoadEnabled = true;

                TextboxFileName = SettingsListSelectedItem.SettingListItemFileName;
            }

            // The profile is always checked against the "4.8" format. When the updater returns 0
            // (the OK state), the row's version is recorded as "4.8". Whatever the result, it is
            // stored on the row and in ProfileStatus; for example, a return of -1 leaves the row
            // outdated, and SaveLoadButtonEnabledSet then disables Load.
            string FileNameUpdate = GameSettingsDir + "\\" + SettingsListSelectedItem.SettingListItemFileNameWithExtension;

            string FileVersion = SettingsListSelectedItem.SettingListItemVersion;
            int CurrentProfileState = ProfileUpdater.PWSProfile.Update(FileNameUpdate, FileVersion, "4.8");

            if (CurrentProfileState == 0)
            {
                SettingsListSelectedItem.SettingListItemVersion = "4.8";
            }

            SettingsListSelectedItem.SettingListItemVersionState = CurrentProfileState;

            ProfileStatus = CurrentProfileState;

            // The recommended branch has just set the name box to "New Profile", so this path
            // previews the recommended file for that case. For any other profile it previews the
            // file named in the name box.
            if (TextboxFileName == "New Profile")
            {
                PCUiUserControlTabSaveLoadPreview.Instance.PreviewSet(GameSettingsDir + "\\" + RecommendedProfileNameWithExtension, CurrentProfileState);
            }
            else
            {
                PCUiUserControlTabSaveLoadPreview.Instance.PreviewSet(GameSettingsDir + "\\" + TextboxFileNameWithExtension, CurrentProfileState);
            }

            // Rebuilds the car list and marks the cars bound to this profile, which needs the name
            // box already set above.
            CarsListUpdate();
        }
        else
        {
            // With no selection, the preview is cleared and every load checkbox is disabled. All
            // of them except the tuning menu are also unchecked; the tuning menu keeps its checked
            // state.
            TextboxFileName = "New Profile";
            PCUiUserControlTabSaveLoadPreview.Instance.PreviewClear();

            CheckboxIsDynamicFfbLoadChecked = false;
            CheckboxIsVibrationLoadChecked = false;
            CheckboxIsLedLoadChecked = false;
            CheckboxIsItmLoadChecked = false;

            CheckboxIsTuningMenuLoadEnabled = false;
            CheckboxIsDynamicFfbLoadEnabled = false;
            CheckboxIsVibrationLoadEnabled = false;
            CheckboxIsLedLoadEnabled = false;
            CheckboxIsItmLoadEnabled = false;
        }
        // Runs last so that it sees the new name box text and the version state stored on the row
        // above.
        SaveLoadButtonEnabledSet();
    }

    /// <summary>
    /// The car list is rebuilt first, so icon flags from an earlier profile do not carry over. A
    /// car is marked by matching its name, not its id, against the profile's bound car names, and
    /// only when the selected file equals the name in the box. That holds for ordinary profiles,
    /// but not for the recommended one, whose box reads "New Profile". The bound names list must be
    /// non-null whenever a profile is selected. The final sort moves marked cars to the top.
    /// </summary>
    private void CarsListUpdate()
    {
        CarListBuild();
        foreach (CarListItem carItem in CarList)
        {
            if (SettingsListSelectedItem != null)
            {
                foreach (string CarName in SettingsListSelectedItem.SettingListItemBoundCarsName)
                {
                    if (carItem.CarListItemCarName.ToString() == CarName.ToString())
                    {
                        if (SettingsListSelectedItem.SettingListItemFileNameWithExtension.ToString() == TextboxFileNameWithExtension)
                        {
                            carItem.CarListItemShowIcon = true;
                        }
                    }
                }
            }
        }
        PrivateCarListSort();
    }

    /// <summary>
    /// Read only by PrivateCarListSort, which flags the car whose id equals this value as loaded.
    /// The setter raises no notification. CarListSort sets it to null first, and after that only
    /// items with a null id would match.
    /// </summary>
    string m_CurrentCarId;
    public string CurrentCarId
    {
        get
        {
            return m_CurrentCarId;
        }
        set
        {
            m_CurrentCarId = value;
        }
    }

    public void CarListSort()
    {
        m_CurrentCarId = null;
        PrivateCarListSort();
    }

    /// <summary>
    /// A stable partition: cars with the icon come first, in their existing order, followed by all
    /// the others. For example, [A, B*, C, D*] becomes [B*, D*, A, C]. The loaded flag is only ever
    /// set to true here, never cleared; CarsListUpdate calls this on freshly built items.
    /// </summary>
    private void PrivateCarListSort()
    {
        lock (CarList)
        {
            ObservableCollection<CarListItem> CarListTmp1 = new ObservableCollection<CarListItem>();
            ObservableCollection<CarListItem> CarListTmp2 = new ObservableCollection<CarListItem>();
            ObservableCollection<CarListItem> CarListTmp3 = new ObservableCollection<CarListItem>();

            foreach (CarListItem carListItem in CarList)
            {
                if (carListItem.CarListItemId == m_CurrentCarId)
                {
                    carListItem.CarListItemIsLoaded = true;
                }
                if (carListItem.CarListItemShowIcon == true)
                {
                    CarListTmp1.Add(carListItem);
                }
                else
                {
                    CarListTmp2.Add(carListItem);
                }
            }
            foreach (CarListItem carListItem in CarListTmp1)
            {
                CarListTmp3.Add(carListItem);
            }
            foreach (CarListItem carListItem in CarListTmp2)
            {
                CarListTmp3.Add(carListItem);
            }

            this.CarList = CarListTmp3;
        }
    }

    /// <summary>
    /// These command fields start null and are filled only through the public setters below. Every
    /// place in this class that runs one checks it for null first, so an unassigned command is
    /// silently skipped.
    /// </summary>
    private ICommand m_CommandSaveProfileCarsList;
    private ICommand m_CommandSaveProfileCarsListAdd;
    private ICommand m_CommandSaveProfileCarsListRemove;
    private ICommand m_CommandSaveCustomCarsList;
    private ICommand m_CommandGameSelectionChangedTelemetry;
    private ICommand m_CommandLoad;
    private ICommand m_CommandDelete;
    private ICommand m_CommandImport;
    private ICommand m_CommandExport;
    private ICommand m_CommandSetAsDefault;

    /// <summary>
    /// Plain settable commands. This class neither assigns nor executes them; they exist for the
    /// view to bind to.
    /// </summary>
    public ICommand CommandGameTelemetrySetup { get; set; }
    public ICommand CommandSave { get; set; }
    public ICommand CommandSaveProfileCarsList
    {
        get { return m_CommandSaveProfileCarsList; }
        set { m_CommandSaveProfileCarsList = value; }
    }
    public ICommand CommandSaveProfileCarsListAdd
    {
        get { return m_CommandSaveProfileCarsListAdd; }
        set { m_CommandSaveProfileCarsListAdd = value; }
    }
    public ICommand CommandSaveProfileCarsListRemove
    {
        get { return m_CommandSaveProfileCarsListRemove; }
        set { m_CommandSaveProfileCarsListRemove = value; }
    }
    public ICommand CommandSaveCustomCarsList
    {
        get { return m_CommandSaveCustomCarsList; }
        set { m_CommandSaveCustomCarsList = value; }
    }
    public ICommand CommandGameSelectionChangedTelemetry
    {
        get { return m_CommandGameSelectionChangedTelemetry; }
        set { m_CommandGameSelectionChangedTelemetry = value; }
    }
    public ICommand CommandLoad
    {
        get { return m_CommandLoad; }
        set { m_CommandLoad = value; }
    }
    public ICommand CommandDelete
    {
        get { return m_CommandDelete; }
        set { m_CommandDelete = value; }
    }
    public ICommand CommandImport
    {
        get { return m_CommandImport; }
        set { m_CommandImport = value; }
    }
    public ICommand CommandExport
    {
        get { return m_CommandExport; }
        set { m_CommandExport = value; }
    }
    public ICommand CommandSetAsDefault
    {
        get { return m_CommandSetAsDefault; }
        set { m_CommandSetAsDefault = value; }
    }

    public ICommand CommandGameNativeLedFeatureDisable { get; set; }
    public ICommand CommandGameNativeLedFeatureEnable { get; set; }
    public ICommand CommandGameRecommendedSettings { get; set; }

    private ICommand m_CommandOpenCarList;
    public ICommand CommandOpenCarList
    {
        get
        {
            if (m_CommandOpenCarList == null)
            {
                m_CommandOpenCarList = new PCUiCommandRelay(param => this.PrivateOpenCarList());
            }
            return m_CommandOpenCarList;
        }
    }

    /// <summary>
    /// Toggles the panel and refreshes the bound-car icons on every call, including the call that
    /// closes it.
    /// </summary>
    private void PrivateOpenCarList()
    {
        ListBoxCarVisible = !ListBoxCarVisible;
        CarsListUpdate();
    }

    private ICommand m_CommandCloseCarList;
    public ICommand CommandCloseCarList
    {
        get
        {
            if (m_CommandCloseCarList == null)
            {
                m_CommandCloseCarList = new PCUiCommandRelay(param => this.PrivateCloseCarList());
            }
            return m_CommandCloseCarList;
        }
    }
    private void PrivateCloseCarList()
    {
        ListBoxCarVisible = false;
    }

    private ICommand m_CommandDetectCarInRace;
    public ICommand CommandDetectCarInRace
    {
        get
        {
            if (m_CommandDetectCarInRace == null)
            {
                m_CommandDetectCarInRace = new PCUiCommandRelay(param => this.PrivateCommandDetectCarInRace());
            }
            return m_CommandDetectCarInRace;
        }
    }

    /// <summary>
    /// The game ids go through Convert.ToInt16, so a non-numeric id throws and a value outside the
    /// short range overflows. A non-empty CarId that exactly matches a listed car's id is selected
    /// and bound to the profile at once. If there is no match, the branch for the game id pair
    /// decides what happens next; pairs without a branch do nothing.
    /// </summary>
    private void PrivateCommandDetectCarInRace()
    {
        int MajorId = Convert.ToInt16(GameMajorId);
        int MinorId = Convert.ToInt16(GameMinorId);

        foreach (CarListItem carListItem in CarList)
        {
            if ((CarId != "") && (carListItem.CarListItemId == CarId))
            {
                CarListSelectedItem = carListItem;
                PrivateAddCarToProfile();
                return;
            }
        }
        if ((MajorId == 0) && (MinorId == 0))//ACE
        {
            PrivateCarDetectedNotOnList();

        }
        else if ((MajorId == 1) && (MinorId == 1))//AMS2
        {
            PrivateCarDetectedNotOnList();
        }
        else if ((MajorId == 11) && (MinorId == 1))//rF2
        {
            // For this pair only, the long id is normalised by filterContent and matched a second
            // time before the method falls back to treating the car as unlisted. A null CarIdLong
            // would throw in Regex.Replace; it starts as "".
            string CarIdString = filterContent(CarIdLong);
            foreach (CarListItem carListItem in CarList)
            {
                if ((CarIdString != "") && (carListItem.CarListItemId == CarIdString))
                {
                    CarListSelectedItem = carListItem;
                    PrivateAddCarToProfile();
                    return;
                }
            }
            PrivateCarDetectedNotOnList();
        }

    }
    /// <summary>
    /// Replaces each of the characters ~ # % &amp; * { } ( ) / : &lt; &gt; ? | " and - with a
    /// space, then removes every run of whitespace. For example, "Car-A (2020)" becomes "Car A
    /// 2020 " and then "CarA2020". Periods, commas and underscores are kept, so "GT3_v1.2" passes
    /// through unchanged.
    /// </summary>
    static string filterContent(string content)
    {
        string pattern = @"[\~#%&*{}()/:<>?|""-]";
        string replacement = " ";
        Regex rgx = new Regex(pattern);
        string result = rgx.Replace(content, replacement);
        result = Regex.Replace(result, @"\s+", "");
        return result;
    }

    /// <summary>
    /// Runs the custom-car save command, if one is assigned, and then rebuilds the car list so that
    /// whatever that command stored is read back and shown with current bound-car icons.
    /// </summary>
    private void PrivateCarDetectedNotOnList()
    {
        ICommand comand = PCUiUserControlTabSaveLoad.Instance.CommandSaveCustomCarsList;
        if (comand != null)
        {
            comand.Execute(null);
        }
        CarsListUpdate();
    }


    private ICommand m_CommandSetAsCarDefault;
    public ICommand CommandSetAsCarDefault
    {
        get
        {
            if (m_CommandSetAsCarDefault == null)
            {
                m_CommandSetAsCarDefault = new PCUiCommandRelay(param => this.PrivateSetCarDefault());
            }
            return m_CommandSetAsCarDefault;
        }
    }

    private ICommand m_CommandAddCarToProfile;
    public ICommand CommandAddCarToProfile
    {
        get
        {
            if (m_CommandAddCarToProfile == null)
            {
                m_CommandAddCarToProfile = new PCUiCommandRelay(param => this.PrivateAddCarToProfile());
            }
            return m_CommandAddCarToProfile;
        }
    }

    private ICommand m_CommandRemoveCarFromProfile;
    public ICommand CommandRemoveCarFromProfile
    {
        get
        {
            if (m_CommandRemoveCarFromProfile == null)
            {
                m_CommandRemoveCarFromProfile = new PCUiCommandRelay(param => this.PrivateRemoveCarToProfile());
            }
            return m_CommandRemoveCarFromProfile;
        }
    }

    /// <summary>
    /// Unlike adding a car, this does not require a selected profile. The selected entry itself is
    /// appended, and its icon flag is set on that same object, so the list entry carries the flag
    /// when the save command runs.
    /// </summary>
    private void PrivateSetCarDefault()
    {
        ProfileListItem profileCarListItem = ProfileListSelectedItem;
        ProfileCarList.Add(profileCarListItem);
        profileCarListItem.ProfileListItemShowIcon = true;
        ICommand comand = PCUiUserControlTabSaveLoad.Instance.CommandSaveProfileCarsList;
        if (comand != null)
        {
            comand.Execute(null);
        }
    }

    /// <summary>
    /// Does nothing when no profile is selected. Adding the same entry twice puts two references in
    /// the list, because ObservableCollection does not reject duplicates. The flag is set on the
    /// inserted object before the add command runs, so the command sees it set.
    /// </summary>
    private void PrivateAddCarToProfile()
    {
        if (SettingsListSelectedItem == null) { return; }

        ProfileListItem profileCarListItem = ProfileListSelectedItem;
        ProfileCarList.Add(profileCarListItem);
        string ProfileStr = SettingsListSelectedItem.SettingListItemFileName;

        profileCarListItem.ProfileListItemShowIcon = true;
        ICommand comand = PCUiUserControlTabSaveLoad.Instance.CommandSaveProfileCarsListAdd;
        if (comand != null)
        {
            comand.Execute(null);
        }
    }

    private void PrivateRemoveCarToProfile()
    {
        // Nothing is unbound without a selected profile.
        if (SettingsListSelectedItem == null) { return; }

        ProfileListItem profileCarListItem = ProfileListSelectedItem;
        // Remove takes out only the first occurrence, and it returns false without throwing when
        // the entry is absent; the flag is cleared and the remove command runs in either case.
        ProfileCarList.Remove(profileCarListItem);
        string ProfileStr = SettingsListSelectedItem.SettingListItemFileName;

        profileCarListItem.ProfileListItemShowIcon = false;
        ICommand comand = PCUiUserControlTabSaveLoad.Instance.CommandSaveProfileCarsListRemove;
        if (comand != null)
        {
            comand.Execute(null);
        }
    }

    private bool m_ListBoxCarVisible = false;
    public bool ListBoxCarVisible
    {
        get
        {
            return m_ListBoxCarVisible;
        }
        set
        {
            m_ListBoxCarVisible = value;
            OnPropertyChanged("ListBoxCarVisible"); // Make sure that the property name matches the property you are referring to.
        }
    }

    /// <summary>
    /// Set by ProfileToCarListBuild: false for any game id pair that has no profile-to-car branch
    /// there, true for one that has.
    /// </summary>
    private bool m_ButtonCarListVisible = false;
    public bool ButtonCarListVisible
    {
        get
        {
            return m_ButtonCarListVisible;
        }
        set
        {
            m_ButtonCarListVisible = value;
            OnPropertyChanged("ButtonCarListVisible"); // Make sure that the property name matches the property you are referring to.
        }
    }

    /// <summary>
    /// Load, Save, Delete and Set Default are recomputed together by SaveLoadButtonEnabledSet, so
    /// setting one of them directly lasts only until that method runs again.
    /// </summary>
    private bool m_ButtonLoadEnabled = false;
    public bool ButtonLoadEnabled
    {
        get
        {
            return m_ButtonLoadEnabled;
        }
        set
        {
            m_ButtonLoadEnabled = value;
            OnPropertyChanged("ButtonLoadEnabled"); // Make sure that the property name matches the property you are referring to.
        }
    }

    private bool m_ButtonSaveEnabled = false;
    public bool ButtonSaveEnabled
    {
        get
        {
            return m_ButtonSaveEnabled;
        }
        set
        {
            m_ButtonSaveEnabled = value;
            OnPropertyChanged("ButtonSaveEnabled"); // Make sure that the property name matches the property you are referring to.
        }
    }

    private bool m_ButtonDeleteEnabled = false;
    public bool ButtonDeleteEnabled
    {
        get
        {
            return m_ButtonDeleteEnabled;
        }
        set
        {
            m_ButtonDeleteEnabled = value;
            OnPropertyChanged("ButtonDeleteEnabled"); // Make sure that the property name matches the property you are referring to.
        }
    }

    private bool m_ButtonGameSettingsEnabled = false;
    public bool ButtonGameSettingsEnabled
    {
        get
        {
            return m_ButtonGameSettingsEnabled;
        }
        set
        {
            m_ButtonGameSettingsEnabled = value;
            OnPropertyChanged("ButtonGameSettingsEnabled"); // Make sure that the property name matches the property you are referring to.
        }
    }

    private bool m_ButtonRecommendedSettingsEnabled = false;
    public bool ButtonRecommendedSettingsEnabled
    {
        get
        {
            return m_ButtonRecommendedSettingsEnabled;
        }
        set
        {
            m_ButtonRecommendedSettingsEnabled = value;
            OnPropertyChanged("ButtonRecommendedSettingsEnabled"); // Make sure that the property name matches the property you are referring to.
        }
    }

    private bool m_ButtonSetDefaultEnabled = false;
    public bool ButtonSetDefaultEnabled
    {
        get
        {
            return m_ButtonSetDefaultEnabled;
        }
        set
        {
            m_ButtonSetDefaultEnabled = value;
            OnPropertyChanged("ButtonSetDefaultEnabled"); // Make sure that the property name matches the property you are referring to.
        }
    }

    private bool m_ButtonDetectCarEnabled = false;
    public bool ButtonDetectCarEnabled
    {
        get
        {
            return m_ButtonDetectCarEnabled;
        }
        set
        {
            m_ButtonDetectCarEnabled = value;
            OnPropertyChanged("ButtonDetectCarEnabled"); // Make sure that the property name matches the property you are referring to.
        }
    }

    /// <summary>
    /// Add and Remove are set by CarsListSelectionChanged, and Add is also forced off after each
    /// profile selection.
    /// </summary>
    private bool m_ButtonRemoveCarEnabled = false;
    public bool ButtonRemoveCarEnabled
    {
        get
        {
            return m_ButtonRemoveCarEnabled;
        }
        set
        {
            m_ButtonRemoveCarEnabled = value;
            OnPropertyChanged("ButtonRemoveCarEnabled"); // Make sure that the property name matches the property you are referring to.
        }
    }

    private bool m_ButtonAddCarEnabled = false;
    public bool ButtonAddCarEnabled
    {
        get
        {
            return m_ButtonAddCarEnabled;
        }
        set
        {
            m_ButtonAddCarEnabled = value;
            OnPropertyChanged("ButtonAddCarEnabled"); // Make sure that the property name matches the property you are referring to.
        }
    }
    #endregion

    /// <summary>
    /// Save-side checkbox state for five categories. The checked values come from
    /// PrivateSaveCheckBoxUpdateForCustomGame. The enabled values come first from that method and
    /// are then overridden by SaveCheckboxEnabledWheelUpdate according to the connected device.
    /// </summary>
    private bool m_CheckboxIsTuningMenuSaveChecked = false;
    private bool m_CheckboxIsDynamicFfbSaveChecked = false;
    private bool m_CheckboxIsVibrationSaveChecked = false;
    private bool m_CheckboxIsLedSaveChecked = false;
    private bool m_CheckboxIsItmSaveChecked = false;
    private bool m_CheckboxIsTuningMenuSaveEnabled = false;
    private bool m_CheckboxIsDynamicFfbSaveEnabled = false;
    private bool m_CheckboxIsVibrationSaveEnabled = false;
    private bool m_CheckboxIsLedSaveEnabled = false;
    private bool m_CheckboxIsItmSaveEnabled = false;

    public bool CheckboxIsTuningMenuSaveChecked
    {
        get
        {
            return m_CheckboxIsTuningMenuSaveChecked;
        }
        set
        {
            m_CheckboxIsTuningMenuSaveChecked = value;
            OnPropertyChanged("CheckboxIsTuningMenuSaveChecked"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public bool CheckboxIsDynamicFfbSaveChecked
    {
        get
        {
            return m_CheckboxIsDynamicFfbSaveChecked;
        }
        set
        {
            m_CheckboxIsDynamicFfbSaveChecked = value;
            OnPropertyChanged("CheckboxIsDynamicFfbSaveChecked"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public bool CheckboxIsVibrationSaveChecked
    {
        get
        {
            return m_CheckboxIsVibrationSaveChecked;
        }
        set
        {
            m_CheckboxIsVibrationSaveChecked = value;
            OnPropertyChanged("CheckboxIsVibrationSaveChecked"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public bool CheckboxIsLedSaveChecked
    {
        get
        {
            return m_CheckboxIsLedSaveChecked;
        }
        set
        {
            m_CheckboxIsLedSaveChecked = value;
            OnPropertyChanged("CheckboxIsLedSaveChecked"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public bool CheckboxIsItmSaveChecked
    {
        get
        {
            return m_CheckboxIsItmSaveChecked;
        }
        set
        {
            m_CheckboxIsItmSaveChecked = value;
            OnPropertyChanged("CheckboxIsItmSaveChecked"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public bool CheckboxIsTuningMenuSaveEnabled
    {
        get
        {
            return m_CheckboxIsTuningMenuSaveEnabled;
        }
        set
        {
            m_CheckboxIsTuningMenuSaveEnabled = value;
            OnPropertyChanged("CheckboxIsTuningMenuSaveEnabled"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public bool CheckboxIsDynamicFfbSaveEnabled
    {
        get
        {
            return m_CheckboxIsDynamicFfbSaveEnabled;
        }
        set
        {
            m_CheckboxIsDynamicFfbSaveEnabled = value;
            OnPropertyChanged("CheckboxIsDynamicFfbSaveEnabled"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public bool CheckboxIsVibrationSaveEnabled
    {
        get
        {
            return m_CheckboxIsVibrationSaveEnabled;
        }
        set
        {
            m_CheckboxIsVibrationSaveEnabled = value;
            OnPropertyChanged("CheckboxIsVibrationSaveEnabled"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public bool CheckboxIsLedSaveEnabled
    {
        get
        {
            return m_CheckboxIsLedSaveEnabled;
        }
        set
        {
            m_CheckboxIsLedSaveEnabled = value;
            OnPropertyChanged("CheckboxIsLedSaveEnabled"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public bool CheckboxIsItmSaveEnabled
    {
        get
        {
            return m_CheckboxIsItmSaveEnabled;
        }
        set
        {
            m_CheckboxIsItmSaveEnabled = value;
            OnPropertyChanged("CheckboxIsItmSaveEnabled"); // Make sure that the property name matches the property you are referring to.
        }
    }

    /// <summary>
    /// Load-side checkbox state for the same five categories, set by
    /// PrivateLoadCheckboxUpdateForCustomGame when a game's profiles are listed, and again by
    /// ProfileSelectionChanged whenever the selected profile changes.
    /// </summary>
    private bool m_CheckboxIsTuningMenuLoadChecked = false;
    private bool m_CheckboxIsDynamicFfbLoadChecked = false;
    private bool m_CheckboxIsVibrationLoadChecked = false;
    private bool m_CheckboxIsLedLoadChecked = false;
    private bool m_CheckboxIsItmLoadChecked = false;
    private bool m_CheckboxIsTuningMenuLoadEnabled = false;
    private bool m_CheckboxIsDynamicFfbLoadEnabled = false;
    private bool m_CheckboxIsVibrationLoadEnabled = false;
    private bool m_CheckboxIsLedLoadEnabled = false;
    private bool m_CheckboxIsItmLoadEnabled = false;
    public bool CheckboxIsTuningMenuLoadChecked
    {
        get
        {
            return m_CheckboxIsTuningMenuLoadChecked;
        }
        set
        {
            m_CheckboxIsTuningMenuLoadChecked = value;
            OnPropertyChanged("CheckboxIsTuningMenuLoadChecked"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public bool CheckboxIsDynamicFfbLoadChecked
    {
        get
        {
            return m_CheckboxIsDynamicFfbLoadChecked;
        }
        set
        {
            m_CheckboxIsDynamicFfbLoadChecked = value;
            OnPropertyChanged("CheckboxIsDynamicFfbLoadChecked"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public bool CheckboxIsVibrationLoadChecked
    {
        get
        {
            return m_CheckboxIsVibrationLoadChecked;
        }
        set
        {
            m_CheckboxIsVibrationLoadChecked = value;
            OnPropertyChanged("CheckboxIsVibrationLoadChecked"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public bool CheckboxIsLedLoadChecked
    {
        get
        {
            return m_CheckboxIsLedLoadChecked;
        }
        set
        {
            m_CheckboxIsLedLoadChecked = value;
            OnPropertyChanged("CheckboxIsLedLoadChecked"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public bool CheckboxIsItmLoadChecked
    {
        get
        {
            return m_CheckboxIsItmLoadChecked;
        }
        set
        {
            m_CheckboxIsItmLoadChecked = value;
            OnPropertyChanged("CheckboxIsItmLoadChecked"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public bool CheckboxIsTuningMenuLoadEnabled
    {
        get
        {
            return m_CheckboxIsTuningMenuLoadEnabled;
        }
        set
        {
            m_CheckboxIsTuningMenuLoadEnabled = value;
            OnPropertyChanged("CheckboxIsTuningMenuLoadEnabled"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public bool CheckboxIsDynamicFfbLoadEnabled
    {
        get
        {
            return m_CheckboxIsDynamicFfbLoadEnabled;
        }
        set
        {
            m_CheckboxIsDynamicFfbLoadEnabled = value;
            OnPropertyChanged("CheckboxIsDynamicFfbLoadEnabled"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public bool CheckboxIsVibrationLoadEnabled
    {
        get
        {
            return m_CheckboxIsVibrationLoadEnabled;
        }
        set
        {
            m_CheckboxIsVibrationLoadEnabled = value;
            OnPropertyChanged("CheckboxIsVibrationLoadEnabled"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public bool CheckboxIsLedLoadEnabled
    {
        get
        {
            return m_CheckboxIsLedLoadEnabled;
        }
        set
        {
            m_CheckboxIsLedLoadEnabled = value;
            OnPropertyChanged("CheckboxIsLedLoadEnabled"); // Make sure that the property name matches the property you are referring to.
        }
    }

    public bool CheckboxIsItmLoadEnabled
    {
        get
        {
            return m_CheckboxIsItmLoadEnabled;
        }
        set
        {
            m_CheckboxIsItmLoadEnabled = value;
            OnPropertyChanged("CheckboxIsItmLoadEnabled"); // Make sure that the property name matches the property you are referring to.
        }
    }

    private bool m_IsAutoSetupAvailable = false;
    public bool IsAutoSetupAvailable
    {
        get { return m_IsAutoSetupAvailable; }
        set
        {
            m_IsAutoSetupAvailable = value;
            OnPropertyChanged("IsAutoSetupAvailable");
        }
    }

    private bool m_DialogProfileAlreadyExistsDoForAll = false;
    public bool DialogProfileAlreadyExistsDoForAll
    {
        get { return m_DialogProfileAlreadyExistsDoForAll; }
        set
        {
            m_DialogProfileAlreadyExistsDoForAll = value;
            OnPropertyChanged("DialogProfileAlreadyExistsDoForAll");
        }
    }

    private bool m_DialogCarProfileRelationAssignNew = false;
    public bool DialogCarProfileRelationAssignNew
    {
        get { return m_DialogCarProfileRelationAssignNew; }
        set
        {
            m_DialogCarProfileRelationAssignNew = value;
            OnPropertyChanged("DialogCarProfileRelationAssignNew");
        }
    }

    private bool m_DialogProfileInUse = false;
    public bool DialogProfileInUse
    {
        get { return m_DialogProfileInUse; }
        set
        {
            m_DialogProfileInUse = value;
            OnPropertyChanged("DialogProfileInUse");
        }
    }


    /// <summary>
    /// Holds a dialog instance together with change notification; this class only stores these
    /// dialogs and never creates or shows them.
    /// </summary>
    private CustomDialog m_CustomDialogDeviceMismatch;
    public CustomDialog CustomDialogDeviceMismatch
    {
        get { return m_CustomDialogDeviceMismatch; }
        set
        {
            m_CustomDialogDeviceMismatch = value;
            OnPropertyChanged("CustomDialogDeviceMismatch");
        }
    }

    private CustomDialog m_CustomDialogProfileAlreadyExists;
    public CustomDialog CustomDialogProfileAlreadyExists
    {
        get { return m_CustomDialogProfileAlreadyExists; }
        set
        {
            m_CustomDialogProfileAlreadyExists = value;
            OnPropertyChanged("CustomDialogProfileAlreadyExists");
        }
    }

    private CustomDialog m_CustomDialogCarProfileRelation;
    public CustomDialog CustomDialogCarProfileRelation
    {
        get { return m_CustomDialogCarProfileRelation; }
        set
        {
            m_CustomDialogCarProfileRelation = value;
            OnPropertyChanged("CustomDialogCarProfileRelation");
        }
    }

    private CustomDialog m_CustomDialogProfileInUse;
    public CustomDialog CustomDialogProfileInUse
    {
        get { return m_CustomDialogProfileInUse; }
        set
        {
            m_CustomDialogProfileInUse = value;
            OnPropertyChanged("CustomDialogProfileInUse");
        }
    }

    private CustomDialog m_CustomDialogProfileAddCustom;
    public CustomDialog CustomDialogProfileAddCustom
    {
        get { return m_CustomDialogProfileAddCustom; }
        set
        {
            m_CustomDialogProfileAddCustom = value;
            OnPropertyChanged("CustomDialogProfileAddCustom");
        }
    }

    private bool m_DialogCustomCarNew = false;
    public bool DialogCustomCarNew
    {
        get { return m_DialogCustomCarNew; }
        set
        {
            m_DialogCustomCarNew = value;
            OnPropertyChanged("DialogCustomCarNew");
        }
    }

    /// <summary>
    /// Starts with the button text "Detect custom car" until it is given a new value.
    /// </summary>
    private string m_CurrentCar = "Detect custom car";
    public string CurrentCar
    {
        get
        {
            return m_CurrentCar;
        }
        set
        {
            m_CurrentCar = value;
            OnPropertyChanged("CurrentCar");
        }
    }

    private string m_CurrentCarName;
    public string CurrentCarName
    {
        get
        {
            return m_CurrentCarName;
        }
        set
        {
            m_CurrentCarName = value;
            OnPropertyChanged("CurrentCarName");
        }
    }

    private bool m_ShowBoundIcon = false;
    public bool ShowBoundIcon
    {
        get
        {
            return m_ShowBoundIcon;
        }
        set
        {
            m_ShowBoundIcon = value;
            OnPropertyChanged("ShowBoundIcon");
        }
    }

    /// <summary>
    /// A plain row with no change notification. The id is the key and the name is the value of the
    /// game config dictionary it was built from. ShowIcon marks a car bound to the selected
    /// profile, and IsLoaded marks the car whose id equals CurrentCarId.
    /// </summary>
    public class CarListItem
    {
        public CarListItem() { }
        public CarListItem(string id, string carName, bool showIcon = false, bool carListItemIsLoaded = false)
        {
            CarListItemId = id;
            CarListItemCarName = carName;
            CarListItemShowIcon = showIcon;
            CarListItemIsLoaded = carListItemIsLoaded;
        }
        public string CarListItemId { get; set; }
        public string CarListItemCarName { get; set; }
        public bool CarListItemShowIcon { get; set; }
        public bool CarListItemIsLoaded { get; set; }
    }

    /// <summary>
    /// One profile-to-car binding, built from a key and value of the game config by
    /// ProfileToCarListBuild. Only ShowIcon changes after construction, and that change raises no
    /// notification.
    /// </summary>
    public class ProfileListItem
    {
        public ProfileListItem() { }
        public ProfileListItem(string Id, string ProfileName, bool ShowIcon = false)
        {
            ProfileListItemId = Id;
            ProfileListItemProfileName = ProfileName;
            ProfileListItemShowIcon = ShowIcon;
        }
        public string ProfileListItemId { get; set; }
        public string ProfileListItemProfileName { get; set; }
        public bool ProfileListItemShowIcon { get; set; }
    }

    /// <summary>
    /// Carries a binding together with its profile and car names; the constructor copies its four
    /// arguments one to one.
    /// </summary>
    public class ProfileCarListItem
    {
        public ProfileCarListItem() { }
        public ProfileCarListItem(string Id, string ProfileName, string CarName, bool ShowIcon = false)
        {
            ProfileCarListItemId = Id;
            ProfileCarListItemProfileName = ProfileName;
            ProfileCarListItemCarName = CarName;
            ProfileCarListItemShowIcon = ShowIcon;
        }
        public string ProfileCarListItemId { get; set; }
        public string ProfileCarListItemProfileName { get; set; }
        public string ProfileCarListItemCarName { get; set; }
        public bool ProfileCarListItemShowIcon { get; set; }
    }

    #region Methods
    /// ///////////////////////////////// M E T H O D S  ////////////////////////////////////////////
    public void ProfileListBuild(string SettingFileName = "")
    {
        // The collection is cleared and each row inserted through Dispatcher.Invoke, which waits
        // for the UI thread, so this method can be called off the UI thread while the bound
        // collection is still changed only on that thread.
        Application.Current.Dispatcher.Invoke(new Action(() =>
        {
            SettingsList.Clear();
        }));

        // The ids are copied before anything reads GameSettingsDir or DefaultSettingGet, because
        // both depend on them.
        GameMajorId = GameListSelectedItem.GameListItemMajorId;
        GameMinorId = GameListSelectedItem.GameListItemMinorId;
        IsCustomGame = GameListSelectedItem.IsCustomGame;

        // This runs before SaveCheckboxEnabledWheelUpdate. For vibration, LED and dynamic FFB, the
        // device-based result, which already includes the custom-game flag, sets the final state.
        PrivateSaveCheckBoxUpdateForCustomGame();
        SaveCheckboxEnabledWheelUpdate();
        PrivateLoadCheckboxUpdateForCustomGame();

        // The game's default profile name is compared with each file's full name, extension
        // included, to flag the default row.
        string strDefaultSetting = DefaultSettingGet();
        List<PCXmlFileWheelSettings.FileWheelSetting> myList = PCXmlFileWheelSettings.PwsFilesGet(GameSettingsDir, GameMajorId, GameMinorId);

        int ProfileListCount = 0;
        // Reset before the scan so that a game without a recommended file does not keep the name
        // from the previous game.
        RecommendedProfileName = "";

        foreach (PCXmlFileWheelSettings.FileWheelSetting FileWheelSettingItem in myList)
        {
            SettingListItem Item = new SettingListItem();

            Item.SettingListItemFileName = Path.GetFileNameWithoutExtension(FileWheelSettingItem.Name);
            Item.SettingListItemFileNameWithExtension = FileWheelSettingItem.Name;
            Item.SettingListItemDate = FileWheelSettingItem.Date;
            Item.SettingListItemMajorId = FileWheelSettingItem.MajorId;
            Item.SettingListItemMinorId = FileWheelSettingItem.MinorId;
            Item.SettingListItemIsDefault = FileWheelSettingItem.Name == strDefaultSetting ? true : false;
            Item.SettingListItemVersion = FileWheelSettingItem.Version;
            Item.SettingListItemIsRecommended = FileWheelSettingItem.IsRecommendedProfile;
            Item.SettingListItemIsLoaded = (ActiveProfileName == FileWheelSettingItem.Name) ? true : false;
            Item.SettingListItemIsProfileBoundToCar = FileWheelSettingItem.IsProfileBoundToCar;
            Item.SettingListItemBoundCarsId = FileWheelSettingItem.BoundCarsId;
            Item.SettingListItemBoundCarsName = FileWheelSettingItem.BoundCarsName;

            // If several files are flagged as recommended, the last one found wins here, and it is
            // also the last one inserted at the top.
            if (FileWheelSettingItem.IsRecommendedProfile == true)
            {
                RecommendedProfileName = Item.SettingListItemFileName;
            }

            // The requested name is compared without the extension. The row is selected before it
            // is added to the list; a name that matches no file leaves SettingsListSelectedItem as
            // it was.
            if (SettingFileName == Item.SettingListItemFileName)
            {
                SettingsListSelectedItem = Item;
            }

            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (FileWheelSettingItem.IsRecommendedProfile == true)
                {
                    // The recommended file always goes to index 0. For example, files A, R, B with
                    // R recommended give the list [R, A, B].
                    SettingsList.Insert(0, Item);
                }
                else
                {
                    SettingsList.Add(Item);
                }
            }));
            ProfileListCount++;
        }

        // no profiles available
        if (SettingsList.Count == 0)
        {
            SettingsListSelectedItem = null;
        }

        // choose first one on the list if nothing else is found and there are still profiles available
        if ((SettingsList.Count > 0) && (SettingFileName == ""))
        {
            SettingsListSelectedItem = SettingsList[0];
        }
        return;
    }

    /// <summary>
    /// If Selected carries the same title as the current game, the current game is not reselected;
    /// instead the first game that is enabled, visible and not a separator is chosen. For example,
    /// current "X" with Selected "X" moves to the first such game. In every other case the game
    /// titled "X" is looked up again, and nothing changes if that title is gone. Change
    /// notification is raised twice, once by the setter and once by the explicit call.
    /// </summary>
    public void GameListBuild(PCUiUserControlListboxGames.GameListItem Selected)
    {
        bool bSelected = true;
        string strTitle = GameListSelectedItem.GameListItemTitle;

        m_GameList = PCUiUserControlListboxGames.Instance.GameList;
        OnPropertyChanged("GameList");

        if ((Selected != null) && (strTitle == Selected.GameListItemTitle))
        {
            bSelected = false;
        }

        foreach (PCUiUserControlListboxGames.GameListItem GameItem in m_GameList)
        {
            if ((bSelected && (GameItem.GameListItemTitle == strTitle)) ||
                    (!bSelected && GameItem.GameListItemIsEnabled && (GameItem.GameListItemIsHidden == Visibility.Visible) && !GameItem.IsSeparator))
            {
                GameListSelectedItem = GameItem;
                OnPropertyChanged("GameListSelectedItem");
                return;
            }
        }
    }

    #region G A M E I N F O R M A T I O N
    /// <summary>
    /// Each game id pair that has a branch fills the lists from PCXmlFileGameConfig; any other pair
    /// ends with two empty lists. Each branch copies the dictionary into a SortedDictionary, so
    /// entries come in key order, and then sorts them by car name. Because LINQ ordering is stable,
    /// cars with the same name keep their key order. Both collections are replaced at the end,
    /// inside the lock on the collection that was current at entry.
    /// </summary>
    public void CarListBuild()
    {
        lock (CarList)
        {
            ObservableCollection<CarListItem> tmpCarList = new ObservableCollection<CarListItem>();
            ObservableCollection<CarListItem> tmpCarListCustom = new ObservableCollection<CarListItem>();
            PCXmlFileGameConfig GameConfig = new PCXmlFileGameConfig();

            if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 0 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 0) // AC Evo
            {
                // In the branches that have custom cars, the custom cars are read twice. They are
                // kept separately for CarListCustom, and they are also passed to the overload that
                // takes the built-in dictionary; that overload's result becomes the main list. The
                // two lists are sorted independently.
                SortedDictionary<string, string> CarSort = new SortedDictionary<string, string>(GameConfig.AssettoCorsaCarListGet());
                SortedDictionary<string, string> CarSortCustom = new SortedDictionary<string, string>(GameConfig.AssettoCorsaCustomCarListGet());
                CarSort = GameConfig.AssettoCorsaCustomCarListGet(CarSort);
                var items1 = from entry in CarSort orderby entry.Value select entry;
                var items2 = from entry in CarSortCustom orderby entry.Value select entry;
                foreach (KeyValuePair<string, string> pair in items1)
                {
                    tmpCarList.Add(new CarListItem(pair.Key.ToString(), pair.Value.ToString()));
                }
                foreach (KeyValuePair<string, string> pair in items2)
                {
                    tmpCarListCustom.Add(new CarListItem(pair.Key.ToString(), pair.Value.ToString()));
                }

            }

            if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 0 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 1) // ACC
            {
                SortedDictionary<string, string> CarSortN = new SortedDictionary<string, string>(GameConfig.AssettoCorsaCompetizioneCarListGet());
                var items = from entry in CarSortN orderby entry.Value select entry;
                foreach (KeyValuePair<string, string> pair in items)
                {
                    tmpCarList.Add(new CarListItem(pair.Key.ToString(), pair.Value.ToString()));
                }
            }

            if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 1 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 1) // AMS2
            {
                SortedDictionary<string, string> CarSort = new SortedDictionary<string, string>(GameConfig.AMS2CarListGet());
                SortedDictionary<string, string> CarSortCustom = new SortedDictionary<string, string>(GameConfig.AMS2CustomCarListGet());
                CarSort = GameConfig.AMS2CustomCarListGet(CarSort);
                var items1 = from entry in CarSort orderby entry.Value select entry;
                var items2 = from entry in CarSortCustom orderby entry.Value select entry;
                foreach (KeyValuePair<string, string> pair in items1)
                {
                    tmpCarList.Add(new CarListItem(pair.Key.ToString(), pair.Value.ToString()));
                }
                foreach (KeyValuePair<string, string> pair in items2)
                {
                    tmpCarListCustom.Add(new CarListItem(pair.Key.ToString(), pair.Value.ToString()));
                }

            }

            if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 4 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 7) // Formula 1
            {
                SortedDictionary<string, string> CarSort = new SortedDictionary<string, string>(GameConfig.F1_2021CarListGet());
                var items = from entry in CarSort orderby entry.Value select entry;
                foreach (KeyValuePair<string, string> pair in items)
                {
                    tmpCarList.Add(new CarListItem(pair.Key.ToString(), pair.Value.ToString()));
                }
            }

            if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 4 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 8) // Formula 1 22
            {
                SortedDictionary<string, string> CarSort = new SortedDictionary<string, string>(GameConfig.F1_22CarListGet());
                var items = from entry in CarSort orderby entry.Value select entry;
                foreach (KeyValuePair<string, string> pair in items)
                {
                    tmpCarList.Add(new CarListItem(pair.Key.ToString(), pair.Value.ToString()));
                }
            }

            if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 4 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 9) // Formula 1 23
            {
                SortedDictionary<string, string> CarSort = new SortedDictionary<string, string>(GameConfig.F1_23CarListGet());
                var items = from entry in CarSort orderby entry.Value select entry;
                foreach (KeyValuePair<string, string> pair in items)
                {
                    tmpCarList.Add(new CarListItem(pair.Key.ToString(), pair.Value.ToString()));
                }
            }

            if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 4 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 10) // Formula 1 24
            {
                SortedDictionary<string, string> CarSort = new SortedDictionary<string, string>(GameConfig.F1_24CarListGet());
                var items = from entry in CarSort orderby entry.Value select entry;
                foreach (KeyValuePair<string, string> pair in items)
                {
                    tmpCarList.Add(new CarListItem(pair.Key.ToString(), pair.Value.ToString()));
                }
            }

            if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 4 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 11) // Formula 1 25
            {
                SortedDictionary<string, string> CarSort = new SortedDictionary<string, string>(GameConfig.F1_25CarListGet());
                var items = from entry in CarSort orderby entry.Value select entry;
                foreach (KeyValuePair<string, string> pair in items)
                {
                    tmpCarList.Add(new CarListItem(pair.Key.ToString(), pair.Value.ToString()));
                }
            }

            if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 5 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 0) // iRacing
            {
                SortedDictionary<string, string> CarSort = new SortedDictionary<string, string>(GameConfig.iRacingCarListGet());
                var items = from entry in CarSort orderby entry.Value select entry;
                foreach (KeyValuePair<string, string> pair in items)
                {
                    // Two passes over the same name-ordered sequence list every car whose name
                    // lacks "[Legacy]" first, then those that contain it. For example, "B", "A
                    // [Legacy]", "C" come out as "B", "C", "A [Legacy]".
                    if (pair.Value.Contains("[Legacy]") == false)
                    {
                        tmpCarList.Add(new CarListItem(pair.Key.ToString(), pair.Value.ToString()));
                    }
                }
                foreach (KeyValuePair<string, string> pair in items)
                {
                    if (pair.Value.Contains("[Legacy]") == true)
                    {
                        tmpCarList.Add(new CarListItem(pair.Key.ToString(), pair.Value.ToString()));
                    }
                }
            }

            if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 10 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 0) // R3E
            {
                SortedDictionary<string, string> CarSort = new SortedDictionary<string, string>(GameConfig.R3ECarListGet());
                var items = from entry in CarSort orderby entry.Value select entry;
                foreach (KeyValuePair<string, string> pair in items)
                {
                    tmpCarList.Add(new CarListItem(pair.Key.ToString(), pair.Value.ToString()));
                }
            }

            if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 11 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 1) // rFactor2
            {
                SortedDictionary<string, string> CarSort = new SortedDictionary<string, string>(GameConfig.rF2CarListGet());
                SortedDictionary<string, string> CarSortCustom = new SortedDictionary<string, string>(GameConfig.rF2CustomCarListGet());
                CarSort = GameConfig.rF2CustomCarListGet(CarSort);
                var items1 = from entry in CarSort orderby entry.Value select entry;
                var items2 = from entry in CarSortCustom orderby entry.Value select entry;
                foreach (KeyValuePair<string, string> pair in items1)
                {
                    tmpCarList.Add(new CarListItem(pair.Key.ToString(), pair.Value.ToString()));
                }
                foreach (KeyValuePair<string, string> pair in items2)
                {
                    tmpCarListCustom.Add(new CarListItem(pair.Key.ToString(), pair.Value.ToString()));
                }
            }

            if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 11 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 2) // Le Mans Ultimate
            {
                SortedDictionary<string, string> CarSort = new SortedDictionary<string, string>(GameConfig.LMUCarListGet());
                var items = from entry in CarSort orderby entry.Value select entry;
                foreach (KeyValuePair<string, string> pair in items)
                {
                    tmpCarList.Add(new CarListItem(pair.Key.ToString(), pair.Value.ToString()));
                }
            }
            if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 16 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 0) // WRC23
            {
                SortedDictionary<string, string> CarSort = new SortedDictionary<string, string>(GameConfig.WRC23CarListGet());
                var items = from entry in CarSort orderby entry.Value select entry;
                foreach (KeyValuePair<string, string> pair in items)
                {
                    tmpCarList.Add(new CarListItem(pair.Key.ToString(), pair.Value.ToString()));
                }
            }
            if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 17 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 0) // Forza Motorsport
            {
                SortedDictionary<string, string> CarSort = new SortedDictionary<string, string>(GameConfig.FMCarListGet());
                var items = from entry in CarSort orderby entry.Value select entry;
                foreach (KeyValuePair<string, string> pair in items)
                {
                    tmpCarList.Add(new CarListItem(pair.Key.ToString(), pair.Value.ToString()));
                }
            }
            this.CarList = tmpCarList;
            this.CarListCustom = tmpCarListCustom;
        }
    }
    #endregion

    /// <summary>
    /// Unlike CarListBuild, this clears and refills the existing collection in place. The
    /// visibility flag starts false and is set true only by a matching branch, so games without a
    /// binding source hide the car list button. Entries come in the default string comparer order
    /// of the keys, each stored with the key as id and the value as profile name.
    /// </summary>
    public void ProfileToCarListBuild()
    {
        ProfileCarList.Clear();
        PCXmlFileGameConfig GameConfig = new PCXmlFileGameConfig();
        ButtonCarListVisible = false;
        if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 0 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 0) // AC Evo
        {
            SortedDictionary<string, string> ProfileSort = new SortedDictionary<string, string>(GameConfig.AssettoCorsaProfileCarListGet());
            foreach (KeyValuePair<string, string> pair in ProfileSort)
            {
                ProfileCarList.Add(new ProfileListItem(pair.Key.ToString(), pair.Value.ToString()));
            }
            ButtonCarListVisible = true;

        }
        if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 0 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 1) // ACC
        {
            SortedDictionary<string, string> ProfileSort = new SortedDictionary<string, string>(GameConfig.AssettoCorsaCompetizioneProfileCarListGet());
            foreach (KeyValuePair<string, string> pair in ProfileSort)
            {
                ProfileCarList.Add(new ProfileListItem(pair.Key.ToString(), pair.Value.ToString()));
            }
            ButtonCarListVisible = true;
        }

        if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 1 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 1) // AMS2
        {
            SortedDictionary<string, string> ProfileSort = new SortedDictionary<string, string>(GameConfig.AMS2ProfileCarListGet());
            foreach (KeyValuePair<string, string> pair in ProfileSort)
            {
                ProfileCarList.Add(new ProfileListItem(pair.Key.ToString(), pair.Value.ToString()));
            }
            ButtonCarListVisible = true;
        }

        if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 4 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 7) // Formula 1 2021
        {
            SortedDictionary<string, string> ProfileSort = new SortedDictionary<string, string>(GameConfig.F1_2021ProfileCarListGet());
            foreach (KeyValuePair<string, string> pair in ProfileSort)
            {
                ProfileCarList.Add(new ProfileListItem(pair.Key.ToString(), pair.Value.ToString()));
            }
            ButtonCarListVisible = true;
        }
        if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 4 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 8) // Formula 1 22
        {
            SortedDictionary<string, string> ProfileSort = new SortedDictionary<string, string>(GameConfig.F1_22ProfileCarListGet());
            foreach (KeyValuePair<string, string> pair in ProfileSort)
            {
                ProfileCarList.Add(new ProfileListItem(pair.Key.ToString(), pair.Value.ToString()));
            }
            ButtonCarListVisible = true;
        }

        if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 4 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 9) // Formula 1 23
        {
            SortedDictionary<string, string> ProfileSort = new SortedDictionary<string, string>(GameConfig.F1_23ProfileCarListGet());
            foreach (KeyValuePair<string, string> pair in ProfileSort)
            {
                ProfileCarList.Add(new ProfileListItem(pair.Key.ToString(), pair.Value.ToString()));
            }
            ButtonCarListVisible = true;
        }

        if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 4 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 10) // Formula 1 24
        {
            SortedDictionary<string, string> ProfileSort = new SortedDictionary<string, string>(GameConfig.F1_24ProfileCarListGet());
            foreach (KeyValuePair<string, string> pair in ProfileSort)
            {
                ProfileCarList.Add(new ProfileListItem(pair.Key.ToString(), pair.Value.ToString()));
            }
            ButtonCarListVisible = true;
        }

        if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 4 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 11) // Formula 1 25
        {
            SortedDictionary<string, string> ProfileSort = new SortedDictionary<string, string>(GameConfig.F1_25ProfileCarListGet());
            foreach (KeyValuePair<string, string> pair in ProfileSort)
            {
                ProfileCarList.Add(new ProfileListItem(pair.Key.ToString(), pair.Value.ToString()));
            }
            ButtonCarListVisible = true;
        }

        if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 5 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 0) // iRacing
        {
            SortedDictionary<string, string> ProfileSort = new SortedDictionary<string, string>(GameConfig.iRacingProfileCarListGet());
            foreach (KeyValuePair<string, string> pair in ProfileSort)
            {
                ProfileCarList.Add(new ProfileListItem(pair.Key.ToString(), pair.Value.ToString()));
            }
            ButtonCarListVisible = true;

        }
        if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 10 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 0) // R3E
        {
            SortedDictionary<string, string> ProfileSort = new SortedDictionary<string, string>(GameConfig.R3EProfileCarListGet());
            foreach (KeyValuePair<string, string> pair in ProfileSort)
            {
                ProfileCarList.Add(new ProfileListItem(pair.Key.ToString(), pair.Value.ToString()));
            }
            ButtonCarListVisible = true;
        }

        if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 11 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 1) // rFactor2
        {
            SortedDictionary<string, string> ProfileSort = new SortedDictionary<string, string>(GameConfig.rF2ProfileCarListGet());
            foreach (KeyValuePair<string, string> pair in ProfileSort)
            {
                ProfileCarList.Add(new ProfileListItem(pair.Key.ToString(), pair.Value.ToString()));
            }
            ButtonCarListVisible = true;
        }

        if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 11 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 2) // Le Mans Ultimate
        {
            SortedDictionary<string, string> ProfileSort = new SortedDictionary<string, string>(GameConfig.LMUProfileCarListGet());
            foreach (KeyValuePair<string, string> pair in ProfileSort)
            {
                ProfileCarList.Add(new ProfileListItem(pair.Key.ToString(), pair.Value.ToString()));
            }
            ButtonCarListVisible = true;
        }

        if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 16 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 0) // WRC23
        {
            SortedDictionary<string, string> ProfileSort = new SortedDictionary<string, string>(GameConfig.WRC23ProfileCarListGet());
            foreach (KeyValuePair<string, string> pair in ProfileSort)
            {
                ProfileCarList.Add(new ProfileListItem(pair.Key.ToString(), pair.Value.ToString()));
            }
            ButtonCarListVisible = true;
        }
        if (Convert.ToInt32(GameListSelectedItem.GameListItemMajorId) == 17 && Convert.ToInt32(GameListSelectedItem.GameListItemMinorId) == 0) // Forza Motorsport
        {
            SortedDictionary<string, string> ProfileSort = new SortedDictionary<string, string>(GameConfig.FMProfileCarListGet());
            foreach (KeyValuePair<string, string> pair in ProfileSort)
            {
                ProfileCarList.Add(new ProfileListItem(pair.Key.ToString(), pair.Value.ToString()));
            }
            ButtonCarListVisible = true;
        }
    }

    /// <summary>
    /// The ids are compared as strings, so "05" does not match "5". The first match is assigned on
    /// the UI thread, and the call waits for it; its setter updates only the header and game
    /// buttons. No match leaves the selection unchanged.
    /// </summary>
    public void GameListSelectedSet(string MajorId, string MinorId)
    {
        foreach (PCUiUserControlListboxGames.GameListItem game in GameList)
        {
            if ((game.GameListItemMajorId == MajorId) && (game.GameListItemMinorId == MinorId))
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    GameListSelectedItem = game;
                }));
                return;
            }
        }
    }

    /// <summary>
    /// Each button is reset to its default and then turned off by its own conditions, so the result
    /// depends only on the current state. For example, with RecommendedProfileName "Rec" and the
    /// name box reading "Rec", both Save and Delete are disabled. Save is also off when neither
    /// device flag is set or the name is empty. Load needs a selected profile, at least one device
    /// flag, and a version state equal to OK.
    /// </summary>
    public void SaveLoadButtonEnabledSet()
    {
        // SET DEFAULT button enabled status handling
        ButtonSetDefaultEnabled = false;
        if (SettingsListSelectedItem != null) { ButtonSetDefaultEnabled = true; }

        // SAVE button enabled status handling
        ButtonSaveEnabled = true;
        if ((TextboxFileName == RecommendedProfileName) || (!IsDeviceWheelPresent && !IsDevicePedalPresent) || (TextboxFileName.Length == 0))
        {
            ButtonSaveEnabled = false;
        }

        // DELETE button enabled status handling
        ButtonDeleteEnabled = true;
        if (TextboxFileName == RecommendedProfileName) { ButtonDeleteEnabled = false; }

        // LOAD button enabled status handling
        // we want to make sure that we have some profile selected
        // but we will limit it to profiles that did not need any update or where the game is big minor updated 
        // so the user has to manually observe the setting file and the game file for settings that do not match
        ButtonLoadEnabled = true;
        if ((SettingsListSelectedItem == null)
                || ((!IsDeviceWheelPresent && !IsDevicePedalPresent)
                    || (SettingsListSelectedItem.SettingListItemVersionState != PROFILE_VERSION_STATE.OK)))
        {
            ButtonLoadEnabled = false;
        }
    }

    /// <summary>
    /// The first chain handles every checkbox except vibration. With no devices, all five are off.
    /// With a pedal only, four are off and vibration is settled below. With a wheel connected, each
    /// checkbox follows the capability checks on the wheel's properties; LED and dynamic FFB also
    /// need a non-custom game, while the tuning menu and ITM do not depend on it.
    /// </summary>
    public void SaveCheckboxEnabledWheelUpdate()
    {
        // enable/disable check boxes based on the device if one is connected

        if ((WheelDeviceProperties == null) && (PedalDeviceProperties == null))  // NO  WHEEL && NO PEDAL
        {
            CheckboxIsTuningMenuSaveEnabled = false;
            CheckboxIsVibrationSaveEnabled = false;
            CheckboxIsLedSaveEnabled = false;
            CheckboxIsDynamicFfbSaveEnabled = false;
            CheckboxIsItmSaveEnabled = false;
        }
        else if ((WheelDeviceProperties == null) && (PedalDeviceProperties != null))  // NO  WHEEL && YES PEDAL
        {
            CheckboxIsTuningMenuSaveEnabled = false;
            CheckboxIsLedSaveEnabled = false;
            CheckboxIsDynamicFfbSaveEnabled = false;
            CheckboxIsItmSaveEnabled = false;
        }
        else
        {
            CheckboxIsTuningMenuSaveEnabled = PCUtilDevice.IsTuningMenuSupported(WheelDeviceProperties.BaseType, WheelDeviceProperties.WheelType);
            CheckboxIsLedSaveEnabled = ((PCUtilDevice.IsLedDisplaySupported(WheelDeviceProperties.SteeringWheelType, WheelDeviceProperties.WheelModuleType) ||
                                         PCUtilDevice.IsLedFlagSupported(WheelDeviceProperties.SteeringWheelType, WheelDeviceProperties.WheelModuleType) ||
                                         PCUtilDevice.IsRevLedSteeringWheelSupported(WheelDeviceProperties.SteeringWheelType, WheelDeviceProperties.WheelModuleType) ||
                                         PCUtilDevice.IsRevLedBaseSupported(WheelDeviceProperties.BaseType)) && (IsCustomGame == false));
            CheckboxIsDynamicFfbSaveEnabled = PCUtilDevice.IsDynamicFfbSupported(WheelDeviceProperties.BaseType) && (IsCustomGame == false);
            CheckboxIsItmSaveEnabled = (PCUtilDevice.IsItmWheelBaseSupported(WheelDeviceProperties.BaseType) ||
                                        PCUtilDevice.IsItmButtonModuleSupported(WheelDeviceProperties.SteeringWheelType, WheelDeviceProperties.WheelModuleType) ||
                                        PCUtilDevice.IsItmBentleySupported(WheelDeviceProperties.SteeringWheelType, WheelDeviceProperties.WheelModuleType) ||
                                        PCUtilDevice.IsGtswxSupported(WheelDeviceProperties.SteeringWheelType, WheelDeviceProperties.WheelModuleType));
        }

        // Vibration combines rumble support from the wheel's own steering and pedal types with
        // rumble support reported by a separate pedal device, whichever are connected, and in
        // every case it requires a non-custom game. For example, a wheel with rumble support on a
        // custom game gives false.
        if ((WheelDeviceProperties != null) && (PedalDeviceProperties == null))  // YES  WHEEL && NO PEDAL
        {
            CheckboxIsVibrationSaveEnabled = (PCUtilDevice.IsSteeringRumbleSupported(WheelDeviceProperties.SteeringWheelType) ||
                                                  (PCUtilDevice.IsVibrationPedalBrakeSupported(WheelDeviceProperties.WheelPedalType)) ||
                                                  (PCUtilDevice.IsVibrationPedalThrottleSupported(WheelDeviceProperties.WheelPedalType))
                                                 )
                                                   && (IsCustomGame == false);
        }
        else if ((PedalDeviceProperties != null) && (WheelDeviceProperties == null))  // NO  WHEEL && YES PEDAL
        {
            CheckboxIsVibrationSaveEnabled = (
                (PedalDeviceProperties.IsPedalRumbleBrakeSupported ||
                 PedalDeviceProperties.IsPedalRumbleThrottleSupported)
                 && (IsCustomGame == false));
        }
        else if ((WheelDeviceProperties != null) && (PedalDeviceProperties != null))  // YES  WHEEL && YES PEDAL
        {
            CheckboxIsVibrationSaveEnabled = ((
                (PCUtilDevice.IsSteeringRumbleSupported(WheelDeviceProperties.SteeringWheelType) ||
                 (PCUtilDevice.IsVibrationPedalBrakeSupported(WheelDeviceProperties.WheelPedalType)) ||
                 (PCUtilDevice.IsVibrationPedalThrottleSupported(WheelDeviceProperties.WheelPedalType)) ||
                 (PedalDeviceProperties.IsPedalRumbleBrakeSupported) ||
                 (PedalDeviceProperties.IsPedalRumbleThrottleSupported))
                 && (IsCustomGame == false)));
        }
        else
        {
            CheckboxIsVibrationSaveEnabled = false;
        }
    }

    /// <summary>
    /// Vibration, LED and dynamic FFB loading are enabled and checked only for non-custom games,
    /// while ITM is checked only for custom games. The tuning menu checkbox is left as it is.
    /// </summary>
    public void PrivateLoadCheckboxUpdateForCustomGame()
    {
        CheckboxIsVibrationLoadEnabled = !IsCustomGame;
        CheckboxIsLedLoadEnabled = !IsCustomGame;
        CheckboxIsDynamicFfbLoadEnabled = !IsCustomGame;

        CheckboxIsVibrationLoadChecked = !IsCustomGame;
        CheckboxIsLedLoadChecked = !IsCustomGame;
        CheckboxIsDynamicFfbLoadChecked = !IsCustomGame;
        CheckboxIsItmLoadChecked = IsCustomGame;
    }

    /// <summary>
    /// The checked values set here survive, because SaveCheckboxEnabledWheelUpdate changes only the
    /// enabled flags.
    /// </summary>
    public void PrivateSaveCheckBoxUpdateForCustomGame()
    {
        CheckboxIsVibrationSaveEnabled = !IsCustomGame;
        CheckboxIsLedSaveEnabled = !IsCustomGame;
        CheckboxIsDynamicFfbSaveEnabled = !IsCustomGame;

        CheckboxIsVibrationSaveChecked = !IsCustomGame;
        CheckboxIsLedSaveChecked = !IsCustomGame;
        CheckboxIsDynamicFfbSaveChecked = !IsCustomGame;
        CheckboxIsItmSaveChecked = IsCustomGame;
    }

    /// <summary>
    /// A fresh config is initialised on every call, and the game index is looked up from the
    /// numeric ids, so GameMajorId and GameMinorId must already hold integers. The return value is
    /// that game's entry in GameProfileList.
    /// </summary>
    public string DefaultSettingGet()
    {
        PCXmlFileGameConfig GameConfig = new PCXmlFileGameConfig();
        GameConfig.Initialize();
        int GameIndex = GameConfig.GameIndexGet(Convert.ToInt32(GameMajorId), Convert.ToInt32(GameMinorId));
        return GameConfig.GameProfileList[GameIndex];
    }

    public void ActiveProfileUpdate(int ProfileMajorId, int ProfileMinorId, string FileName = "")
    {
        // update them here because it is hard to do it in the preview update
        PCXmlFileGameConfig GameConfig = new PCXmlFileGameConfig();
        GameConfig.Initialize();
        int GameIndex = GameConfig.GameIndexGet(ProfileMajorId, ProfileMinorId);
        string strImageLogo = GameConfig.ImageLogoList[GameIndex];
        // The title is shown in brackets; for example, a title "T" is displayed as "[T]". A
        // FileName left at its default of "" clears the active name, so no row is flagged as
        // loaded on the next rebuild.
        string strTitle = GameConfig.TitleList[GameIndex];
        ActiveProfileGameImageDir = strImageLogo;
        ActiveProfileGameName = "[" + strTitle + "]";
        ActiveProfileName = FileName;

        ActiveProfileGameMajorId = ProfileMajorId;
        ActiveProfileGameMinorId = ProfileMinorId;
    }

    /// <summary>
    /// Restores the same values the fields start with, including the hidden mismatch warning.
    /// </summary>
    public void ActiveProfileClear()
    {
        ActiveProfileGameImageDir = "image\\no_game.png";
        ActiveProfileGameName = "";
        ActiveProfileName = "";

        ActiveProfileGameMajorId = -1;
        ActiveProfileGameMinorId = -1;
        ActiveProfileMismatchWarning = Visibility.Hidden;
    }

    /// <summary>
    /// The warning starts visible and is hidden in two cases: when either game is unknown (-1), or
    /// when both ids match. For example, banner (4, 8) with active (4, 9) keeps it visible, while a
    /// banner major id of -1 hides it without comparing.
    /// </summary>
    public void ActiveProfileGameMismatchUpdate()
    {
        int MajorId = PCUiUserControlTabMainMenu.Instance.GameBannerMajorId;
        int MinorId = PCUiUserControlTabMainMenu.Instance.GameBannerMinorId;

        ActiveProfileMismatchWarning = Visibility.Visible;

        if ((MajorId == -1) || (ActiveProfileGameMajorId == -1))
        {
            ActiveProfileMismatchWarning = Visibility.Hidden;
            return;
        }
        if ((MajorId == ActiveProfileGameMajorId) && (MinorId == ActiveProfileGameMinorId))
        {
            ActiveProfileMismatchWarning = Visibility.Hidden;
        }
    }

    /// <summary>
    /// Writes to the same key and value name the constructor reads, so the next start restores this
    /// width.
    /// </summary>
    public void ProfileListWidthSaveToRegistry()
    {
        double width = ProfileListWidth.Value;
        PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Settings", "ProfileListWidth", width);
    }

    public void SetCarDefaultShowDialog()
    {
        // The dialog is taken from the control by the resource key "DialogSetCarDefaultProfile"
        // and cast to CustomDialog, so the key must exist and must hold a dialog of that type.
        UserControlDialogSetCarDefaultProfile UserControlDialogSetCarDefaultProfile = new UserControlDialogSetCarDefaultProfile();
        PCUiPrompt.Instance.CustomDialogSet((CustomDialog)UserControlDialogSetCarDefaultProfile["DialogSetCarDefaultProfile"]);
        PCUiPrompt.Instance.ShowCustomDialog("Choose Car", "Choose Car", false, 2000);
    }

    /// <summary>
    /// Converts the selected game's ids to integers and passes them to the preview, which displays
    /// the telemetry status; the ids must hold integers or the conversion throws.
    /// </summary>
    public void GameTelemetryStatusRefresh()
    {
        int MajorId = Convert.ToInt32(GameListSelectedItem.GameListItemMajorId);
        int MinorId = Convert.ToInt32(GameListSelectedItem.GameListItemMinorId);
        PCUiUserControlTabSaveLoadPreview.Instance.PreviewGameTelemetryStatus(MajorId, MinorId);
    }


    #endregion
}
}
