/*
 * Keeps a keyed set of LED control binding values and moves them between those objects and an XML
 * settings tree. The three build methods walk every setting and find each element under
 * XmlParentNode whose local name matches that setting's parent-node name. Under each match they
 * either add a child holding the value text or overwrite the last matching descendant, and
 * rev-and-flag values also carry a Disabled attribute. The two transform methods go the other way.
 * They check the Version of the Settings element, assign XmlParentNode to the last element with
 * the caller's name, and load each setting from a matching child or apply its default when none
 * exists. XmlParentNode is the state they share: the build methods write into it, and the
 * transform methods assign it whenever the named element is present.
 */
namespace ObriRio
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// Each value supplies its own XML key, parent-node name and string form, so the container only
    /// decides where in the tree each value lands and which attributes go with it.
    /// </summary>
    public class PCLedControlBindingValueContainer : PCControlBindingValueContainer
    {
        /// <summary>
        /// Passes no parent name to the base class; Clone uses this constructor and then sets
        /// XmlParentNode directly.
        /// </summary>
        public PCLedControlBindingValueContainer()
        {
        }

        public PCLedControlBindingValueContainer(string XmlParentName) : base(XmlParentName)
        {
        }

        /// <summary>
        /// Builds a new container holding a clone of each value under the same key. The node
        /// reference is assigned, not cloned here, so both containers write into the same XML tree
        /// when built.
        /// </summary>
        public override object Clone()
        {
            var Container = new PCLedControlBindingValueContainer()
            {
                XmlParentNode = XmlParentNode
            };

            foreach (var Setting in this)
            {
                // Both branches end in the value's own Clone. The rev-and-flag branch reaches it
                // through a typed reference, and the other branch through the indexer for the same
                // key.
                if (Setting.Value is PCLedRevAndFlagControlBindingValue)
                {
                    var value = Setting.Value as PCLedRevAndFlagControlBindingValue;
                    Container.TryAdd(Setting.Key, (ControlBindingValue)(value).Clone());
                }
                else
                {
                    Container.TryAdd(Setting.Key, (ControlBindingValue)this[Setting.Key].Clone());
                }
            }

            return Container;
        }

        /// <summary>
        /// Writes every setting into the tree under XmlParentNode. Values of type
        /// PCLedRevAndFlagControlBindingValue also get a Disabled attribute, whether the element is
        /// new or already present.
        /// </summary>
        public override bool XmlBuildFromSettings()
        {
            try
            {
                // Settings are written in enumeration order. A failure on any one stops the loop,
                // and changes already made to the tree for earlier settings stay in place.
                foreach (var Setting in this)
                {
                    // Matching uses the local name only and includes XmlParentNode itself, so a
                    // setting whose parent-node name equals the root's own name writes straight
                    // under the root.
                    var SettingXmlParentNodes = XmlParentNode.DescendantsAndSelf()
                        .Where(SettingXmlParentNode => SettingXmlParentNode.Name.LocalName == Setting.Value.XmlParentNodeName);

                    foreach (var SettingXmlParentNode in SettingXmlParentNodes) // Could be more then 1!
                    {
                        // The as-cast yields null for any value that is not a
                        // PCLedRevAndFlagControlBindingValue. That null is what selects the plain
                        // path with no Disabled attribute.
                        PCLedRevAndFlagControlBindingValue PreLedValue = null;
                        try
                        {
                            PreLedValue = Setting.Value as PCLedRevAndFlagControlBindingValue;
                        }
                        catch
                        {
                        }

                        // The check looks at descendants at any depth, but a new element is always
                        // added as a direct child of the matched node. An existing deeper element
                        // with that name is updated instead of a second one being added.
                        if (SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Count() == 0)
                        {
#pragma warning disable S1656 // Variables should not be self-assigned
                            if (PreLedValue == null)
#pragma warning restore S1656 // Variables should not be self-assigned
                            {
                                // Non-LED values get only the value text, with no attributes.
                                SettingXmlParentNode.Add(new XElement(Setting.Value.XmlKey, Setting.Value.GetValueAsString()));
                            }
                            else
                            {
                                // IsDisabled.ToString() writes True or False, which
                                // Convert.ToBoolean in the transform methods parses back.
                                SettingXmlParentNode.Add
                                    (
                                        new XElement
                                                (
                                                    Setting.Value.XmlKey, Setting.Value.GetValueAsString(),
                                                    new XAttribute("Disabled", PreLedValue.IsDisabled.ToString())
                                                )
                                    );
                            }
                        }
                        else
                        {
                            if (PreLedValue == null)
                            {
                                // When several descendants with this key sit under one matched
                                // node, only the last in document order is overwritten.
                                SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Value = Setting.Value.GetValueAsString();
                            }
                            else
                            {
                                SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Value = Setting.Value.GetValueAsString();
                                // The Disabled attribute is set, and added if the existing element
                                // has none.
                                SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().SetAttributeValue("Disabled", PreLedValue.IsDisabled.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception Exc)
            {
                // Any exception, including one thrown by a value's GetValueAsString, is logged
                // with its message and turns into false. The message text is the same in all three
                // build methods.
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PrivateDynamicFfbSave | Failed! " + Exc.Message.ToString());
                return false;
            }

            // True only means no exception occurred. A setting whose parent-node name matches no
            // element is skipped without any sign in the result.
            return true;
        }

        /// <summary>
        /// Follows the same walk as XmlBuildFromSettings, with one extra attribute per element.
        /// When a setting names an XmlAttribute, the element carries it, holding XmlAttributeValue.
        /// On update, it instead holds the invariant-culture form of RevLedValue when that value is
        /// non-zero.
        /// </summary>
        public override bool XmlBuildFromSettingsBacklightButtons()
        {
            try
            {
                foreach (var Setting in this)
                {
                    var SettingXmlParentNodes = XmlParentNode.DescendantsAndSelf()
                        .Where(SettingXmlParentNode => SettingXmlParentNode.Name.LocalName == Setting.Value.XmlParentNodeName);

                    foreach (var SettingXmlParentNode in SettingXmlParentNodes) // Could be more then 1!
                    {
                        PCLedRevAndFlagControlBindingValue PreLedValue = null;
                        try
                        {
                            PreLedValue = Setting.Value as PCLedRevAndFlagControlBindingValue;
                        }
                        catch
                        {
                        }

                        if (SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Count() == 0)
                        {
#pragma warning disable S1656 // Variables should not be self-assigned
                            if (PreLedValue == null)
#pragma warning restore S1656 // Variables should not be self-assigned
                            {
                                // A non-null XmlAttribute names an extra attribute written beside
                                // the value; XAttribute turns XmlAttributeValue into its text
                                // form.
                                if (Setting.Value.XmlAttribute != null)
                                {
                                    SettingXmlParentNode.Add(new XElement(Setting.Value.XmlKey, Setting.Value.GetValueAsString(), new XAttribute(Setting.Value.XmlAttribute, Setting.Value.XmlAttributeValue)));
                                }
                                else
                                {
                                    SettingXmlParentNode.Add(new XElement(Setting.Value.XmlKey, Setting.Value.GetValueAsString()));
                                }
                            }
                            else
                            {
                                // A rev-and-flag value gets only the Disabled attribute when its
                                // element is first created. Its XmlAttribute, if any, is not
                                // written here, although the update branch below does write it.
                                SettingXmlParentNode.Add
                                    (
                                        new XElement
                                                (
                                                    Setting.Value.XmlKey, Setting.Value.GetValueAsString(), 
                                                    new XAttribute("Disabled", PreLedValue.IsDisabled.ToString())
                                                )
                                    );
                            }
                        }
                        else
                        {
                            if (PreLedValue == null)
                            {
                                // Attribute returns null when the existing element lacks the named
                                // attribute, so this path needs that attribute to be present
                                // already. Otherwise the resulting exception ends the whole method
                                // with false.
                                if (Setting.Value.XmlAttribute != null)
                                {
                                    // No Spoke Rev LED
                                    SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Value = Setting.Value.GetValueAsString();
                                    SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Attribute(Setting.Value.XmlAttribute).Value = Setting.Value.XmlAttributeValue.ToString();
                                    // RevLedValue takes priority over XmlAttributeValue. For
                                    // example, XmlAttributeValue 2 with RevLedValue 85.5 leaves
                                    // the attribute as 85.5, while RevLedValue 0 leaves it as 2.
                                    if (Setting.Value.RevLedValue != 0)
                                    {
                                        // Spoke Rev LED
                                        SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Value = Setting.Value.GetValueAsString();
                                        // GetValueAsString formats with the invariant culture, so
                                        // 85.5 is written with a dot even when the current culture
                                        // uses a comma.
                                        SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Attribute(Setting.Value.XmlAttribute).Value = GetValueAsString(Setting.Value.RevLedValue);
                                    }
                                }
                                else
                                {
                                    SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Value = Setting.Value.GetValueAsString();
                                }
                            }
                            else
                            {
                                // Applies the same attribute rules as the non-LED branch above,
                                // then writes Disabled last.
                                if (Setting.Value.XmlAttribute != null)
                                {
                                    // No Spoke Rev LED
                                    SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Value = Setting.Value.GetValueAsString();
                                    SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Attribute(Setting.Value.XmlAttribute).Value = Setting.Value.XmlAttributeValue.ToString();
                                    if (Setting.Value.RevLedValue != 0)
                                    {
                                        // Spoke Rev LED
                                        SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Value = Setting.Value.GetValueAsString();
                                        SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Attribute(Setting.Value.XmlAttribute).Value = GetValueAsString(Setting.Value.RevLedValue);
                                    }
                                }
                                else
                                {
                                    SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Value = Setting.Value.GetValueAsString();
                                }

                                // Disabled is handled as in XmlBuildFromSettings; it is
                                // written after the value and the other attribute.
                                SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().SetAttributeValue("Disabled", PreLedValue.IsDisabled.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception Exc)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PrivateDynamicFfbSave | Failed! " + Exc.Message.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Binds ToString(IFormatProvider) at run time on whatever is passed, so int, float or
        /// decimal all work. A null argument, or a type without that overload, throws a binder
        /// exception when called, which the build method turns into false.
        /// </summary>
        public string GetValueAsString(dynamic value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Works like XmlBuildFromSettings, except that before overwriting an existing element for
        /// a rev-and-flag value it rewrites that value's nine LED colour indexes. Each group of
        /// three is forced to one fixed number, and zeros are kept.
        /// </summary>
        public bool XmlBuildFromSettingsBase()
        {
            try
            {
                foreach (var Setting in this)
                {
                    var SettingXmlParentNodes = XmlParentNode.DescendantsAndSelf()
                        .Where(SettingXmlParentNode => SettingXmlParentNode.Name.LocalName == Setting.Value.XmlParentNodeName);

                    foreach (var SettingXmlParentNode in SettingXmlParentNodes) // Could be more then 1!
                    {   
                        PCLedRevAndFlagControlBindingValue PreLedValue = null;
                        try
                        {
                            PreLedValue = Setting.Value as PCLedRevAndFlagControlBindingValue;
                        }
                        catch
                        {
                        }

                        // Only the update branch touches the colour indexes; a newly added element
                        // takes the value text as it stands.
                        if (SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Count() == 0)
                        {
#pragma warning disable S1656 // Variables should not be self-assigned
                            if (PreLedValue == null)
#pragma warning restore S1656 // Variables should not be self-assigned
                            {
                                SettingXmlParentNode.Add(new XElement(Setting.Value.XmlKey, Setting.Value.GetValueAsString()));
                            }
                            else
                            {
                                SettingXmlParentNode.Add
                                    (
                                        new XElement
                                                (
                                                    Setting.Value.XmlKey, Setting.Value.GetValueAsString(),
                                                    new XAttribute("Disabled", PreLedValue.IsDisabled.ToString())
                                                )
                                    );
                            }
                        }
                        else
                        {
                            if (PreLedValue == null)
                            {
                                SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Value = Setting.Value.GetValueAsString();
                            }
                            else
                            {
                                // Each index that is non-zero and not already its group's number
                                // is replaced: indexes 1–3 become 4, 4–6 become 1, and 7–9 become
                                // 3. For example, LedColorIndex2 = 2 becomes 4, and LedColorIndex3
                                // = 0 stays 0.
                                if (PreLedValue.LedColorIndex1 != 4 && PreLedValue.LedColorIndex1 != 0)
                                {
                                    PreLedValue.LedColorIndex1 = 4;
                                }

                                if (PreLedValue.LedColorIndex2 != 4 && PreLedValue.LedColorIndex2 != 0)
                                {
                                    PreLedValue.LedColorIndex2 = 4;
                                }

                                if (PreLedValue.LedColorIndex3 != 4 && PreLedValue.LedColorIndex3 != 0)
                                {
                                    PreLedValue.LedColorIndex3 = 4;
                                }

                                // Second group: for example, LedColorIndex5 = 2 becomes 1, and 1
                                // or 0 stay as they are.
                                if (PreLedValue.LedColorIndex4 != 1 && PreLedValue.LedColorIndex4 != 0)
                                {
                                    PreLedValue.LedColorIndex4 = 1;
                                }

                                if (PreLedValue.LedColorIndex5 != 1 && PreLedValue.LedColorIndex5 != 0)
                                {
                                    PreLedValue.LedColorIndex5 = 1;
                                }

                                if (PreLedValue.LedColorIndex6 != 1 && PreLedValue.LedColorIndex6 != 0)
                                {
                                    PreLedValue.LedColorIndex6 = 1;
                                }

                                // Third group: for example, LedColorIndex8 = 4 becomes 3, and 3 or
                                // 0 stay as they are.
                                if (PreLedValue.LedColorIndex7 != 3 && PreLedValue.LedColorIndex7 != 0)
                                {
                                    PreLedValue.LedColorIndex7 = 3;
                                }

                                if (PreLedValue.LedColorIndex8 != 3 && PreLedValue.LedColorIndex8 != 0)
                                {
                                    PreLedValue.LedColorIndex8 = 3;
                                }

                                if (PreLedValue.LedColorIndex9 != 3 && PreLedValue.LedColorIndex9 != 0)
                                {
                                    PreLedValue.LedColorIndex9 = 3;
                                }

                                // The indexes were changed on the stored setting object, so they
                                // stay changed in this container after the call. Whether they
                                // appear in the text written here depends on that type's
                                // GetValueAsString.
                                SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Value = Setting.Value.GetValueAsString();
                                // Disabled is handled as in XmlBuildFromSettings.
                                SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().SetAttributeValue("Disabled", PreLedValue.IsDisabled.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception Exc)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PrivateDynamicFfbSave | Failed! " + Exc.Message.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads every setting from the document. Each value is read from a matching element with
        /// that setting's XmlKey, then adjusted by the Disabled, Telemetry, RPM and flash
        /// attributes found on that element. A setting with no such element gets its default
        /// instead.
        /// </summary>
        public override bool XmlTransformToSettings(XDocument XmlFile, string XmlParentName)
        {
            #region Basic Settings

            // The version comes from the last Settings element anywhere in the document. With no
            // Settings element Last throws, and with no Version attribute reading Value throws;
            // neither is caught in this method.
            decimal xmlVersion = Convert.ToDecimal(XmlFile.Descendants("Settings").Select(Descendant => Descendant).Last().Attribute("Version").Value, CultureInfo.InvariantCulture);
            decimal lastVersion = Convert.ToDecimal("2.1", CultureInfo.InvariantCulture);
            // Decimal comparison ignores trailing zeros, so a Version of 2.10 counts as 2.1 and
            // gives false, while 2.0 or 3 give true.
            bool isDevicesWithoutXmlDevicesParent = xmlVersion != lastVersion;

            var XmlParentNodeCollection = XmlFile.Descendants(XmlParentName).Select(Descendant => Descendant);
            // With version 2.1, a missing element means failure. With any other version the method
            // goes on with an empty collection, every setting falls to the default branch below,
            // the result is still true, and XmlParentNode keeps its previous value.
            if (XmlParentNodeCollection.Count() != 0)
            {
                // Only the last occurrence is kept for later builds, but reading below still
                // searches every occurrence.
                XmlParentNode = XmlParentNodeCollection.Last();
            }
            else if (XmlParentNodeCollection.Count() == 0 && isDevicesWithoutXmlDevicesParent == false)
            {
                // Device not found
                return false;
            }

            foreach (var Setting in this)
            {
                var XmlElement = Setting.Value;
                // Elements looks only at direct children of the matched elements, taken across all
                // of them. Last picks the final one in document order, so a later element with the
                // same parent name wins.
                if (XmlParentNodeCollection.Elements(XmlElement.XmlKey).Count() > 0)
                {
                    var XmlElementToTransform = XmlParentNodeCollection.Elements(XmlElement.XmlKey).Last();

                    // The element text is applied first. Each attribute step below that sets a
                    // field runs SetValueFromString again with the same text, so the value is
                    // rebuilt with that field in place.
                    this[Setting.Key].SetValueFromString(XmlElementToTransform.Value.ToString());
                    // Convert.ToBoolean accepts True or False in any case and throws on other
                    // text. Neither that parse nor the cast to PCLedRevAndFlagControlBindingValue
                    // is guarded, so either failure throws out of the method.
                    var XmlElementAttribute = XmlElementToTransform.Attribute("Disabled");
                    if (XmlElementAttribute != null)
                    {
                        ((PCLedRevAndFlagControlBindingValue)this[Setting.Key]).IsDisabled = Convert.ToBoolean(XmlElementAttribute.Value);
                        ((PCLedRevAndFlagControlBindingValue)this[Setting.Key]).LedColorSetFromValue();
                    }

                    // Each Telemetry and enabled attribute is parsed as an integer into
                    // XmlAttributeValue; a parse failure, or a value of another type, is swallowed
                    // and leaves the setting unchanged. When several are present, the last one
                    // handled wins, in the order Telemetry1, Telemetry2, Telemetry3,
                    // RevLedEnabled, RevLedFlashEnabled.
                    var XmlElementAttributeTelemetry1 = XmlElementToTransform.Attribute("Telemetry1");
                    if (XmlElementAttributeTelemetry1 != null)
                    {
                        try
                        {
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).XmlAttributeValue = Convert.ToInt32(XmlElementAttributeTelemetry1.Value);
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).SetValueFromString(XmlElementToTransform.Value.ToString());
                        }
                        catch
                        {
                        }
                    }

                    var XmlElementAttributeTelemetry2 = XmlElementToTransform.Attribute("Telemetry2");
                    if (XmlElementAttributeTelemetry2 != null)
                    {
                        try
                        {
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).XmlAttributeValue = Convert.ToInt32(XmlElementAttributeTelemetry2.Value);
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).SetValueFromString(XmlElementToTransform.Value.ToString());
                        }
                        catch
                        {
                        }
                    }

                    var XmlElementAttributeTelemetry3 = XmlElementToTransform.Attribute("Telemetry3");
                    if (XmlElementAttributeTelemetry3 != null)
                    {
                        try
                        {
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).XmlAttributeValue = Convert.ToInt32(XmlElementAttributeTelemetry3.Value);
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).SetValueFromString(XmlElementToTransform.Value.ToString());
                        }
                        catch
                        {
                        }
                    }

                    // The RPM and flash attributes all feed RevLedValue. The last one present
                    // among RPMRaw, RPMPercentage, RPMRawFlash, RPMPercentageFlash and
                    // RevLedFlashIntervall decides it.
                    var XmlElementAttributeRPMRaw = XmlElementToTransform.Attribute("RPMRaw");
                    if (XmlElementAttributeRPMRaw != null)
                    {
                        try
                        {
                            // Slash and comma become a dot before parsing with the invariant
                            // culture, so 75,5 and 75/5 both read as 75.5. By contrast, 1,234.5
                            // becomes 1.234.5, fails to parse, and is skipped.
                            float RevLedValue = (float)Convert.ToDecimal(XmlElementAttributeRPMRaw.Value.Replace("/", ".").Replace(",", "."), CultureInfo.InvariantCulture);
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).RevLedValue = RevLedValue;
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).SetValueFromString(XmlElementToTransform.Value.ToString());
                        }
                        catch
                        {
                        }
                    }

                    var XmlElementAttributeRPMPercentage = XmlElementToTransform.Attribute("RPMPercentage");
                    if (XmlElementAttributeRPMPercentage != null)
                    {
                        try
                        {
                            float RevLedValue = (float)Convert.ToDecimal(XmlElementAttributeRPMPercentage.Value.Replace("/", ".").Replace(",", "."), CultureInfo.InvariantCulture);
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).RevLedValue = RevLedValue;
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).SetValueFromString(XmlElementToTransform.Value.ToString());
                        }
                        catch
                        {
                        }
                    }

                    // Handled like the Telemetry attributes, overwriting any XmlAttributeValue
                    // they set.
                    var XmlElementAttributeRevLedEnabled = XmlElementToTransform.Attribute("RevLedEnabled");
                    if (XmlElementAttributeRevLedEnabled != null)
                    {
                        try
                        {
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).XmlAttributeValue = Convert.ToInt32(XmlElementAttributeRevLedEnabled.Value);
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).SetValueFromString(XmlElementToTransform.Value.ToString());
                        }
                        catch
                        {
                        }
                    }


                    // Parsed like RPMRaw; a present flash value replaces whatever RPMRaw or
                    // RPMPercentage stored.
                    var XmlElementAttributeRPMRawFlash = XmlElementToTransform.Attribute("RPMRawFlash");
                    if (XmlElementAttributeRPMRawFlash != null)
                    {
                        try
                        {
                            float RevLedValue = (float)Convert.ToDecimal(XmlElementAttributeRPMRawFlash.Value.Replace("/", ".").Replace(",", "."), CultureInfo.InvariantCulture);
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).RevLedValue = RevLedValue;
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).SetValueFromString(XmlElementToTransform.Value.ToString());

                        }
                        catch
                        {
                        }
                    }

                    var XmlElementAttributeRPMPercentageFlash = XmlElementToTransform.Attribute("RPMPercentageFlash");
                    if (XmlElementAttributeRPMPercentageFlash != null)
                    {
                        try
                        {
                            float RevLedValue = (float)Convert.ToDecimal(XmlElementAttributeRPMPercentageFlash.Value.Replace("/", ".").Replace(",", "."), CultureInfo.InvariantCulture);
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).RevLedValue = RevLedValue;
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).SetValueFromString(XmlElementToTransform.Value.ToString());
                        }
                        catch
                        {
                        }
                    }

                    // Parsed like the RPM attributes and stored in the same RevLedValue, so when
                    // present it replaces the flash thresholds read above.
                    var XmlElementAttributeRevLedFlashIntervall = XmlElementToTransform.Attribute("RevLedFlashIntervall");
                    if (XmlElementAttributeRevLedFlashIntervall != null)
                    {
                        try
                        {
                            float RevLedValue = (float)Convert.ToDecimal(XmlElementAttributeRevLedFlashIntervall.Value.Replace("/", ".").Replace(",", "."), CultureInfo.InvariantCulture);
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).RevLedValue = RevLedValue;
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).SetValueFromString(XmlElementToTransform.Value.ToString());
                        }
                        catch
                        {
                        }
                    }

                    // Handled last among the integer attributes, so it decides XmlAttributeValue
                    // whenever present.
                    var XmlElementAttributeRevLedFlashEnabled = XmlElementToTransform.Attribute("RevLedFlashEnabled");
                    if (XmlElementAttributeRevLedFlashEnabled != null)
                    {
                        try
                        {
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).XmlAttributeValue = Convert.ToInt32(XmlElementAttributeRevLedFlashEnabled.Value);
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).SetValueFromString(XmlElementToTransform.Value.ToString());
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    // The exact type test sends only PCLedRevAndFlagControlBindingValue itself to
                    // LedDefaultColorApply; subclasses and every other type get DefaultValueApply.
                    if (this[Setting.Key].GetType() == typeof(PCLedRevAndFlagControlBindingValue))
                    {
                        ((PCLedRevAndFlagControlBindingValue)this[Setting.Key]).LedDefaultColorApply();
                    }
                    else
                    {
                        this[Setting.Key].DefaultValueApply();
                    }
                }
            }
            #endregion

            // Reaching here means the device element was found or the version allowed its absence.
            // Failures in the guarded attribute steps do not change the result.
            return true;
        }

        /// <summary>
        /// Uses the same version and parent-node handling as XmlTransformToSettings, with four
        /// differences. Disabled is applied through PCLedBacklightButtonsControlBindingValue and
        /// followed by SetValueFromString rather than LedColorSetFromValue. Only Telemetry1–3,
        /// RPMRaw and RPMPercentage are read. Defaults use the backlight type's colour reset.
        /// </summary>
        public override bool XmlTransformToSettingsBacklightButtons(XDocument XmlFile, string XmlParentName)
        {
            #region Basic Settings

            // As in XmlTransformToSettings, a missing Settings element or Version attribute throws
            // out of this method.
            decimal xmlVersion = Convert.ToDecimal(XmlFile.Descendants("Settings").Select(Descendant => Descendant).Last().Attribute("Version").Value, CultureInfo.InvariantCulture);
            decimal lastVersion = Convert.ToDecimal("2.1", CultureInfo.InvariantCulture);
            bool isDevicesWithoutXmlDevicesParent = xmlVersion != lastVersion;

            var XmlParentNodeCollection = XmlFile.Descendants(XmlParentName).Select(Descendant => Descendant);
            if (XmlParentNodeCollection.Count() != 0)
            {
                XmlParentNode = XmlParentNodeCollection.Last();
            }
            else if (XmlParentNodeCollection.Count() == 0 && isDevicesWithoutXmlDevicesParent == false)
            {
                // Device not found
                return false;
            }

            foreach (var Setting in this)
            {
                var XmlElement = Setting.Value;
                // Uses the same lookup as XmlTransformToSettings: direct children of every element
                // named XmlParentName, taking the last in document order.
                if (XmlParentNodeCollection.Elements(XmlElement.XmlKey).Count() > 0)
                {
                    var XmlElementToTransform = XmlParentNodeCollection.Elements(XmlElement.XmlKey).Last();

                    this[Setting.Key].SetValueFromString(XmlElementToTransform.Value.ToString());
                    // Not guarded: a bad Boolean text, or a value not of
                    // PCLedBacklightButtonsControlBindingValue, throws out of the method.
                    var XmlElementAttribute = XmlElementToTransform.Attribute("Disabled");
                    if (XmlElementAttribute != null)
                    {
                        ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).IsDisabled = Convert.ToBoolean(XmlElementAttribute.Value);
                        ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).SetValueFromString(XmlElementToTransform.Value.ToString());
                    }

                    // Telemetry1 to Telemetry3 overwrite XmlAttributeValue in that order, so
                    // Telemetry3 wins when all are present; failures are swallowed.
                    var XmlElementAttributeTelemetry1 = XmlElementToTransform.Attribute("Telemetry1");
                    if (XmlElementAttributeTelemetry1 != null)
                    {
                        try
                        {
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).XmlAttributeValue = Convert.ToInt32(XmlElementAttributeTelemetry1.Value);
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).SetValueFromString(XmlElementToTransform.Value.ToString());
                        }
                        catch
                        {
                        }
                    }

                    var XmlElementAttributeTelemetry2 = XmlElementToTransform.Attribute("Telemetry2");
                    if (XmlElementAttributeTelemetry2 != null)
                    {
                        try
                        {
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).XmlAttributeValue = Convert.ToInt32(XmlElementAttributeTelemetry2.Value);
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).SetValueFromString(XmlElementToTransform.Value.ToString());
                        }
                        catch
                        {
                        }
                    }

                    var XmlElementAttributeTelemetry3 = XmlElementToTransform.Attribute("Telemetry3");
                    if (XmlElementAttributeTelemetry3 != null)
                    {
                        try
                        {
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).XmlAttributeValue = Convert.ToInt32(XmlElementAttributeTelemetry3.Value);
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).SetValueFromString(XmlElementToTransform.Value.ToString());
                        }
                        catch
                        {
                        }
                    }

                    // RPMRaw and then RPMPercentage set RevLedValue, so RPMPercentage wins when
                    // both exist. Separators become a dot as in XmlTransformToSettings, so 60,5
                    // reads as 60.5.
                    var XmlElementAttributeRPMRaw = XmlElementToTransform.Attribute("RPMRaw");
                    if (XmlElementAttributeRPMRaw != null)
                    {
                        try
                        {
                            float RevLedValue = (float)Convert.ToDecimal(XmlElementAttributeRPMRaw.Value.Replace("/", ".").Replace(",", "."), CultureInfo.InvariantCulture);
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).RevLedValue = RevLedValue;
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).SetValueFromString(XmlElementToTransform.Value.ToString());
                        }
                        catch
                        {
                        }
                    }

                    var XmlElementAttributeRPMPercentage = XmlElementToTransform.Attribute("RPMPercentage");
                    if (XmlElementAttributeRPMPercentage != null)
                    {
                        try
                        {
                            float RevLedValue = (float)Convert.ToDecimal(XmlElementAttributeRPMPercentage.Value.Replace("/", ".").Replace(",", "."), CultureInfo.InvariantCulture);
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).RevLedValue = RevLedValue;
                            ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).SetValueFromString(XmlElementToTransform.Value.ToString());
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    // Only the exact backlight type gets LedDefaultColorApply; subclasses and
                    // every other type get DefaultValueApply.
                    if (this[Setting.Key].GetType() == typeof(PCLedBacklightButtonsControlBindingValue))
                    {
                        ((PCLedBacklightButtonsControlBindingValue)this[Setting.Key]).LedDefaultColorApply();
                    }
                    else
                    {
                        this[Setting.Key].DefaultValueApply();
                    }
                }
            }
            #endregion

            // True is returned even when guarded attribute steps failed. False comes only from a
            // missing device element under version 2.1.
            return true;
        }
    }
}
