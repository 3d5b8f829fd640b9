/*
 * Copies a keyed collection of LED control binding values to and from XML settings trees. The
 * three XmlBuildFromSettings variants walk every entry, find each matching parent element under
 * XmlParentNode, and either add a new element or overwrite the last existing one, writing a
 * Disabled attribute for rev-and-flag LED values. The two XmlTransformToSettings variants work the
 * other way: they read the file version and the parent element, then load each setting from its
 * element and attributes, or apply defaults when the element is absent. Clone makes a per-entry
 * copy of the collection, and GetValueAsString formats numbers with the invariant culture for
 * attribute output.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Collections.Concurrent;
using PCCOLORS = ObriRio.COLORIDX;


namespace ObriRio
{

    /// <summary>
    /// Container for LED-related binding values, built on PCControlBindingValueContainer, which
    /// supplies the key/value enumeration, TryAdd, the indexer and XmlParentNode used throughout.
    /// </summary>
    public class PCLedControlBindingValueContainer : PCControlBindingValueContainer
    {
        /// <summary>
        /// Backing fields for the two rev LED view models; both start null and are only set through
        /// the properties below, which add no checks or notifications.
        /// </summary>
        private PCViewModelRevLed m_PCDeviceWheelLedRev = null;
        private PCViewModelRevLed m_PCDeviceBaselLedRev = null;

        public PCViewModelRevLed PCDeviceWheelLedRev
        {
            get { return m_PCDeviceWheelLedRev; }
            set { m_PCDeviceWheelLedRev = value; }
        }

        public PCViewModelRevLed PCDeviceBaseLedRev
        {
            get { return m_PCDeviceBaselLedRev; }
            set { m_PCDeviceBaselLedRev = value; }
        }

        /// <summary>
        /// The parameterless form is the one Clone uses; the other passes the parent element name
        /// on to the base class.
        /// </summary>
        public PCLedControlBindingValueContainer() : base() { }
        public PCLedControlBindingValueContainer(string XmlParentName) : base(XmlParentName) { }

        /// <summary>
        /// Builds the copy entry by entry; the PCDeviceWheelLedRev and PCDeviceBaseLedRev view
        /// models are not carried over, so on the clone both stay null until set again.
        /// </summary>
        public override object Clone()
        {
            var ClonedPCControlBindingValueContainer = new PCLedControlBindingValueContainer();

            // The parent node is assigned before any entries are added, so the clone can write XML
            // straight away.
            ClonedPCControlBindingValueContainer.XmlParentNode = XmlParentNode;

            foreach (var Setting in this)
            {
                // The as-cast decides how the entry is copied: entries of the rev-and-flag LED
                // type are cloned and cast back to that type, while every other entry is cloned
                // through the indexer and cast to ControlBindingValue. Both go in under the
                // original key.
                var LedSetting = Setting.Value as PCLedRevAndFlagControlBindingValue;

                if (LedSetting == null)
                {
                    ClonedPCControlBindingValueContainer.TryAdd(Setting.Key, (ControlBindingValue)this[Setting.Key].Clone());
                }
                else
                {
                    ClonedPCControlBindingValueContainer.TryAdd(Setting.Key, (PCLedRevAndFlagControlBindingValue)LedSetting.Clone());
                }
            }

            return ClonedPCControlBindingValueContainer;
        }

        /// <summary>
        /// Writes every setting into the XML tree under XmlParentNode and returns true, or logs and
        /// returns false on the first exception.
        /// </summary>
        public override bool XmlBuildFromSettings()
        {
            try
            {
                foreach (var Setting in this)
                {
                    // A setting is written once for each element in the parent's subtree (the
                    // parent itself included) whose local name equals its XmlParentNodeName, so a
                    // name that appears twice gets the value twice and a name that never appears
                    // writes nothing.
                    foreach (XElement SettingXmlParentNode in XmlParentNode.DescendantsAndSelf().Where(SettingXmlParentNode => SettingXmlParentNode.Name.LocalName == Setting.Value.XmlParentNodeName))
                    {
                        PCLedRevAndFlagControlBindingValue PCLedRevAndFlagControlBindingValue = null;
                        // The direct cast throws for any other binding type, and the empty catch
                        // turns that into null, which is used below to choose plain output or
                        // output with the Disabled attribute.
                        try { PCLedRevAndFlagControlBindingValue = (PCLedRevAndFlagControlBindingValue)Setting.Value; } catch {}
                        
                        // Descendants searches the whole subtree below the matched parent rather
                        // than only its direct children. With no match a new child element is
                        // appended; otherwise only the last match in document order is updated.
                        if (SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Count() == 0)
                        {
                            if (PCLedRevAndFlagControlBindingValue == null)
                            {
                                SettingXmlParentNode.Add(new XElement(Setting.Value.XmlKey, Setting.Value.GetValueAsString()));
                            }
                            else
                            {
                                // Boolean ToString writes "True" or "False", which
                                // Convert.ToBoolean reads back when the file is loaded.
                                SettingXmlParentNode.Add(new XElement(Setting.Value.XmlKey, Setting.Value.GetValueAsString(), new XAttribute("Disabled", PCLedRevAndFlagControlBindingValue.IsDisabled.ToString())));
                            }
                        }
                        else
                        {
                            if (PCLedRevAndFlagControlBindingValue == null)
                            {
                                SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Value = Setting.Value.GetValueAsString();
                            }
                            else
                            {                                
                                SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Value = Setting.Value.GetValueAsString();
                                // The Disabled attribute is set, and added if the existing element
                                // has none.
                                SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().SetAttributeValue("Disabled", PCLedRevAndFlagControlBindingValue.IsDisabled.ToString());
                            }
                        }
                    }
                }

                return true;
            }

            catch (Exception Ex)
            {
                // The try surrounds the whole loop, so a failure partway through returns false but
                // leaves every element already added or changed in the tree.
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PrivateDynamicFfbSave | Failed! " + Ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same add-or-update walk as XmlBuildFromSettings, extended with a per-setting
        /// XmlAttribute whose value comes from XmlAttributeValue, or from RevLedValue when that is
        /// non-zero.
        /// </summary>
        public override bool XmlBuildFromSettingsBacklightButtons()
        {
            try
            {
                foreach (var Setting in this)
                {
                    foreach (XElement SettingXmlParentNode in XmlParentNode.DescendantsAndSelf().Where(SettingXmlParentNode => SettingXmlParentNode.Name.LocalName == Setting.Value.XmlParentNodeName))
                    {
                        PCLedRevAndFlagControlBindingValue PCLedRevAndFlagControlBindingValue = null;
                        try { PCLedRevAndFlagControlBindingValue = (PCLedRevAndFlagControlBindingValue)Setting.Value; } catch { }
                        
                        if (SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Count() == 0)
                        {
                            if (PCLedRevAndFlagControlBindingValue == null)
                            {                                
                                // New non-LED elements get the setting's own attribute only when
                                // XmlAttribute is set; RevLedValue is not consulted on this path,
                                // so a new element always carries XmlAttributeValue.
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
                                SettingXmlParentNode.Add(new XElement(Setting.Value.XmlKey, Setting.Value.GetValueAsString(), new XAttribute("Disabled", PCLedRevAndFlagControlBindingValue.IsDisabled.ToString())));
                            }
                        }
                        else
                        {
                            if (PCLedRevAndFlagControlBindingValue == null)
                            {
                                if (Setting.Value.XmlAttribute != null)
                                {
                                    SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Value = Setting.Value.GetValueAsString();
                                    // Attribute returns null when the existing element lacks this
                                    // attribute, and the resulting exception ends the whole method
                                    // through the outer catch with false.
                                    SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Attribute(Setting.Value.XmlAttribute).Value = Setting.Value.XmlAttributeValue.ToString();

                                    // A non-zero RevLedValue takes the place of XmlAttributeValue
                                    // in the attribute, formatted with the invariant culture; for
                                    // example 85.5f is written as "85.5" even where the current
                                    // culture would write "85,5". The element value is written
                                    // again here as well.
                                    if (Setting.Value.RevLedValue != 0f)
                                    {
                                        SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Value = Setting.Value.GetValueAsString();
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
                                // For rev-and-flag LED entries the value and attribute follow the
                                // same steps as the branch above, and Disabled is added
                                // afterwards.
                                if (Setting.Value.XmlAttribute != null)
                                {
                                    SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Value = Setting.Value.GetValueAsString();
                                    SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Attribute(Setting.Value.XmlAttribute).Value = Setting.Value.XmlAttributeValue.ToString();

                                    if (Setting.Value.RevLedValue != 0f)
                                    {
                                        SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Value = Setting.Value.GetValueAsString();
                                        SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Attribute(Setting.Value.XmlAttribute).Value = GetValueAsString(Setting.Value.RevLedValue);
                                    }
                                }
                                else
                                {
                                    SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Value = Setting.Value.GetValueAsString();
                                }

                                // Disabled is set after the value and attribute, and added if the
                                // existing element lacks it.
                                SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().SetAttributeValue("Disabled", PCLedRevAndFlagControlBindingValue.IsDisabled.ToString());
                            }
                        }
                    }
                }

                return true;
            }

            catch (Exception Ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PrivateDynamicFfbSave | Failed! " + Ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// The dynamic argument binds at run time to the value's ToString(IFormatProvider)
        /// overload, so numeric types format with a '.' decimal separator. A type without that
        /// overload throws at run time, and in the callers that exception is caught and turned into
        /// false.
        /// </summary>
        public string GetValueAsString(dynamic value)
        {
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Same add-or-update walk as XmlBuildFromSettings, except that existing rev-and-flag LED
        /// elements first have their nine color indexes limited to fixed colors.
        /// </summary>
        public bool XmlBuildFromSettingsBase()
        {
            try
            {
                foreach (var Setting in this)
                {
                    foreach (XElement SettingXmlParentNode in XmlParentNode.DescendantsAndSelf().Where(SettingXmlParentNode => SettingXmlParentNode.Name.LocalName == Setting.Value.XmlParentNodeName))
                    {
                        PCLedRevAndFlagControlBindingValue PCLedRevAndFlagControlBindingValue = null;
                        try { PCLedRevAndFlagControlBindingValue = (PCLedRevAndFlagControlBindingValue)Setting.Value; } catch { }
                        
                        if (SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Count() == 0)
                        {
                            if (PCLedRevAndFlagControlBindingValue == null)
                            {
                                SettingXmlParentNode.Add(new XElement(Setting.Value.XmlKey, Setting.Value.GetValueAsString()));
                            }
                            else
                            {
                                // A newly added element is written with the colors exactly as they
                                // stand, because the limiting below runs only when the element
                                // already exists.
                                SettingXmlParentNode.Add(new XElement(Setting.Value.XmlKey, Setting.Value.GetValueAsString(), new XAttribute("Disabled", PCLedRevAndFlagControlBindingValue.IsDisabled.ToString())));
                            }
                            
                        }
                        else
                        {
                            if (PCLedRevAndFlagControlBindingValue == null)
                            {
                                SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Value = Setting.Value.GetValueAsString();
                            }
                            else
                            {
                                // Each index keeps its group color or OFF; any other color is
                                // replaced by the group color. Indexes 1–3 are limited to GREEN,
                                // 4–6 to RED and 7–9 to BLUE, so a RED at index 2 becomes GREEN
                                // and OFF at index 5 stays OFF. The setting object is changed in
                                // place, so the in-memory setting keeps the limited colors after
                                // the save.
                                if (PCLedRevAndFlagControlBindingValue.LedColorIndex1 != (int)PCCOLORS.GREEN && PCLedRevAndFlagControlBindingValue.LedColorIndex1 != (int)PCCOLORS.OFF)
                                {
                                    PCLedRevAndFlagControlBindingValue.LedColorIndex1 = (int)PCCOLORS.GREEN;
                                }

                                if (PCLedRevAndFlagControlBindingValue.LedColorIndex2 != (int)PCCOLORS.GREEN && PCLedRevAndFlagControlBindingValue.LedColorIndex2 != (int)PCCOLORS.OFF)
                                {
                                    PCLedRevAndFlagControlBindingValue.LedColorIndex2 = (int)PCCOLORS.GREEN;
                                }

                                if (PCLedRevAndFlagControlBindingValue.LedColorIndex3 != (int)PCCOLORS.GREEN && PCLedRevAndFlagControlBindingValue.LedColorIndex3 != (int)PCCOLORS.OFF)
                                {
                                    PCLedRevAndFlagControlBindingValue.LedColorIndex3 = (int)PCCOLORS.GREEN;
                                }

                                if (PCLedRevAndFlagControlBindingValue.LedColorIndex4 != (int)PCCOLORS.RED && PCLedRevAndFlagControlBindingValue.LedColorIndex4 != (int)PCCOLORS.OFF)
                                {
                                    PCLedRevAndFlagControlBindingValue.LedColorIndex4 = (int)PCCOLORS.RED;
                                }

                                if (PCLedRevAndFlagControlBindingValue.LedColorIndex5 != (int)PCCOLORS.RED && PCLedRevAndFlagControlBindingValue.LedColorIndex5 != (int)PCCOLORS.OFF)
                                {
                                    PCLedRevAndFlagControlBindingValue.LedColorIndex5 = (int)PCCOLORS.RED;
                                }

                                if (PCLedRevAndFlagControlBindingValue.LedColorIndex6 != (int)PCCOLORS.RED && PCLedRevAndFlagControlBindingValue.LedColorIndex6 != (int)PCCOLORS.OFF)
                                {
                                    PCLedRevAndFlagControlBindingValue.LedColorIndex6 = (int)PCCOLORS.RED;
                                }

                                if (PCLedRevAndFlagControlBindingValue.LedColorIndex7 != (int)PCCOLORS.BLUE && PCLedRevAndFlagControlBindingValue.LedColorIndex7 != (int)PCCOLORS.OFF)
                                {
                                    PCLedRevAndFlagControlBindingValue.LedColorIndex7 = (int)PCCOLORS.BLUE;
                                }

                                if (PCLedRevAndFlagControlBindingValue.LedColorIndex8 != (int)PCCOLORS.BLUE && PCLedRevAndFlagControlBindingValue.LedColorIndex8 != (int)PCCOLORS.OFF)
                                {
                                    PCLedRevAndFlagControlBindingValue.LedColorIndex8 = (int)PCCOLORS.BLUE;
                                }
                                if (PCLedRevAndFlagControlBindingValue.LedColorIndex9 != (int)PCCOLORS.BLUE && PCLedRevAndFlagControlBindingValue.LedColorIndex9 != (int)PCCOLORS.OFF)
                                {
                                    PCLedRevAndFlagControlBindingValue.LedColorIndex9 = (int)PCCOLORS.BLUE;
                                }

                                // The value is serialized only after all nine indexes are limited,
                                // and the Disabled attribute is then set or added on that same
                                // last element.
                                SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().Value = Setting.Value.GetValueAsString();
                                SettingXmlParentNode.Descendants(Setting.Value.XmlKey).Last().SetAttributeValue("Disabled", PCLedRevAndFlagControlBindingValue.IsDisabled.ToString());
                            }
                        }
                    }
                }

                return true;
            }

            catch (Exception Ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PrivateDynamicFfbSave | Failed! " + Ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Loads settings from XmlFile and returns false only when the parent element is missing
        /// and the file version equals 4.8. Parsing the version runs outside any try, so a file
        /// with no Settings element or no Version attribute throws to the caller.
        /// </summary>
        public override bool XmlTransformToSettings(XDocument XmlFile, string XmlParentName)
        {
            // The version comes from the last Settings element anywhere in the document and is
            // parsed with the invariant culture, so "4.8" reads as 4.8 under any regional
            // settings.
            decimal XmlFileVersionDecimal = Convert.ToDecimal(XmlFile.Descendants("Settings").Select(Descendant => Descendant).Last().Attribute("Version").Value, System.Globalization.CultureInfo.InvariantCulture);
            decimal AppVersion = Convert.ToDecimal("4.8", System.Globalization.CultureInfo.InvariantCulture);



            // Any version other than 4.8, higher or lower, counts as old; for example "4.7" gives
            // 4.7 != 4.8, so the flag is true.
            bool XmlVersionIsOld = XmlFileVersionDecimal != AppVersion;

            var XmlSettings = XmlFile.Descendants(XmlParentName).Select(Descendant => Descendant);

            // When several elements carry XmlParentName, the last becomes XmlParentNode, which the
            // build methods later write into.
            if(XmlSettings.Count() != 0)
            {
                 XmlParentNode = XmlSettings.Last();
            }
            else if(XmlSettings.Count() == 0 && !XmlVersionIsOld)
            {
                // A current-version file without the parent element is rejected. An old-version
                // file without it continues with an empty sequence and an unchanged XmlParentNode,
                // so every setting below falls to its defaults.
                return false;
            }

            foreach (var SettingDictionary in this)
            {
                ControlBindingValue Setting = SettingDictionary.Value;

                // Elements looks only at direct children of the matched parent elements, taking
                // the last match. When none exists, an entry whose runtime type is exactly
                // PCLedRevAndFlagControlBindingValue gets LedDefaultColorApply, and any other
                // type, subclasses included, gets DefaultValueApply.
                if (XmlSettings.Elements(Setting.XmlKey).Count() > 0)
                {
                    var SettingXmlNode = XmlSettings.Elements(Setting.XmlKey).Last();

                    // The element text is applied first through the indexer, and each attribute
                    // handled below can then change the same entry again.
                    this[SettingDictionary.Key].SetValueFromString(SettingXmlNode.Value.ToString());

                    System.Xml.Linq.XAttribute XmlDisabled = SettingXmlNode.Attribute("Disabled");
                    // This cast runs outside any try, so a Disabled attribute on an element whose
                    // setting is another type throws to the caller. Convert.ToBoolean accepts
                    // "True" or "False" in any letter case, matching what the build methods write.
                    if (XmlDisabled != null)
                    {
                        ((PCLedRevAndFlagControlBindingValue)this[SettingDictionary.Key]).IsDisabled = Convert.ToBoolean(XmlDisabled.Value);
                        ((PCLedRevAndFlagControlBindingValue)this[SettingDictionary.Key]).LedColorSetFromValue();
                    }
                    // Each attribute block stores its number and then parses the element text
                    // again through SetValueFromString. Its own catch discards a failed cast or
                    // parse and leaves the other attributes unaffected. When several attributes
                    // are present, the later ones in this order overwrite XmlAttributeValue or
                    // RevLedValue.
                    System.Xml.Linq.XAttribute XmlTelemetry1 = SettingXmlNode.Attribute("Telemetry1");
                    if (XmlTelemetry1 != null)
                    {
                        try
                        {
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).XmlAttributeValue = Convert.ToInt32(XmlTelemetry1.Value);
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).SetValueFromString(SettingXmlNode.Value.ToString());
                        }
                        catch { }
                    }

                    System.Xml.Linq.XAttribute XmlTelemetry2 = SettingXmlNode.Attribute("Telemetry2");
                    if (XmlTelemetry2 != null)
                    {
                        try
                        {
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).XmlAttributeValue = Convert.ToInt32(XmlTelemetry2.Value);
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).SetValueFromString(SettingXmlNode.Value.ToString());
                        }
                        catch { }
                    }

                    System.Xml.Linq.XAttribute XmlTelemetry3 = SettingXmlNode.Attribute("Telemetry3");
                    if (XmlTelemetry3 != null)
                    {
                        try
                        {
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).XmlAttributeValue = Convert.ToInt32(XmlTelemetry3.Value);
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).SetValueFromString(SettingXmlNode.Value.ToString());
                        }
                        catch { }
                    }

                    System.Xml.Linq.XAttribute XmlRPMRaw = SettingXmlNode.Attribute("RPMRaw");
                    if (XmlRPMRaw != null)
                    {
                        try
                        {
                            // Slashes and commas are turned into dots before the invariant parse,
                            // so "85,5" and "85/5" both become 85.5, which is stored as a float. A
                            // value with a thousands separator, such as "1,234.5", becomes
                            // "1.234.5" and fails, leaving RevLedValue unchanged.
                            var telemValue = (float)Convert.ToDecimal(XmlRPMRaw.Value.Replace("/", ".").Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).RevLedValue = telemValue;
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).SetValueFromString(SettingXmlNode.Value.ToString());
                        }
                        catch { }

                    }

                    System.Xml.Linq.XAttribute XmlRPMPercentage = SettingXmlNode.Attribute("RPMPercentage");
                    if (XmlRPMPercentage != null)
                    {
                        try
                        {
                            var telemValue = (float)Convert.ToDecimal(XmlRPMPercentage.Value.Replace("/", ".").Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).RevLedValue = telemValue;
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).SetValueFromString(SettingXmlNode.Value.ToString());
                        }
                        catch { }

                    }

                    // RevLedEnabled and RevLedFlashEnabled are read as integers, so "1" parses but
                    // "True" throws and is ignored. They go into XmlAttributeValue like the
                    // Telemetry attributes.
                    System.Xml.Linq.XAttribute XmlRevLedEnabled = SettingXmlNode.Attribute("RevLedEnabled");
                    if (XmlRevLedEnabled != null)
                    {
                        try
                        {
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).XmlAttributeValue = Convert.ToInt32(XmlRevLedEnabled.Value);
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).SetValueFromString(SettingXmlNode.Value.ToString());
                        }
                        catch { }

                    }

                    System.Xml.Linq.XAttribute XmlRPMRawFlash = SettingXmlNode.Attribute("RPMRawFlash");
                    if (XmlRPMRawFlash != null)
                    {
                        try
                        {
                            var telemValue = (float)Convert.ToDecimal(XmlRPMRawFlash.Value.Replace("/", ".").Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).RevLedValue = telemValue;
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).SetValueFromString(SettingXmlNode.Value.ToString());
                        }
                        catch { }

                    }

                    System.Xml.Linq.XAttribute XmlRPMPercentageFlash = SettingXmlNode.Attribute("RPMPercentageFlash");
                    if (XmlRPMPercentageFlash != null)
                    {
                        try
                        {
                            var telemValue = (float)Convert.ToDecimal(XmlRPMPercentageFlash.Value.Replace("/", ".").Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).RevLedValue = telemValue;
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).SetValueFromString(SettingXmlNode.Value.ToString());
                        }
                        catch { }

                    }

                    // The flash interval is stored in RevLedValue, as the four RPM attributes are,
                    // so whichever of these appears last in this order sets the value.
                    System.Xml.Linq.XAttribute XmlRevLedFlashIntervall = SettingXmlNode.Attribute("RevLedFlashIntervall");
                    if (XmlRevLedFlashIntervall != null)
                    {
                        try
                        {
                            var telemValue = (float)Convert.ToDecimal(XmlRevLedFlashIntervall.Value.Replace("/", ".").Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).RevLedValue = telemValue;
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).SetValueFromString(SettingXmlNode.Value.ToString());
                        }
                        catch { }

                    }

                    System.Xml.Linq.XAttribute XmlRevLedFlashEnabled = SettingXmlNode.Attribute("RevLedFlashEnabled");
                    if (XmlRevLedFlashEnabled != null)
                    {
                        try
                        {
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).XmlAttributeValue = Convert.ToInt32(XmlRevLedFlashEnabled.Value);
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).SetValueFromString(SettingXmlNode.Value.ToString());
                        }
                        catch { }

                    }
                }
                else if (SettingDictionary.Value.GetType() == typeof(PCLedRevAndFlagControlBindingValue))
                {
                    ((PCLedRevAndFlagControlBindingValue)this[SettingDictionary.Key]).LedDefaultColorApply();
                }
                else
                {
                    this[SettingDictionary.Key].DefaultValueApply();
                }
            }

            return true;
        }

        /// <summary>
        /// Backlight-button version of XmlTransformToSettings with the same version check and
        /// parent lookup, and the same early return. It handles only Disabled, Telemetry1–3, RPMRaw
        /// and RPMPercentage, and its fallback uses the backlight-button type.
        /// </summary>
        public override bool XmlTransformToSettingsBacklightButtons(XDocument XmlFile, string XmlParentName)
        {
            decimal XmlFileVersionDecimal = Convert.ToDecimal(XmlFile.Descendants("Settings").Select(Descendant => Descendant).Last().Attribute("Version").Value, System.Globalization.CultureInfo.InvariantCulture);
            decimal AppVersion = Convert.ToDecimal("4.8", System.Globalization.CultureInfo.InvariantCulture);



            bool XmlVersionIsOld = XmlFileVersionDecimal != AppVersion;

            var XmlSettings = XmlFile.Descendants(XmlParentName).Select(Descendant => Descendant);

            if(XmlSettings.Count() != 0)
            {
                 XmlParentNode = XmlSettings.Last();
            }
            else if(XmlSettings.Count() == 0 && !XmlVersionIsOld)
            {
                return false;
            }

            foreach (var SettingDictionary in this)
            {
                ControlBindingValue Setting = SettingDictionary.Value;

                if (XmlSettings.Elements(Setting.XmlKey).Count() > 0)
                {
                    var SettingXmlNode = XmlSettings.Elements(Setting.XmlKey).Last();

                    this[SettingDictionary.Key].SetValueFromString(SettingXmlNode.Value.ToString());

                    // Here Disabled is cast to the backlight-button type, and the element text is
                    // parsed again instead of calling LedColorSetFromValue. The cast is still
                    // outside any try, so another binding type throws to the caller.
                    System.Xml.Linq.XAttribute XmlDisabled = SettingXmlNode.Attribute("Disabled");
                    if (XmlDisabled != null)
                    {
                        ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).IsDisabled = Convert.ToBoolean(XmlDisabled.Value);
                        ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).SetValueFromString(SettingXmlNode.Value.ToString());
                    }
                    System.Xml.Linq.XAttribute XmlTelemetry1 = SettingXmlNode.Attribute("Telemetry1");
                    if (XmlTelemetry1 != null)
                    {
                        try
                        {
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).XmlAttributeValue = Convert.ToInt32(XmlTelemetry1.Value);
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).SetValueFromString(SettingXmlNode.Value.ToString());
                        }
                        catch { }
                    }

                    System.Xml.Linq.XAttribute XmlTelemetry2 = SettingXmlNode.Attribute("Telemetry2");
                    if (XmlTelemetry2 != null)
                    {
                        try
                        {
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).XmlAttributeValue = Convert.ToInt32(XmlTelemetry2.Value);
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).SetValueFromString(SettingXmlNode.Value.ToString());
                        }
                        catch { }
                    }

                    System.Xml.Linq.XAttribute XmlTelemetry3 = SettingXmlNode.Attribute("Telemetry3");
                    if (XmlTelemetry3 != null)
                    {
                        try
                        {
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).XmlAttributeValue = Convert.ToInt32(XmlTelemetry3.Value);
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).SetValueFromString(SettingXmlNode.Value.ToString());
                        }
                        catch { }
                    }

                    // The same separator handling as in XmlTransformToSettings: "/" and "," become
                    // "." before the invariant decimal parse, so "70,25" is stored as 70.25f, and
                    // a failed parse is ignored.
                    System.Xml.Linq.XAttribute XmlRPMRaw = SettingXmlNode.Attribute("RPMRaw");
                    if (XmlRPMRaw != null)
                    {
                        try
                        {
                            var telemValue = (float)Convert.ToDecimal(XmlRPMRaw.Value.Replace("/", ".").Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).RevLedValue = telemValue;
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).SetValueFromString(SettingXmlNode.Value.ToString());
                        }
                        catch { }

                    }

                    System.Xml.Linq.XAttribute XmlRPMPercentage = SettingXmlNode.Attribute("RPMPercentage");
                    if (XmlRPMPercentage != null)
                    {
                        try
                        {
                            var telemValue = (float)Convert.ToDecimal(XmlRPMPercentage.Value.Replace("/", ".").Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).RevLedValue = telemValue;
                            ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).SetValueFromString(SettingXmlNode.Value.ToString());
                        }
                        catch { }
                    }
                }
                else if (SettingDictionary.Value.GetType() == typeof(PCLedBacklightButtonsControlBindingValue))
                {
                    ((PCLedBacklightButtonsControlBindingValue)this[SettingDictionary.Key]).LedDefaultColorApply();
                }
                else
                {
                    // Entries whose runtime type is not exactly
                    // PCLedBacklightButtonsControlBindingValue, and that have no element in the
                    // file, reset to their own default value.
                    this[SettingDictionary.Key].DefaultValueApply();
                }
            }

            return true;
        }
    }
}
