/*
 * Holds setting rows keyed by name in a concurrent dictionary and moves them to and from XML. The
 * build methods write each row's value, and in the backlight-button form an attribute as well,
 * into the XmlParentNode tree under nodes named by the row. The transform methods find the section
 * in a loaded settings document, make it the new XmlParentNode and read each row back, applying
 * defaults for missing keys. XmlAddElement shapes the tree before a build.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace ObriRio
{
    /// <summary>
    /// The setting rows of one tab section by key, and the XML node they are saved under.
    /// </summary>
    public class PCControlBindingValueContainer : ConcurrentDictionary<string, ControlBindingValue>, ICloneable
    {
        public PCControlBindingValueContainer() { }

        public PCControlBindingValueContainer(string XmlParentName)
        {
            // The parameterless constructor leaves XmlParentNode null, so it must be set before
            // XmlAddElement or a build.
            XmlParentNode = new XElement(XmlParentName);
        }

        public XElement XmlParentNode { get; set; }

        /// <summary>
        /// Adds an empty Child element under the last Parent element of XmlParentNode (or itself).
        /// </summary>
        public void XmlAddElement(string Parent, string Child)
        {
            // DescendantsAndSelf returns nodes in document order, so the last match is picked;
            // when none exists nothing is added.
            XElement ParentNode = XmlParentNode.DescendantsAndSelf(Parent).LastOrDefault();
            // An existing Child is kept, so repeated calls add it at most once.
            if (ParentNode != null && ParentNode.Element(Child) == null)
            {
                ParentNode.Add(new XElement(Child));
            }
        }

        /// <summary>
        /// Resets every row whose key starts with KeyPrefix (all rows without one).
        /// </summary>
        public void DefaultValuesApply(string KeyPrefix = "")
        {
            // Enumerating a ConcurrentDictionary takes no lock, so a row added during the loop may
            // or may not be reset.
            foreach (var Setting in this.Where(Setting => Setting.Key.StartsWith(KeyPrefix)))
            {
                Setting.Value.DefaultValueApply();
            }
        }

        /// <summary>
        /// Copies every row; the copy shares XmlParentNode with this container.
        /// </summary>
        public virtual object Clone()
        {
            // The same XElement is assigned, so building from the copy edits this container's tree
            // as well.
            var Cloned = new PCControlBindingValueContainer { XmlParentNode = XmlParentNode };
            foreach (var Setting in this)
            {
                Cloned.TryAdd(Setting.Key, (ControlBindingValue)Setting.Value.Clone());
            }
            return Cloned;
        }

        public virtual bool XmlBuildFromSettings()
        {
            return PrivateXmlBuild(false);
        }

        public virtual bool XmlBuildFromSettingsBacklightButtons()
        {
            return PrivateXmlBuild(true);
        }

        public virtual bool XmlTransformToSettings(XDocument XmlFile, string XmlParentName)
        {
            return PrivateXmlTransform(XmlFile, XmlParentName, false);
        }

        public virtual bool XmlTransformToSettingsBacklightButtons(XDocument XmlFile, string XmlParentName)
        {
            return PrivateXmlTransform(XmlFile, XmlParentName, true);
        }

        /// <summary>
        /// Writes each row as &lt;XmlKey&gt;value&lt;/XmlKey&gt; into every node named
        /// XmlParentNodeName (updating the last existing one). WithAttribute also writes
        /// XmlAttribute, holding RevLedValue when that is set, else XmlAttributeValue.
        /// </summary>
        private bool PrivateXmlBuild(bool WithAttribute)
        {
            try
            {
                foreach (var Setting in this)
                {
                    ControlBindingValue Value = Setting.Value;
                    // ToList snapshots the matches because Parent.Add below changes the tree being
                    // enumerated; a row whose parent name matches no node is written nowhere.
                    foreach (XElement Parent in XmlParentNode.DescendantsAndSelf().Where(Node => Node.Name.LocalName == Value.XmlParentNodeName).ToList())
                    {
                        // Descendants rather than Elements, so an existing key nested at any depth
                        // is reused, the last one winning.
                        XElement Node = Parent.Descendants(Value.XmlKey).LastOrDefault();
                        if (Node == null)
                        {
                            Node = new XElement(Value.XmlKey);
                            Parent.Add(Node);
                        }
                        Node.Value = Value.GetValueAsString();
                        if (WithAttribute && !string.IsNullOrEmpty(Value.XmlAttribute))
                        {
                            // A non-zero RevLedValue takes precedence: 92.5 is written as "92.5"
                            // with a dot whatever the culture, while 0 writes XmlAttributeValue
                            // instead.
                            Node.SetAttributeValue(Value.XmlAttribute, Value.RevLedValue != 0f ? Value.RevLedValue.ToString(CultureInfo.InvariantCulture) : Value.XmlAttributeValue.ToString());
                        }
                    }
                }
                // A failure partway leaves the rows already written in the tree; the catch only
                // reports false.
                return true;
            }
            catch (Exception Ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCControlBindingValueContainer::XmlBuildFromSettings | Failed! " + Ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads the rows from the last XmlParentName node. A file of another version without
        /// that node resets the rows to their defaults; the current version returns false.
        /// </summary>
        private bool PrivateXmlTransform(XDocument XmlFile, string XmlParentName, bool WithAttributes)
        {
            try
            {
                // Read from the last Settings element; a missing element or attribute throws and
                // ends in the catch with false.
                decimal FileVersion = Convert.ToDecimal(XmlFile.Descendants("Settings").Last().Attribute("Version").Value, CultureInfo.InvariantCulture);
                // Compared as decimals, so "4.80" also counts as current while "4.7" counts as
                // old.
                bool IsOldVersion = FileVersion != Convert.ToDecimal("4.8", CultureInfo.InvariantCulture);

                var Parents = XmlFile.Descendants(XmlParentName).ToList();
                if (Parents.Count != 0)
                {
                    // The section found in the file becomes this container's node for later
                    // builds.
                    XmlParentNode = Parents.Last();
                }
                else if (!IsOldVersion)
                {
                    // A current-version file without the section leaves every row untouched.
                    return false;
                }

                // For an old file without the section Parents is empty, so every row falls through
                // to its default below.
                foreach (ControlBindingValue Value in Values)
                {
                    if (string.IsNullOrEmpty(Value.XmlKey))
                    {
                        continue;
                    }
                    // Elements looks only at direct children of each matching section, the last
                    // match winning.
                    XElement Node = Parents.Elements(Value.XmlKey).LastOrDefault();
                    if (Node == null)
                    {
                        Value.DefaultValueApply();
                        continue;
                    }
                    Value.SetValueFromString(Node.Value);
                    if (!WithAttributes)
                    {
                        continue;
                    }
                    foreach (XAttribute Attribute in Node.Attributes())
                    {
                        string Name = Attribute.Name.LocalName;
                        if (Name == "Telemetry1" || Name == "Telemetry2" || Name == "Telemetry3")
                        {
                            // A non-numeric value throws and ends the whole read with false, with
                            // earlier rows already set.
                            Value.XmlAttributeValue = Convert.ToInt32(Attribute.Value);
                        }
                        else if (Name == "RPMRaw" || Name == "RPMPercentage")
                        {
                            // A comma separator is turned into a dot first, so "87,5" and "87.5"
                            // both read as 87.5.
                            Value.RevLedValue = float.Parse(Attribute.Value.Replace(',', '.'), CultureInfo.InvariantCulture);
                        }
                    }
                }
                return true;
            }
            catch (Exception Ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCControlBindingValueContainer::XmlTransformToSettings " + XmlParentName + " | Failed! " + Ex.Message);
                return false;
            }
        }
    }
}
