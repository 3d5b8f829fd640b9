/*
 * Defines the bindable settings for the ITM tab as two static containers, ItemSettings (XML parent
 * key "ITM") and RimItemSettings ("ITM_BME"), which are filled when the static Instance is
 * constructed. ItmSettingsCreate adds two entries to ItemSettings only. It then calls
 * PrivateItemSettingsCreate once per container, each time with that container's own registry
 * subkeys and label, and finally defaults the display duration to 10. PrivateItemSettingsCreate
 * registers page, duration, auto-switch toggle and threshold value entries, deriving their
 * registry value names from SDK enum member names through PrivateParamNameGet. The Order counter
 * is shared across all of these calls. The rest of the class holds HKCU registry helpers that
 * create a missing value from the caller's default, and change-notifying properties for visibility
 * and label text.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace ObriRio
{
    /// <summary>
    /// Derives from PCUiModelBase, which supplies the OnPropertyChanged call that every property
    /// setter below uses.
    /// </summary>
    public class PCUiUserControlTabITM : PCUiModelBase
    {
        /// <summary>
        /// Sequence counter for ordered entries. It starts at 0, and `Order += 1` yields the
        /// incremented value, so the first ordered entry gets 1. It is never reset between the two
        /// PrivateItemSettingsCreate calls: PAGE_ANALYSIS_IDX gets 1, the Base entries get 2–35 and
        /// the Rim entries get 36–69.
        /// </summary>
        private int Order;

        /// <summary>
        /// Fills the static containers. This normally runs once, through Instance. Any other
        /// instance would repeat the same TryAdd calls against the same static containers, with its
        /// own Order starting again at 0.
        /// </summary>
        public PCUiUserControlTabITM()
        {
            ItmSettingsCreate();
        }
        /// <summary>
        /// Static container for the wheel-base settings. It is shared by every instance and keyed
        /// by setting name, for example "ITM_DISPLAY_DURATION".
        /// </summary>
        public static PCControlBindingValueContainer ItemSettings = new PCControlBindingValueContainer("ITM");

        /// <summary>
        /// Static container for the rim settings. It holds the same entry keys as ItemSettings,
        /// except ITM_ENABLED and PAGE_ANALYSIS_IDX, under XML parent key "ITM_BME".
        /// </summary>
        public static PCControlBindingValueContainer RimItemSettings = new PCControlBindingValueContainer("ITM_BME");

        /// <summary>
        /// Declared after both containers on purpose. Static field initializers run in textual
        /// order, so both containers already exist when this constructor calls ItmSettingsCreate.
        /// Moving this line above them would make those TryAdd calls dereference null.
        /// </summary>
        public static PCUiUserControlTabITM Instance = new PCUiUserControlTabITM();

        #region Private Methods Settings
        /// <summary>
        /// Order of steps matters here. The shared entries must be added before the duration
        /// default is applied, because the default reads entries that PrivateItemSettingsCreate
        /// creates.
        /// </summary>
        private void ItmSettingsCreate()
        {
            // Stored in the ITM root subkey under value name "IsItmEnabled" with default true. No
            // order argument is passed, so Order does not advance.
            ItemSettings.TryAdd(
                    "ITM_ENABLED",
                    new ControlBindingValue(true, typeof(bool), "Enabled", "ITM", "Enabled",
                                            CBVDisplayType.TOGGLE, "SOFTWARE\\Endor\\PodiumSuite\\ITM", "IsItmEnabled"));

            // Exists only in ItemSettings and has no registry location. As the first ordered
            // entry, it takes order 1.
            ItemSettings.TryAdd(
                    "PAGE_ANALYSIS_IDX",
                    new ControlBindingValue(0, typeof(int), "PAGE_ANALYSIS_IDX", "ITM", "Analysis Display page", CBVDisplayType.REGULAR, Order += 1));
     
            // Base settings go under the ITM\Base subkey tree and consume orders 2 through 35,
            // which is 34 ordered entries. bPage2To5Enabled is omitted, so it defaults to true.
            PrivateItemSettingsCreate(
                    ItemSettings,
                    "ITM",
                    "SOFTWARE\\Endor\\PodiumSuite\\ITM\\Base",
                    "SOFTWARE\\Endor\\PodiumSuite\\ITM\\Base\\ValueChange",
                    "SOFTWARE\\Endor\\PodiumSuite\\ITM\\Base\\ThresholdChange\\Up",
                    "SOFTWARE\\Endor\\PodiumSuite\\ITM\\Base\\ThresholdChange\\Down",
                    "Base");

            // Rim settings use the same entry keys as Base, but they live in a separate container
            // under ITM\Rim, so they do not clash. Order continues from 35, so these entries take
            // 36 through 69.
            PrivateItemSettingsCreate(
                        RimItemSettings,
                        "ITM_BME",
                        "SOFTWARE\\Endor\\PodiumSuite\\ITM\\Rim",
                        "SOFTWARE\\Endor\\PodiumSuite\\ITM\\Rim\\ValueChange",
                        "SOFTWARE\\Endor\\PodiumSuite\\ITM\\Rim\\ThresholdChange\\Up",
                        "SOFTWARE\\Endor\\PodiumSuite\\ITM\\Rim\\ThresholdChange\\Down",
                        "Rim");

            // 10 seconds as default
            if (ItemSettings["ITM_DISPLAY_DURATION"].IntValue == 0)
            {
                // The indexer can only find ITM_DISPLAY_DURATION because the calls above added it,
                // so this check must stay after them. A value of 0 is treated as unset here, which
                // means a stored zero duration is replaced by 10 whenever the settings are
                // created.
                ItemSettings["ITM_DISPLAY_DURATION"].IntValue = 10;
            }
            // The rim container is checked on its own. A non-zero base duration leaves a zero rim
            // duration untouched until this assignment.
            if (RimItemSettings["ITM_DISPLAY_DURATION"].IntValue == 0)
            {
                RimItemSettings["ITM_DISPLAY_DURATION"].IntValue = 10;
            }
        }
        /// <summary>
        /// Adds one complete set of entries to ValueContainer. XmlParentKey tags every entry, and
        /// Label is used only as the PAGEIDX label. RegSubKeyParent holds the page and duration
        /// values, RegSubKeyValChange holds the value-change toggles, and the Up and Down subkeys
        /// hold the matching threshold toggles and threshold values. The method adds 34 entries
        /// that each advance Order, plus four trailing entries without an order.
        /// </summary>
        private void PrivateItemSettingsCreate(PCControlBindingValueContainer ValueContainer,
                                               string XmlParentKey, 
                                               string RegSubKeyParent,
                                               string RegSubKeyValChange,
                                               string RegSubKeyThresholdUpChange,
                                               string RegSubKeyThresholdDownChange,
                                               string Label,
                                               bool bPage2To5Enabled = true
                                               )
        {
            // Display type NULL and no registry arguments. Its label is the caller's Label, for
            // example "Base" or "Rim".
            ValueContainer.TryAdd(
                      "PAGEIDX",
                      new ControlBindingValue(0, typeof(int), "PAGEIDX", XmlParentKey, Label, CBVDisplayType.NULL, Order += 1));

            // Persisted in RegSubKeyParent under value name "FavoritePage". Order is passed by
            // name because it follows the registry arguments.
            ValueContainer.TryAdd(
                      "PAGEIDX_FAV",
                      new ControlBindingValue(0, typeof(int), "PAGEIDX_FAV", XmlParentKey, "ITM Display favorite page", CBVDisplayType.REGULAR, RegSubKeyParent, "FavoritePage", order: Order += 1));

            // Starts at 0 here. The 10-second default is applied afterwards by ItmSettingsCreate,
            // not by this method.
            ValueContainer.TryAdd(
                     "ITM_DISPLAY_DURATION",
                     new ControlBindingValue(0, typeof(int), "ITM_DISPLAY_DURATION", XmlParentKey, "Favorite page display duration", CBVDisplayType.SEC, RegSubKeyParent, "DisplayDuration", order: Order += 1));

            // First of nine value-change toggles, all stored in RegSubKeyValChange. Each registry
            // value name is the enum member name, so LAP is stored as "LAP".
            ValueContainer.TryAdd(
                    "ITM_PARAM_VAL_CHANGED_LAP", 
                    new ControlBindingValue(false, typeof(bool), "ITM_PARAM_VAL_CHANGED_LAP", XmlParentKey, "Auto-switch on Lap change", CBVDisplayType.TOGGLE,
                                            RegSubKeyValChange,
                                            PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.LAP),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_VAL_CHANGED_POSITION", 
                    new ControlBindingValue(false, typeof(bool), "ITM_PARAM_VAL_CHANGED_POSITION", XmlParentKey, "Auto-switch on Position change", CBVDisplayType.TOGGLE,
                                            RegSubKeyValChange,
                                            PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.POSITION),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_VAL_CHANGED_DRS_ZONE", 
                    new ControlBindingValue(false, typeof(bool), "ITM_PARAM_VAL_CHANGED_DRS_ZONE", XmlParentKey, "Auto-switch on DRS Zone change", CBVDisplayType.TOGGLE,
                                            RegSubKeyValChange,
                                            PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.DRS_ZONE),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_VAL_CHANGED_DRS_ACTIVE", 
                    new ControlBindingValue(false, typeof(bool), "ITM_PARAM_VAL_CHANGED_DRS_ACTIVE", XmlParentKey, "Auto-switch on DRS activation", CBVDisplayType.TOGGLE, 
                                            RegSubKeyValChange,
                                            PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.DRS_ACTIVE),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_VAL_CHANGED_TC_SETTING",
                    new ControlBindingValue(false, typeof(bool), "ITM_PARAM_VAL_CHANGED_TC_SETTING", XmlParentKey, "Auto-switch on TC change", CBVDisplayType.TOGGLE,
                                            RegSubKeyValChange,
                                            PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TC_SETTING),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_VAL_CHANGED_ABS_SETTING",
                    new ControlBindingValue(false, typeof(bool), "ITM_PARAM_VAL_CHANGED_ABS_SETTING", XmlParentKey, "Auto-switch on ABS change", CBVDisplayType.TOGGLE,
                                            RegSubKeyValChange,
                                            PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.ABS_SETTING),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_VAL_CHANGED_ENGINE_MAPPING",
                    new ControlBindingValue(false, typeof(bool), "ITM_PARAM_VAL_CHANGED_ENGINE_MAPPING", XmlParentKey, "Auto-switch on Engine Mapping change", CBVDisplayType.TOGGLE,
                                            RegSubKeyValChange,
                                            PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.ENGINE_MAPPING),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_VAL_CHANGED_BRAKE_BIAS",
                    new ControlBindingValue(false, typeof(bool), "ITM_PARAM_VAL_CHANGED_BRAKE_BIAS", XmlParentKey, "Auto-switch on Brake Bias change", CBVDisplayType.TOGGLE,
                                            RegSubKeyValChange,
                                            PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.BRAKE_BIAS),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_VAL_CHANGED_BEST_LAP_TIME",
                    new ControlBindingValue(false, typeof(bool), "ITM_PARAM_VAL_CHANGED_BEST_LAP_TIME", XmlParentKey, "Auto-switch on Best Lap Time change", CBVDisplayType.TOGGLE,
                                            RegSubKeyValChange,
                                            PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.BEST_LAP_TIME),
                                            order: Order += 1));

            // Threshold toggles pick their direction by subkey. Fuel and ERS level exist only in
            // the Down subkey, oil temperature only in Up, and the four tyre temperatures in both.
            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_DOWN_FUEL",
                    new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_FUEL", XmlParentKey, "Auto-switch when Fuel below", CBVDisplayType.TOGGLE,
                                            RegSubKeyThresholdDownChange,
                                            PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.FUEL),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_DOWN_ERS_LEVEL",
                    new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_ERS_LEVEL", XmlParentKey, "Auto-switch when ERS Level below", CBVDisplayType.TOGGLE,
                                            RegSubKeyThresholdDownChange,
                                            PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.ERS_LEVEL),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_UP_OIL_TEMP",
                    new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_UP_OIL_TEMP", XmlParentKey, "Auto-switch when Oil Temp above", CBVDisplayType.TOGGLE,
                                            RegSubKeyThresholdUpChange,
                                            PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.OIL_TEMP),
                                            order: Order += 1));

            // The Up variant of this tyre further down uses the same value name "TYRE_FL_C_TEMP",
            // but it sits in RegSubKeyThresholdUpChange. The two toggles therefore never overwrite
            // each other.
            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FL_C_TEMP",
                    new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FL_C_TEMP", XmlParentKey, "Auto-switch when FL Tire Temp below", CBVDisplayType.TOGGLE,
                                            RegSubKeyThresholdDownChange,
                                            PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FL_C_TEMP),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FR_C_TEMP",
                    new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FR_C_TEMP", XmlParentKey, "Auto-switch when FR Tire Temp below", CBVDisplayType.TOGGLE,
                                            RegSubKeyThresholdDownChange,
                                            PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FR_C_TEMP),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RL_C_TEMP",
                    new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RL_C_TEMP", XmlParentKey, "Auto-switch when RL Tire Temp below", CBVDisplayType.TOGGLE,
                                            RegSubKeyThresholdDownChange,
                                            PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RL_C_TEMP),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RR_C_TEMP",
                    new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RR_C_TEMP", XmlParentKey, "Auto-switch when RR Tire Temp below", CBVDisplayType.TOGGLE,
                                            RegSubKeyThresholdDownChange,
                                            PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RR_C_TEMP),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FL_C_TEMP",
                    new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FL_C_TEMP", XmlParentKey, "Auto-switch when FL Tire Temp above", CBVDisplayType.TOGGLE,
                                            RegSubKeyThresholdUpChange,
                                            PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FL_C_TEMP), 
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FR_C_TEMP",
                    new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FR_C_TEMP", XmlParentKey, "Auto-switch when FR Tire Temp above", CBVDisplayType.TOGGLE,
                                            RegSubKeyThresholdUpChange,
                                            PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FR_C_TEMP),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RL_C_TEMP",
                    new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RL_C_TEMP", XmlParentKey, "Auto-switch when RL Tire Temp above", CBVDisplayType.TOGGLE,
                                            RegSubKeyThresholdUpChange,
                                            PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RL_C_TEMP),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RR_C_TEMP",
                    new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RR_C_TEMP", XmlParentKey, "Auto-switch when RR Tire Temp above", CBVDisplayType.TOGGLE,
                                            RegSubKeyThresholdUpChange,
                                            PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RR_C_TEMP),
                                            order:Order += 1));

            // Each threshold value shares the subkey of its toggle but adds a "THRESHOLD_" prefix
            // to the name. For example, the fuel toggle is "FUEL" and its limit is
            // "THRESHOLD_FUEL", both under ...\ThresholdChange\Down. The integer defaults to 0,
            // and the display type (LITERS here) sets how the value is shown.
            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_FUEL",
                    new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_FUEL", XmlParentKey, "Fuel Threshold", CBVDisplayType.LITERS,
                                            RegSubKeyThresholdDownChange,
                                            "THRESHOLD_" + PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.FUEL),
                                            order: Order += 1));

            // The ERS limit is shown as a percentage, and it sits next to its toggle "ERS_LEVEL"
            // under the Down subkey as "THRESHOLD_ERS_LEVEL".
            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_ERS_LEVEL",
                    new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_ERS_LEVEL", XmlParentKey, "ERS Threshold", CBVDisplayType.PERCENTAGE,
                                            RegSubKeyThresholdDownChange,
                                            "THRESHOLD_" + PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.ERS_LEVEL),
                                            order: Order += 1));

            // Oil temperature is the only non-tyre value stored in the Up subkey, matching its
            // "above" toggle.
            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_OIL_TEMP",
                    new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_OIL_TEMP", XmlParentKey, "Oil Temp Threshold", CBVDisplayType.CELSIUS,
                                            RegSubKeyThresholdUpChange,
                                            "THRESHOLD_" + PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.OIL_TEMP),
                                            order: Order += 1));

            // The Down tyre values carry the same labels as the Up ones (for example "FL Tire
            // Temp"). Only the entry key and the registry subkey tell them apart.
            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_FL_C_TEMP",
                    new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_FL_C_TEMP", XmlParentKey, "FL Tire Temp", CBVDisplayType.CELSIUS,
                                            RegSubKeyThresholdDownChange,
                                            "THRESHOLD_" + PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FL_C_TEMP),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_FR_C_TEMP",
                    new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_FR_C_TEMP", XmlParentKey, "FR Tire Temp", CBVDisplayType.CELSIUS,
                                            RegSubKeyThresholdDownChange,
                                            "THRESHOLD_" + PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FR_C_TEMP),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_RL_C_TEMP",
                    new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_RL_C_TEMP", XmlParentKey, "RL Tire Temp", CBVDisplayType.CELSIUS,
                                            RegSubKeyThresholdDownChange,
                                            "THRESHOLD_" + PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RL_C_TEMP),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_RR_C_TEMP",
                    new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_RR_C_TEMP", XmlParentKey, "RR Tire Temp", CBVDisplayType.CELSIUS,
                                            RegSubKeyThresholdDownChange,
                                            "THRESHOLD_" + PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RR_C_TEMP),
                                            order: Order += 1));

            // The Up tyre values mirror the Down ones, using identical "THRESHOLD_..." value names
            // under RegSubKeyThresholdUpChange.
            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_FL_C_TEMP",
                    new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_FL_C_TEMP", XmlParentKey, "FL Tire Temp", CBVDisplayType.CELSIUS,
                                            RegSubKeyThresholdUpChange,
                                            "THRESHOLD_" + PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FL_C_TEMP),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_FR_C_TEMP",
                    new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_FR_C_TEMP", XmlParentKey, "FR Tire Temp", CBVDisplayType.CELSIUS,
                                            RegSubKeyThresholdUpChange,
                                            "THRESHOLD_" + PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FR_C_TEMP),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_RL_C_TEMP",
                    new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_RL_C_TEMP", XmlParentKey, "RL Tire Temp", CBVDisplayType.CELSIUS,
                                            RegSubKeyThresholdUpChange,
                                            "THRESHOLD_" + PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RL_C_TEMP),
                                            order: Order += 1));

            ValueContainer.TryAdd(
                    "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_RR_C_TEMP",
                    new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_RR_C_TEMP", XmlParentKey, "RR Tire Temp", CBVDisplayType.CELSIUS,
                                            RegSubKeyThresholdUpChange,
                                            "THRESHOLD_" + PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RR_C_TEMP),
                                            order: Order += 1));

            // These four entries are built from only a value and a type. They have no label,
            // registry location or order, and they leave Order unchanged.
            ValueContainer.TryAdd("COMMAND_ITM_PARAM_VAL_CHANGED", new ControlBindingValue(false, typeof(bool)));
            ValueContainer.TryAdd("COMMAND_ITM_PARAM_THRESHOLD_CHANGED", new ControlBindingValue(false, typeof(bool)));
            ValueContainer.TryAdd("UI_ITM_UNIT_TEMPERATURE", new ControlBindingValue(false, typeof(bool)));
            // This is the only entry whose value comes from bPage2To5Enabled. Both current callers
            // omit the argument, so it is true in both containers.
            ValueContainer.TryAdd("UI_ITM_PAGE_2_5_ENABLED", new ControlBindingValue(bPage2To5Enabled, typeof(bool)));
        }

        /// <summary>
        /// Maps an enum value to its member name by scanning every defined value, so FUEL normally
        /// yields "FUEL". A paramId that matches no defined value, such as an integer cast outside
        /// the enum, returns "EMPTY". Every such entry would then share the registry name "EMPTY"
        /// or "THRESHOLD_EMPTY".
        /// </summary>
        private string PrivateParamNameGet(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID paramId)
        {
            string ParamName = "EMPTY";
            foreach (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID id in Enum.GetValues(typeof(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID)))
            {
                if (id == paramId)
                {
                    // The name comes from the matched value, and the loop stops at the first
                    // match.
                    ParamName = Enum.GetName(typeof(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID), paramId);
                    break;
                }
            }
            return ParamName;
        }
        #endregion
        #region Reigstry property handling
        /// <summary>
        /// Reads a boolean from HKCU, where a null or empty Subkey falls back to the ITM root.
        /// Value holds the caller's default on entry. When the read reports failure, that default
        /// is written so a later read finds it.
        /// </summary>
        private void PrivateRegistryPropertyGet(string Property, ref Boolean Value, string Subkey = "")
        {
            string registrySubKey = string.IsNullOrEmpty(Subkey) ? "SOFTWARE\\Endor\\PodiumSuite\\ITM" : Subkey;
            if (!PCUtilRegistry.GetRegistryValueCurrentUser(registrySubKey, Property, ref Value))
            {
                PCUtilRegistry.CreateRegistryValueCurrentUser(registrySubKey, Property, Value);
            }
        }

        /// <summary>
        /// Integer overload with the same flow: read from HKCU, and on a failed read create the
        /// value from the caller's default.
        /// </summary>
        private void PrivateRegistryPropertyGet(string Property, ref int Value, string Subkey = "")
        {
            string registrySubKey = string.IsNullOrEmpty(Subkey) ? "SOFTWARE\\Endor\\PodiumSuite\\ITM" : Subkey;
            if (!PCUtilRegistry.GetRegistryValueCurrentUser(registrySubKey, Property, ref Value))
            {
                PCUtilRegistry.CreateRegistryValueCurrentUser(registrySubKey, Property, Value);
            }
        }
        #endregion
        #region Visibilty properties
        /// <summary>
        /// Starts at -1 until a value is assigned.
        /// </summary>
        private short m_GameSupportType = -1;
        public short GameSupportType
        {
            get { return m_GameSupportType; }
            // Raises the change notification on every assignment, even when the value is
            // unchanged, and this pattern repeats for every property below.
            set
            {
                m_GameSupportType = value;
                OnPropertyChanged("GameSupportType");
            }
        }
        /// <summary>
        /// Starts false until a value is assigned, and the setter notifies bindings under the name
        /// "IsCustomGameProfile".
        /// </summary>
        private bool m_IsCustomGameProfile;
        public bool IsCustomGameProfile
        {
            get { return m_IsCustomGameProfile; }
            set
            {
                m_IsCustomGameProfile = value;
                OnPropertyChanged("IsCustomGameProfile");
            }
        }

        /// <summary>
        /// Starts false until a value is assigned, and the setter notifies bindings under the name
        /// "IsITMAvailable".
        /// </summary>
        private bool m_IsITMAvailable;
        public bool IsITMAvailable
        {
            get { return m_IsITMAvailable; }
            set
            {
                m_IsITMAvailable = value;
                OnPropertyChanged("IsITMAvailable");
            }
        }

        /// <summary>
        /// Starts Collapsed, so the section bound to it stays hidden until a value is assigned.
        /// </summary>
        private Visibility m_VisibilityItmWheelBase = Visibility.Collapsed;
        public Visibility VisibilityItmWheelBase
        {
            get { return m_VisibilityItmWheelBase; }
            set
            {
                m_VisibilityItmWheelBase = value;
                OnPropertyChanged("VisibilityItmWheelBase");
            }
        }

        /// <summary>
        /// Starts Collapsed like the wheel-base visibility, and it is set independently of it.
        /// </summary>
        private Visibility m_VisibilityItmRim = Visibility.Collapsed;
        public Visibility VisibilityItmRim
        {
            get { return m_VisibilityItmRim; }
            set
            {
                m_VisibilityItmRim = value;
                OnPropertyChanged("VisibilityItmRim");
            }
        }

        /// <summary>
        /// Starts with the same default text as both device-name fields below.
        /// </summary>
        private string m_TextblockWarning = "No wheel device detected";
        public string TextblockWarning
        {
            get { return m_TextblockWarning; }
            set
            {
                m_TextblockWarning = value;
                OnPropertyChanged("TextblockWarning");
            }
        }
        /// <summary>
        /// Stays at the default text until a value is assigned, and the setter notifies bindings
        /// under "TextblockWheelBaseName".
        /// </summary>
        private string m_TextblockWheelBaseName = "No wheel device detected";
        public string TextblockWheelBaseName
        {
            get { return m_TextblockWheelBaseName; }
            set
            {
                m_TextblockWheelBaseName = value;
                OnPropertyChanged("TextblockWheelBaseName");
            }
        }
        /// <summary>
        /// Stays at the default text until a value is assigned, and the setter notifies bindings
        /// under "TextblockSteeringWheelName".
        /// </summary>
        private string m_TextblockSteeringWheelName = "No wheel device detected";
        public string TextblockSteeringWheelName
        {
            get { return m_TextblockSteeringWheelName; }
            set
            {
                m_TextblockSteeringWheelName = value;
                OnPropertyChanged("TextblockSteeringWheelName");
            }
        }
        #endregion Visibilty properties
    }
}
