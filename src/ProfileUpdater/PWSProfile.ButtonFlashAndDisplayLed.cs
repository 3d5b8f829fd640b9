/*
 * Migrates a saved XML settings file from one format version to the next, and reads one settings
 * block into an LED display object. Each Update method follows the same path: it loads the file
 * from the given path, edits the tree in memory, saves it back to the same path, and returns the
 * new version string, or "0" if anything throws. UpdateFrom3_0To3_1 depends on
 * GetPropertyDisplayLed, which reads the ThreeDigitLed block and also rewrites the root's
 * attributes in the document it receives. The save that follows writes both changes. FromLongValue
 * unpacks nine 4-bit LED codes from one packed number.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace ProfileUpdater
{
    public static partial class PWSProfile
    {
        /// <summary>
        /// Upgrades the file at path File in place and returns "2.2" on success, or "0" when any
        /// step throws. Failures include a missing file, malformed XML, a root element not named
        /// Settings, or a failed save. When a step before Save fails, the file on disk is left as
        /// it was, because every edit happens only in the in-memory document.
        /// </summary>
        private static string UpdateFrom2_1To2_2(String File)
        {
            try
            {
                // XmlDocument holds the whole file in memory, and nothing below touches the disk
                // until the Save call at the end.
                XmlDocument docu = new XmlDocument();

                /* load from file */
                docu.Load(File);

                // A bare name selected from the document matches only a document element named
                // Settings. Any other root name yields null, so the next line throws and the
                // method returns "0" without writing.
                XmlNode root = docu.SelectSingleNode("Settings");

                // Every root attribute is removed, not just the version, so no other attribute the
                // root carried survives. After the next lines, Version is the root's only
                // attribute.
                root.Attributes.RemoveAll();

                XmlAttribute attr = null;
                attr = docu.CreateAttribute("Version");
                attr.Value = "2.1";
                root.Attributes.Append(attr);

                // Only a LedBacklightButtons element that is a direct child of Settings is
                // matched. Without one, the button elements are skipped, but the file is still
                // saved with the rewritten root attributes.
                XmlNode node1 = root.SelectSingleNode("LedBacklightButtons");
                if (node1 != null)
                {
                    // Forty-eight elements are created here, four per button for buttons 1 to 12,
                    // named ButtonN_RedFlashLed, ButtonN_GreenFlashLed, ButtonN_BlueFlashLed and
                    // ButtonN_BrightnessFlashLed. The document creates them, but they stay
                    // detached from the tree until the AppendChild calls near the end.
                    XmlElement button1RedFlashLed = docu.CreateElement("Button1_RedFlashLed");
                    XmlElement button1GreenFlashLed = docu.CreateElement("Button1_GreenFlashLed");
                    XmlElement button1BlueFlashLed = docu.CreateElement("Button1_BlueFlashLed");
                    XmlElement button1BrightnessFlashLed = docu.CreateElement("Button1_BrightnessFlashLed");

                    XmlElement button2RedFlashLed = docu.CreateElement("Button2_RedFlashLed");
                    XmlElement button2GreenFlashLed = docu.CreateElement("Button2_GreenFlashLed");
                    XmlElement button2BlueFlashLed = docu.CreateElement("Button2_BlueFlashLed");
                    XmlElement button2BrightnessFlashLed = docu.CreateElement("Button2_BrightnessFlashLed");

                    XmlElement button3RedFlashLed = docu.CreateElement("Button3_RedFlashLed");
                    XmlElement button3GreenFlashLed = docu.CreateElement("Button3_GreenFlashLed");
                    XmlElement button3BlueFlashLed = docu.CreateElement("Button3_BlueFlashLed");
                    XmlElement button3BrightnessFlashLed = docu.CreateElement("Button3_BrightnessFlashLed");

                    XmlElement button4RedFlashLed = docu.CreateElement("Button4_RedFlashLed");
                    XmlElement button4GreenFlashLed = docu.CreateElement("Button4_GreenFlashLed");
                    XmlElement button4BlueFlashLed = docu.CreateElement("Button4_BlueFlashLed");
                    XmlElement button4BrightnessFlashLed = docu.CreateElement("Button4_BrightnessFlashLed");

                    XmlElement button5RedFlashLed = docu.CreateElement("Button5_RedFlashLed");
                    XmlElement button5GreenFlashLed = docu.CreateElement("Button5_GreenFlashLed");
                    XmlElement button5BlueFlashLed = docu.CreateElement("Button5_BlueFlashLed");
                    XmlElement button5BrightnessFlashLed = docu.CreateElement("Button5_BrightnessFlashLed");

                    XmlElement button6RedFlashLed = docu.CreateElement("Button6_RedFlashLed");
                    XmlElement button6GreenFlashLed = docu.CreateElement("Button6_GreenFlashLed");
                    XmlElement button6BlueFlashLed = docu.CreateElement("Button6_BlueFlashLed");
                    XmlElement button6BrightnessFlashLed = docu.CreateElement("Button6_BrightnessFlashLed");

                    XmlElement button7RedFlashLed = docu.CreateElement("Button7_RedFlashLed");
                    XmlElement button7GreenFlashLed = docu.CreateElement("Button7_GreenFlashLed");
                    XmlElement button7BlueFlashLed = docu.CreateElement("Button7_BlueFlashLed");
                    XmlElement button7BrightnessFlashLed = docu.CreateElement("Button7_BrightnessFlashLed");

                    XmlElement button8RedFlashLed = docu.CreateElement("Button8_RedFlashLed");
                    XmlElement button8GreenFlashLed = docu.CreateElement("Button8_GreenFlashLed");
                    XmlElement button8BlueFlashLed = docu.CreateElement("Button8_BlueFlashLed");
                    XmlElement button8BrightnessFlashLed = docu.CreateElement("Button8_BrightnessFlashLed");

                    XmlElement button9RedFlashLed = docu.CreateElement("Button9_RedFlashLed");
                    XmlElement button9GreenFlashLed = docu.CreateElement("Button9_GreenFlashLed");
                    XmlElement button9BlueFlashLed = docu.CreateElement("Button9_BlueFlashLed");
                    XmlElement button9BrightnessFlashLed = docu.CreateElement("Button9_BrightnessFlashLed");

                    XmlElement button10RedFlashLed = docu.CreateElement("Button10_RedFlashLed");
                    XmlElement button10GreenFlashLed = docu.CreateElement("Button10_GreenFlashLed");
                    XmlElement button10BlueFlashLed = docu.CreateElement("Button10_BlueFlashLed");
                    XmlElement button10BrightnessFlashLed = docu.CreateElement("Button10_BrightnessFlashLed");

                    XmlElement button11RedFlashLed = docu.CreateElement("Button11_RedFlashLed");
                    XmlElement button11GreenFlashLed = docu.CreateElement("Button11_GreenFlashLed");
                    XmlElement button11BlueFlashLed = docu.CreateElement("Button11_BlueFlashLed");
                    XmlElement button11BrightnessFlashLed = docu.CreateElement("Button11_BrightnessFlashLed");

                    XmlElement button12RedFlashLed = docu.CreateElement("Button12_RedFlashLed");
                    XmlElement button12GreenFlashLed = docu.CreateElement("Button12_GreenFlashLed");
                    XmlElement button12BlueFlashLed = docu.CreateElement("Button12_BlueFlashLed");
                    XmlElement button12BrightnessFlashLed = docu.CreateElement("Button12_BrightnessFlashLed");


                    XmlAttribute RPMRawFlashAttrib = null;
                    RPMRawFlashAttrib = docu.CreateAttribute("RPMRawFlash");
                    RPMRawFlashAttrib.Value = "0";
                    XmlAttribute RPMPercentageFlashAttrib = null;
                    RPMPercentageFlashAttrib = docu.CreateAttribute("RPMPercentageFlash");
                    RPMPercentageFlashAttrib.Value = "0";
                    XmlAttribute RevLedFlashEnabledAttrib = null;
                    RevLedFlashEnabledAttrib = docu.CreateAttribute("RevLedFlashEnabled");
                    RevLedFlashEnabledAttrib.Value = "0";
                    XmlAttribute RevLedFlashIntervallAttrib = null;
                    RevLedFlashIntervallAttrib = docu.CreateAttribute("RevLedFlashIntervall");
                    RevLedFlashIntervallAttrib.Value = "0";

                    // Every new element gets the text "0" and exactly one attribute whose value is
                    // "0". The Red element carries RPMRawFlash, Green carries RPMPercentageFlash,
                    // Blue carries RevLedFlashEnabled and Brightness carries RevLedFlashIntervall.
                    button1RedFlashLed.InnerText = "0";
                    button1GreenFlashLed.InnerText = "0";
                    button1BlueFlashLed.InnerText = "0";
                    button1BrightnessFlashLed.InnerText = "0";
                    // A new attribute node is created for each element instead of reusing one,
                    // because an XmlAttribute belongs to a single owner element. The four
                    // variables only act as handles that are reassigned each time.
                    RPMRawFlashAttrib = docu.CreateAttribute("RPMRawFlash");
                    RPMRawFlashAttrib.Value = "0";
                    button1RedFlashLed.Attributes.Append(RPMRawFlashAttrib);
                    RPMPercentageFlashAttrib = docu.CreateAttribute("RPMPercentageFlash");
                    RPMPercentageFlashAttrib.Value = "0";
                    button1GreenFlashLed.Attributes.Append(RPMPercentageFlashAttrib);
                    RevLedFlashEnabledAttrib = docu.CreateAttribute("RevLedFlashEnabled");
                    RevLedFlashEnabledAttrib.Value = "0";
                    button1BlueFlashLed.Attributes.Append(RevLedFlashEnabledAttrib);
                    RevLedFlashIntervallAttrib = docu.CreateAttribute("RevLedFlashIntervall");
                    RevLedFlashIntervallAttrib.Value = "0";
                    button1BrightnessFlashLed.Attributes.Append(RevLedFlashIntervallAttrib);

                    // Button 2 repeats the button 1 pattern exactly. Changing a default value or
                    // an attribute name means editing all twelve blocks the same way, because no
                    // loop or shared helper produces them.
                    button2RedFlashLed.InnerText = "0";
                    button2GreenFlashLed.InnerText = "0";
                    button2BlueFlashLed.InnerText = "0";
                    button2BrightnessFlashLed.InnerText = "0";
                    RPMRawFlashAttrib = docu.CreateAttribute("RPMRawFlash");
                    RPMRawFlashAttrib.Value = "0";
                    button2RedFlashLed.Attributes.Append(RPMRawFlashAttrib);
                    RPMPercentageFlashAttrib = docu.CreateAttribute("RPMPercentageFlash");
                    RPMPercentageFlashAttrib.Value = "0";
                    button2GreenFlashLed.Attributes.Append(RPMPercentageFlashAttrib);
                    RevLedFlashEnabledAttrib = docu.CreateAttribute("RevLedFlashEnabled");
                    RevLedFlashEnabledAttrib.Value = "0";
                    button2BlueFlashLed.Attributes.Append(RevLedFlashEnabledAttrib);
                    RevLedFlashIntervallAttrib = docu.CreateAttribute("RevLedFlashIntervall");
                    RevLedFlashIntervallAttrib.Value = "0";
                    button2BrightnessFlashLed.Attributes.Append(RevLedFlashIntervallAttrib);

                    button3RedFlashLed.InnerText = "0";
                    button3GreenFlashLed.InnerText = "0";
                    button3BlueFlashLed.InnerText = "0";
                    button3BrightnessFlashLed.InnerText = "0";
                    RPMRawFlashAttrib = docu.CreateAttribute("RPMRawFlash");
                    RPMRawFlashAttrib.Value = "0";
                    button3RedFlashLed.Attributes.Append(RPMRawFlashAttrib);
                    RPMPercentageFlashAttrib = docu.CreateAttribute("RPMPercentageFlash");
                    RPMPercentageFlashAttrib.Value = "0";
                    button3GreenFlashLed.Attributes.Append(RPMPercentageFlashAttrib);
                    RevLedFlashEnabledAttrib = docu.CreateAttribute("RevLedFlashEnabled");
                    RevLedFlashEnabledAttrib.Value = "0";
                    button3BlueFlashLed.Attributes.Append(RevLedFlashEnabledAttrib);
                    RevLedFlashIntervallAttrib = docu.CreateAttribute("RevLedFlashIntervall");
                    RevLedFlashIntervallAttrib.Value = "0";
                    button3BrightnessFlashLed.Attributes.Append(RevLedFlashIntervallAttrib);

                    button4RedFlashLed.InnerText = "0";
                    button4GreenFlashLed.InnerText = "0";
                    button4BlueFlashLed.InnerText = "0";
                    button4BrightnessFlashLed.InnerText = "0";
                    RPMRawFlashAttrib = docu.CreateAttribute("RPMRawFlash");
                    RPMRawFlashAttrib.Value = "0";
                    button4RedFlashLed.Attributes.Append(RPMRawFlashAttrib);
                    RPMPercentageFlashAttrib = docu.CreateAttribute("RPMPercentageFlash");
                    RPMPercentageFlashAttrib.Value = "0";
                    button4GreenFlashLed.Attributes.Append(RPMPercentageFlashAttrib);
                    RevLedFlashEnabledAttrib = docu.CreateAttribute("RevLedFlashEnabled");
                    RevLedFlashEnabledAttrib.Value = "0";
                    button4BlueFlashLed.Attributes.Append(RevLedFlashEnabledAttrib);
                    RevLedFlashIntervallAttrib = docu.CreateAttribute("RevLedFlashIntervall");
                    RevLedFlashIntervallAttrib.Value = "0";
                    button4BrightnessFlashLed.Attributes.Append(RevLedFlashIntervallAttrib);

                    button5RedFlashLed.InnerText = "0";
                    button5GreenFlashLed.InnerText = "0";
                    button5BlueFlashLed.InnerText = "0";
                    button5BrightnessFlashLed.InnerText = "0";
                    RPMRawFlashAttrib = docu.CreateAttribute("RPMRawFlash");
                    RPMRawFlashAttrib.Value = "0";
                    button5RedFlashLed.Attributes.Append(RPMRawFlashAttrib);
                    RPMPercentageFlashAttrib = docu.CreateAttribute("RPMPercentageFlash");
                    RPMPercentageFlashAttrib.Value = "0";
                    button5GreenFlashLed.Attributes.Append(RPMPercentageFlashAttrib);
                    RevLedFlashEnabledAttrib = docu.CreateAttribute("RevLedFlashEnabled");
                    RevLedFlashEnabledAttrib.Value = "0";
                    button5BlueFlashLed.Attributes.Append(RevLedFlashEnabledAttrib);
                    RevLedFlashIntervallAttrib = docu.CreateAttribute("RevLedFlashIntervall");
                    RevLedFlashIntervallAttrib.Value = "0";
                    button5BrightnessFlashLed.Attributes.Append(RevLedFlashIntervallAttrib);

                    button6RedFlashLed.InnerText = "0";
                    button6GreenFlashLed.InnerText = "0";
                    button6BlueFlashLed.InnerText = "0";
                    button6BrightnessFlashLed.InnerText = "0";
                    RPMRawFlashAttrib = docu.CreateAttribute("RPMRawFlash");
                    RPMRawFlashAttrib.Value = "0";
                    button6RedFlashLed.Attributes.Append(RPMRawFlashAttrib);
                    RPMPercentageFlashAttrib = docu.CreateAttribute("RPMPercentageFlash");
                    RPMPercentageFlashAttrib.Value = "0";
                    button6GreenFlashLed.Attributes.Append(RPMPercentageFlashAttrib);
                    RevLedFlashEnabledAttrib = docu.CreateAttribute("RevLedFlashEnabled");
                    RevLedFlashEnabledAttrib.Value = "0";
                    button6BlueFlashLed.Attributes.Append(RevLedFlashEnabledAttrib);
                    RevLedFlashIntervallAttrib = docu.CreateAttribute("RevLedFlashIntervall");
                    RevLedFlashIntervallAttrib.Value = "0";
                    button6BrightnessFlashLed.Attributes.Append(RevLedFlashIntervallAttrib);

                    button7RedFlashLed.InnerText = "0";
                    button7GreenFlashLed.InnerText = "0";
                    button7BlueFlashLed.InnerText = "0";
                    button7BrightnessFlashLed.InnerText = "0";
                    RPMRawFlashAttrib = docu.CreateAttribute("RPMRawFlash");
                    RPMRawFlashAttrib.Value = "0";
                    button7RedFlashLed.Attributes.Append(RPMRawFlashAttrib);
                    RPMPercentageFlashAttrib = docu.CreateAttribute("RPMPercentageFlash");
                    RPMPercentageFlashAttrib.Value = "0";
                    button7GreenFlashLed.Attributes.Append(RPMPercentageFlashAttrib);
                    RevLedFlashEnabledAttrib = docu.CreateAttribute("RevLedFlashEnabled");
                    RevLedFlashEnabledAttrib.Value = "0";
                    button7BlueFlashLed.Attributes.Append(RevLedFlashEnabledAttrib);
                    RevLedFlashIntervallAttrib = docu.CreateAttribute("RevLedFlashIntervall");
                    RevLedFlashIntervallAttrib.Value = "0";
                    button7BrightnessFlashLed.Attributes.Append(RevLedFlashIntervallAttrib);

                    button8RedFlashLed.InnerText = "0";
                    button8GreenFlashLed.InnerText = "0";
                    button8BlueFlashLed.InnerText = "0";
                    button8BrightnessFlashLed.InnerText = "0";
                    RPMRawFlashAttrib = docu.CreateAttribute("RPMRawFlash");
                    RPMRawFlashAttrib.Value = "0";
                    button8RedFlashLed.Attributes.Append(RPMRawFlashAttrib);
                    RPMPercentageFlashAttrib = docu.CreateAttribute("RPMPercentageFlash");
                    RPMPercentageFlashAttrib.Value = "0";
                    button8GreenFlashLed.Attributes.Append(RPMPercentageFlashAttrib);
                    RevLedFlashEnabledAttrib = docu.CreateAttribute("RevLedFlashEnabled");
                    RevLedFlashEnabledAttrib.Value = "0";
                    button8BlueFlashLed.Attributes.Append(RevLedFlashEnabledAttrib);
                    RevLedFlashIntervallAttrib = docu.CreateAttribute("RevLedFlashIntervall");
                    RevLedFlashIntervallAttrib.Value = "0";
                    button8BrightnessFlashLed.Attributes.Append(RevLedFlashIntervallAttrib);

                    button9RedFlashLed.InnerText = "0";
                    button9GreenFlashLed.InnerText = "0";
                    button9BlueFlashLed.InnerText = "0";
                    button9BrightnessFlashLed.InnerText = "0";
                    RPMRawFlashAttrib = docu.CreateAttribute("RPMRawFlash");
                    RPMRawFlashAttrib.Value = "0";
                    button9RedFlashLed.Attributes.Append(RPMRawFlashAttrib);
                    RPMPercentageFlashAttrib = docu.CreateAttribute("RPMPercentageFlash");
                    RPMPercentageFlashAttrib.Value = "0";
                    button9GreenFlashLed.Attributes.Append(RPMPercentageFlashAttrib);
                    RevLedFlashEnabledAttrib = docu.CreateAttribute("RevLedFlashEnabled");
                    RevLedFlashEnabledAttrib.Value = "0";
                    button9BlueFlashLed.Attributes.Append(RevLedFlashEnabledAttrib);
                    RevLedFlashIntervallAttrib = docu.CreateAttribute("RevLedFlashIntervall");
                    RevLedFlashIntervallAttrib.Value = "0";
                    button9BrightnessFlashLed.Attributes.Append(RevLedFlashIntervallAttrib);

                    button10RedFlashLed.InnerText = "0";
                    button10GreenFlashLed.InnerText = "0";
                    button10BlueFlashLed.InnerText = "0";
                    button10BrightnessFlashLed.InnerText = "0";
                    RPMRawFlashAttrib = docu.CreateAttribute("RPMRawFlash");
                    RPMRawFlashAttrib.Value = "0";
                    button10RedFlashLed.Attributes.Append(RPMRawFlashAttrib);
                    RPMPercentageFlashAttrib = docu.CreateAttribute("RPMPercentageFlash");
                    RPMPercentageFlashAttrib.Value = "0";
                    button10GreenFlashLed.Attributes.Append(RPMPercentageFlashAttrib);
                    RevLedFlashEnabledAttrib = docu.CreateAttribute("RevLedFlashEnabled");
                    RevLedFlashEnabledAttrib.Value = "0";
                    button10BlueFlashLed.Attributes.Append(RevLedFlashEnabledAttrib);
                    RevLedFlashIntervallAttrib = docu.CreateAttribute("RevLedFlashIntervall");
                    RevLedFlashIntervallAttrib.Value = "0";
                    button10BrightnessFlashLed.Attributes.Append(RevLedFlashIntervallAttrib);

                    button11RedFlashLed.InnerText = "0";
                    button11GreenFlashLed.InnerText = "0";
                    button11BlueFlashLed.InnerText = "0";
                    button11BrightnessFlashLed.InnerText = "0";
                    RPMRawFlashAttrib = docu.CreateAttribute("RPMRawFlash");
                    RPMRawFlashAttrib.Value = "0";
                    button11RedFlashLed.Attributes.Append(RPMRawFlashAttrib);
                    RPMPercentageFlashAttrib = docu.CreateAttribute("RPMPercentageFlash");
                    RPMPercentageFlashAttrib.Value = "0";
                    button11GreenFlashLed.Attributes.Append(RPMPercentageFlashAttrib);
                    RevLedFlashEnabledAttrib = docu.CreateAttribute("RevLedFlashEnabled");
                    RevLedFlashEnabledAttrib.Value = "0";
                    button11BlueFlashLed.Attributes.Append(RevLedFlashEnabledAttrib);
                    RevLedFlashIntervallAttrib = docu.CreateAttribute("RevLedFlashIntervall");
                    RevLedFlashIntervallAttrib.Value = "0";
                    button11BrightnessFlashLed.Attributes.Append(RevLedFlashIntervallAttrib);

                    // Button 12 is the last one. The count of twelve comes only from these
                    // hand-written blocks and their matching declarations and appends above and
                    // below.
                    button12RedFlashLed.InnerText = "0";
                    button12GreenFlashLed.InnerText = "0";
                    button12BlueFlashLed.InnerText = "0";
                    button12BrightnessFlashLed.InnerText = "0";
                    RPMRawFlashAttrib = docu.CreateAttribute("RPMRawFlash");
                    RPMRawFlashAttrib.Value = "0";
                    button12RedFlashLed.Attributes.Append(RPMRawFlashAttrib);
                    RPMPercentageFlashAttrib = docu.CreateAttribute("RPMPercentageFlash");
                    RPMPercentageFlashAttrib.Value = "0";
                    button12GreenFlashLed.Attributes.Append(RPMPercentageFlashAttrib);
                    RevLedFlashEnabledAttrib = docu.CreateAttribute("RevLedFlashEnabled");
                    RevLedFlashEnabledAttrib.Value = "0";
                    button12BlueFlashLed.Attributes.Append(RevLedFlashEnabledAttrib);
                    RevLedFlashIntervallAttrib = docu.CreateAttribute("RevLedFlashIntervall");
                    RevLedFlashIntervallAttrib.Value = "0";
                    button12BrightnessFlashLed.Attributes.Append(RevLedFlashIntervallAttrib);

                    // The new children go after whatever LedBacklightButtons already contains, in
                    // button order, and within each button as Red, Green, Blue, Brightness.
                    // Nothing checks for existing elements with these names, so running this on a
                    // file that already has them appends a second set.
                    node1.AppendChild(button1RedFlashLed);
                    node1.AppendChild(button1GreenFlashLed);
                    node1.AppendChild(button1BlueFlashLed);
                    node1.AppendChild(button1BrightnessFlashLed);
                    node1.AppendChild(button2RedFlashLed);
                    node1.AppendChild(button2GreenFlashLed);
                    node1.AppendChild(button2BlueFlashLed);
                    node1.AppendChild(button2BrightnessFlashLed);
                    node1.AppendChild(button3RedFlashLed);
                    node1.AppendChild(button3GreenFlashLed);
                    node1.AppendChild(button3BlueFlashLed);
                    node1.AppendChild(button3BrightnessFlashLed);
                    node1.AppendChild(button4RedFlashLed);
                    node1.AppendChild(button4GreenFlashLed);
                    node1.AppendChild(button4BlueFlashLed);
                    node1.AppendChild(button4BrightnessFlashLed);
                    node1.AppendChild(button5RedFlashLed);
                    node1.AppendChild(button5GreenFlashLed);
                    node1.AppendChild(button5BlueFlashLed);
                    node1.AppendChild(button5BrightnessFlashLed);
                    node1.AppendChild(button6RedFlashLed);
                    node1.AppendChild(button6GreenFlashLed);
                    node1.AppendChild(button6BlueFlashLed);
                    node1.AppendChild(button6BrightnessFlashLed);
                    node1.AppendChild(button7RedFlashLed);
                    node1.AppendChild(button7GreenFlashLed);
                    node1.AppendChild(button7BlueFlashLed);
                    node1.AppendChild(button7BrightnessFlashLed);
                    node1.AppendChild(button8RedFlashLed);
                    node1.AppendChild(button8GreenFlashLed);
                    node1.AppendChild(button8BlueFlashLed);
                    node1.AppendChild(button8BrightnessFlashLed);
                    node1.AppendChild(button9RedFlashLed);
                    node1.AppendChild(button9GreenFlashLed);
                    node1.AppendChild(button9BlueFlashLed);
                    node1.AppendChild(button9BrightnessFlashLed);
                    node1.AppendChild(button10RedFlashLed);
                    node1.AppendChild(button10GreenFlashLed);
                    node1.AppendChild(button10BlueFlashLed);
                    node1.AppendChild(button10BrightnessFlashLed);
                    node1.AppendChild(button11RedFlashLed);
                    node1.AppendChild(button11GreenFlashLed);
                    node1.AppendChild(button11BlueFlashLed);
                    node1.AppendChild(button11BrightnessFlashLed);
                    node1.AppendChild(button12RedFlashLed);
                    node1.AppendChild(button12GreenFlashLed);
                    node1.AppendChild(button12BlueFlashLed);
                    node1.AppendChild(button12BrightnessFlashLed);
                }

                // The document is written over the same path it was loaded from. The version the
                // caller receives is the string returned below, not a value read back from the
                // file.
                docu.Save(File);
            }
            catch (Exception)
            {
                // Every failure collapses to "0" with no log entry. A caller cannot tell a missing
                // file from bad XML or a failed save.
                return ("0");
            }

            return ("2.2");
        }

        /// <summary>
        /// Builds an LED display settings object from the ThreeDigitLed child of the root. It
        /// returns null when that child yields no property dictionary, or when any required value
        /// is missing or fails to parse. It also changes XmlFile itself: the root's attributes are
        /// rewritten even when null is returned, and UpdateFrom3_0To3_1 saves that change.
        /// </summary>
        public static ObriRio.LegacyPropertyDisplayLED GetPropertyDisplayLed(XDocument XmlFile)
        {
            try
            {
                var RootProperties = ObriRio.LegacyPropertyXMLHelper.Childrens2Dict(XmlFile.Root);
 
                XElement Root = XmlFile.Root;
                // IsRecommended is kept only when its value is exactly "True", because this
                // comparison is case-sensitive. For example, IsRecommended="true" is lost when the
                // attributes are cleared below. The value must be captured here, before that
                // clearing.
                var IsRecommendedAttribute = Root.Attribute("IsRecommended");
                bool IsRecommendedValue = false;
                if (IsRecommendedAttribute != null && IsRecommendedAttribute.Value == "True")
                {
                    IsRecommendedValue = true;
                }
                // Every attribute on the root is cleared. The root ends up with Version="3.1" and,
                // at most, IsRecommended="True".
                Root.RemoveAttributes();

                Root.SetAttributeValue("Version", "3.1");

                if(IsRecommendedValue)
                {
                    Root.SetAttributeValue("IsRecommended", "True");
                }
                var XmlProperties = ObriRio.LegacyPropertyXMLHelper.Childrens2Dict(Root);
                // The display values come only from the ThreeDigitLed block. The one other block
                // consulted, BehaviorRevLedWheel, is looked up further down in the same root
                // dictionary.
                var DisplayLedNode = ObriRio.LegacyPropertyXMLHelper.GetNode(XmlProperties, "ThreeDigitLed");
                var DisplayLedProperties = ObriRio.LegacyPropertyXMLHelper.Childrens2Dict(DisplayLedNode);
                ObriRio.LegacyPropertyDisplayLED Result = new ObriRio.LegacyPropertyDisplayLED();

                // When ThreeDigitLed yields no dictionary, nothing is read. Execution falls
                // through to the final return null, and no log entry is written.
                if(DisplayLedProperties != null)
                {
                    // Enabled through iBrakeBias are used below without a null check, so each one
                    // is required. A lookup that comes back null throws, and the catch turns that
                    // into a logged null. RpmSliderFlash, RpmSliderRawFlash, RpmSliderRawRpmMin,
                    // RpmSliderRawRpmMax and RpmMode are optional and checked one by one.
                    var Enabled = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "Enabled");
                    var Speed = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "Speed");
                    var FuelI = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "Fuel_I");
                    var IEnergy = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "iERS");
                    var Sector = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "Sector");
                    var Gear = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "Gear");
                    var Position = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "Position");
                    var IsPitLimiterOn = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "IsPitLimiterOn");
                    var IsAbsInAction = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "IsAbsInAction");
                    var IsDrsAllowed = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "IsDrsAllowed");
                    var IsTcInAction = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "IsTcInAction");
                    var iRPM = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "iRPM");
                    var LapNumber = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "LapNumber");
                    var TCGraphics = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "TCGraphics");
                    var ABSGraphics = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "ABSGraphics");
                    var EngineMap = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "EngineMap");
                    var IsInPitLedDisplay = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "IsInPitLedDisplay");
                    var iBrakeBias = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "iBrakeBias");
                    var FlashSlider = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "RpmSliderFlash");
                    var FlashRaw = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "RpmSliderRawFlash");
                    var RPMRawMax = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "RpmSliderRawRpmMax");
                    var RPMRawMin = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "RpmSliderRawRpmMin");
                    var RpmMode = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "RpmMode");
                    var ShowBracketSlider = ObriRio.LegacyPropertyXMLHelper.GetNode(DisplayLedProperties, "ShowBracketSlider");

                    // Enabled is lowercased before the comparison, so "True", "TRUE" and "true"
                    // all mean enabled, and any other text means disabled. This differs from the
                    // case-sensitive IsRecommended check above.
                    Result.IsEnabled = Enabled.Value.ToLower() == "true" ? true : false;
                    // Each priority is parsed as an unsigned decimal using invariant culture, then
                    // cast to LED_PRIORITY_LEVEL. The cast does not check that the number is a
                    // defined member of the enum. Negative, fractional or non-numeric text such as
                    // "-1", "1.5" or "high" throws, and the whole method then returns null.
                    Result.Speed.Prio = (ObriRio.LED_PRIORITY_LEVEL)Convert.ToUInt32(Speed.Value, CultureInfo.InvariantCulture);
                    Result.Fuel_I.Prio = (ObriRio.LED_PRIORITY_LEVEL)Convert.ToUInt32(FuelI.Value, CultureInfo.InvariantCulture);
                    Result.iERS.Prio = (ObriRio.LED_PRIORITY_LEVEL)Convert.ToUInt32(IEnergy.Value, CultureInfo.InvariantCulture);
                    Result.Sector.Prio = (ObriRio.LED_PRIORITY_LEVEL)Convert.ToUInt32(Sector.Value, CultureInfo.InvariantCulture);
                    Result.Gear.Prio = (ObriRio.LED_PRIORITY_LEVEL)Convert.ToUInt32(Gear.Value, CultureInfo.InvariantCulture);
                    Result.Position.Prio = (ObriRio.LED_PRIORITY_LEVEL)Convert.ToUInt32(Position.Value, CultureInfo.InvariantCulture);
                    Result.IsPitLimiterOn.Prio = (ObriRio.LED_PRIORITY_LEVEL)Convert.ToUInt32(IsPitLimiterOn.Value, CultureInfo.InvariantCulture);
                    Result.IsAbsInAction.Prio = (ObriRio.LED_PRIORITY_LEVEL)Convert.ToUInt32(IsAbsInAction.Value, CultureInfo.InvariantCulture);
                    Result.IsDrsAllowed.Prio = (ObriRio.LED_PRIORITY_LEVEL)Convert.ToUInt32(IsDrsAllowed.Value, CultureInfo.InvariantCulture);
                    Result.IsTcInAction.Prio = (ObriRio.LED_PRIORITY_LEVEL)Convert.ToUInt32(IsTcInAction.Value, CultureInfo.InvariantCulture);
                    Result.iRPM.Prio = (ObriRio.LED_PRIORITY_LEVEL)Convert.ToUInt32(iRPM.Value, CultureInfo.InvariantCulture);
                    Result.LapNumber.Prio = (ObriRio.LED_PRIORITY_LEVEL)Convert.ToUInt32(LapNumber.Value, CultureInfo.InvariantCulture);
                    Result.TCGraphics.Prio = (ObriRio.LED_PRIORITY_LEVEL)Convert.ToUInt32(TCGraphics.Value, CultureInfo.InvariantCulture);
                    Result.ABSGraphics.Prio = (ObriRio.LED_PRIORITY_LEVEL)Convert.ToUInt32(ABSGraphics.Value, CultureInfo.InvariantCulture);
                    Result.EngineMap.Prio = (ObriRio.LED_PRIORITY_LEVEL)Convert.ToUInt32(EngineMap.Value, CultureInfo.InvariantCulture);
                    Result.IsInPitLedDisplay.Prio = (ObriRio.LED_PRIORITY_LEVEL)Convert.ToUInt32(IsInPitLedDisplay.Value, CultureInfo.InvariantCulture);
                    Result.iBrakeBias.Prio = (ObriRio.LED_PRIORITY_LEVEL)Convert.ToUInt32(iBrakeBias.Value, CultureInfo.InvariantCulture);
                    // UsePerGearFeature is always false here, so only DefaultGear receives flash
                    // values from this block.
                    Result.ShiftBracketsProperty.UsePerGearFeature = false;
                    // RpmMode sets RawEnabled first. If IsInRawMode under BehaviorRevLedWheel is
                    // present, it overwrites that value further down, so the wheel setting wins
                    // when both exist.
                    if (RpmMode != null)
                    {
                        Result.ShiftBracketsProperty.RawEnabled = RpmMode.Value.ToLower() == "true" ? true : false;
                    }

                    if(FlashSlider != null)
                    {
                        // The percentage is parsed with invariant culture, so "87.5" gives 87.5
                        // whatever the machine's locale is.
                        Result.ShiftBracketsProperty.DefaultGear.FlashPercentage = Convert.ToDouble(FlashSlider.Value, CultureInfo.InvariantCulture);
                    }
                    if (FlashRaw != null)
                    {
                        // FlashRaw must be a non-negative whole number. RawMin and RawMax below
                        // are parsed as signed Int32, so they accept negative values such as
                        // "-500".
                        Result.ShiftBracketsProperty.DefaultGear.FlashRaw =  Convert.ToUInt32(FlashRaw.Value, CultureInfo.InvariantCulture);
                    }
                    if(RPMRawMin != null)
                    {
                        Result.ShiftBracketsProperty.RawMin = Convert.ToInt32(RPMRawMin.Value, CultureInfo.InvariantCulture);
                    }
                    if (RPMRawMax != null)
                    {
                        Result.ShiftBracketsProperty.RawMax = Convert.ToInt32(RPMRawMax.Value, CultureInfo.InvariantCulture);
                    }
                    // BehaviorRevLedWheel is looked up among the root's children, not inside
                    // ThreeDigitLed. Its absence leaves RawEnabled as RpmMode set it, or at the
                    // object's default.
                    var BehaviorRevLedWheelNode = ObriRio.LegacyPropertyXMLHelper.GetNode(XmlProperties, "BehaviorRevLedWheel");
                    var BehaviorRevLedWheelProperties = ObriRio.LegacyPropertyXMLHelper.Childrens2Dict(BehaviorRevLedWheelNode);
                    if(BehaviorRevLedWheelProperties!=null)
                    {
                        var SingleShiftLightsRawMode = ObriRio.LegacyPropertyXMLHelper.GetNode(BehaviorRevLedWheelProperties, "IsInRawMode");
                        if(SingleShiftLightsRawMode != null)
                        {
                            // Like Enabled, IsInRawMode is compared after lowercasing, so any text
                            // other than a case variant of "true" turns raw mode off.
                            Result.ShiftBracketsProperty.RawEnabled = SingleShiftLightsRawMode.Value.ToLower() == "true" ? true : false;
                        }
                    }
                    // This is the only path that returns a built object, and it is reached only
                    // when ThreeDigitLed yielded a dictionary and every required value parsed.
                    return Result;
                }
            }
            catch(Exception ex)
            {
                // Only the exception message is logged. The caller receives null, the same result
                // as when ThreeDigitLed yields no dictionary, so it cannot tell the two cases
                // apart.
                ObriRio.LOGGER.Trace(ObriRio.LOG_LEVEL.ERROR, "PWSProfile::GetPropertyDisplayLed() failed: " + ex.Message);
                return null;
            }
            return null;
        }

        /// <summary>
        /// Upgrades the file at path File to version 3.1 in place. It loads the file, lets
        /// GetPropertyDisplayLed rewrite the root attributes and read the display block, appends
        /// the resulting element, and saves. It returns "3.1" on success or "0" when loading,
        /// building or saving throws.
        /// </summary>
        private static string UpdateFrom3_0To3_1(String File)
        {
            try
            {
                XDocument xmlDoc = XDocument.Load(File);
                XElement Root = xmlDoc.Root;
                // GetPropertyDisplayLed catches its own exceptions and returns null, so a bad
                // ThreeDigitLed block does not make this method return "0". The file is still
                // saved with the new root attributes but without a BehaviorDisplayLed element, and
                // "3.1" is returned.
                var NewProperty = GetPropertyDisplayLed(xmlDoc);
                if(NewProperty != null)
                {
                    // The new element becomes the root's last child. Nothing checks for an
                    // existing BehaviorDisplayLed, so a file that already has one ends up with
                    // two.
                    XElement XmlNode = NewProperty.BuildXMLElement("BehaviorDisplayLed");
                    Root.Add(XmlNode);
                }
                // The document is saved to the path it was loaded from whether or not a property
                // was built, because the root attributes have already changed either way.
                xmlDoc.Save(File);
            }
            catch (System.Exception ex)
            {
                // Unlike UpdateFrom2_1To2_2, this failure path logs the exception message before
                // returning "0".
                ObriRio.LOGGER.Trace(ObriRio.LOG_LEVEL.ERROR, "PWSProfile::UpdateFrom3_0To3_1() failed: " + ex.Message);
                return ("0");
            }
            return ("3.1");
        }

        /// <summary>
        /// Splits a packed number into nine 4-bit LED codes, each from 0 to 15. Led1 comes from
        /// bits 32-35 and Led9 from bits 0-3, and bits above 35 are ignored. For example,
        /// 0x123456789 yields Led1=1, Led2=2 and so on up to Led9=9.
        /// </summary>
        private static ObriRio.LegacyPropertyRevLEDColorStrip FromLongValue(long CombinedLedColor)
        {
            // Masking with 0xF after each shift keeps a single nibble. Sign bits from a negative
            // input and any higher bits therefore cannot leak into a code.
            int Led1 = (int)((CombinedLedColor >> 32) & 0xF);
            int Led2 = (int)((CombinedLedColor >> 28) & 0xF);
            int Led3 = (int)((CombinedLedColor >> 24) & 0xF);
            int Led4 = (int)((CombinedLedColor >> 20) & 0xF);
            int Led5 = (int)((CombinedLedColor >> 16) & 0xF);
            int Led6 = (int)((CombinedLedColor >> 12) & 0xF);
            int Led7 = (int)((CombinedLedColor >> 8) & 0xF);
            int Led8 = (int)((CombinedLedColor >> 4) & 0xF);
            int Led9 = (int)(CombinedLedColor & 0xF);

            return new ObriRio.LegacyPropertyRevLEDColorStrip(Led1, Led2, Led3, Led4, Led5, Led6, Led7, Led8, Led9);
        }
    }
}
