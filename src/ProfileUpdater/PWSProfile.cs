/*
 * Migrates a settings XML file in place from layout 2.0 to 2.1, and returns the version it ends up
 * with as a string. The single method loads the file into an XmlDocument and clears the attributes
 * of the root Settings element, leaving only Version="2.1". It then builds a detached
 * LedBacklightButtons element with twenty child elements for each of twelve buttons plus eight
 * shared settings, attaches it under Settings and saves back to the same path. Any exception on
 * the way is swallowed and becomes the return value "0"; a complete run returns "2.1".
 */
using System;
using System.IO;
using System.Xml;

namespace ProfileUpdater
{
    public static partial class PWSProfile
    {
        /// <summary>
        /// The File argument is a path that is both read by Load and overwritten by Save, so the
        /// caller's file changes in place and no copy is kept. The result is the file's version
        /// after the call: "2.1" after a complete run, "0" when any step throws. Callers learn
        /// about failure by comparing this string, since no exception ever leaves the method. It
        /// does not look for an existing LedBacklightButtons element, so running it on a file that
        /// already has one appends another after it.
        /// </summary>
        private static String UpdateFrom2_0To2_1(String File)
        {
            // Every step, from reading to saving, sits in this one try block. A missing file, XML
            // that is not well formed, a root not named Settings or a failed write all land in the
            // same catch and produce "0". Save is the last statement, so any failure before it
            // leaves the file on disk exactly as it was.
            try
            {
                // The whole document is held in memory, and every node created below comes from
                // this same XmlDocument. That matters because XmlNode.AppendChild throws when it
                // is given a node that was created by a different document.
                var xmldoc = new XmlDocument();
                // Load takes the file name as a path or URL string. It throws when the file cannot
                // be opened or the content is not well-formed XML, and either throw jumps straight
                // to the catch with nothing written.
                xmldoc.Load(File);

                // The XPath is evaluated with the document node as context, so "Settings" matches
                // only a root element of exactly that name in no namespace. For any other root, or
                // a root in a default namespace, the result is null and the next line throws a
                // NullReferenceException. The catch turns that into "0".
                var nodeSettings = xmldoc.SelectSingleNode("Settings");
                // Strips every attribute from the root, not only the old Version. For example, a
                // root carrying Version="2.0" plus one extra attribute ends up with just
                // Version="2.1" after the next steps. Child elements of Settings are not touched
                // here or anywhere else in the method.
                nodeSettings.Attributes.RemoveAll();

                XmlAttribute attr = null;
                // A fresh attribute is created and appended, so the root's only attribute becomes
                // Version="2.1". This text matches the string returned at the end on success; if
                // either one changes, the other has to change with it so callers see the version
                // that was actually written.
                attr = xmldoc.CreateAttribute("Version");
                attr.Value = "2.1";
                nodeSettings.Attributes.Append(attr);

                // Each of the twelve buttons gets twenty elements, named ButtonN_ plus a channel
                // (Red, Green, Blue, Brightness) and a group (Normal, Telemetry1, Telemetry2,
                // Telemetry3, RevLed): 12 × 5 × 4 = 240 elements. CreateElement only makes
                // detached nodes owned by xmldoc. None of them reaches the file until it is
                // appended under LedBacklightButtons further down, so an element that is created
                // but never appended is simply dropped. The order of these declarations does not
                // affect the output; the append order does.
                var Button1_RedNormal = xmldoc.CreateElement("Button1_RedNormal");
                var Button1_GreenNormal = xmldoc.CreateElement("Button1_GreenNormal");
                var Button1_BlueNormal = xmldoc.CreateElement("Button1_BlueNormal");
                var Button1_BrightnessNormal = xmldoc.CreateElement("Button1_BrightnessNormal");
                var Button1_RedTelemetry1 = xmldoc.CreateElement("Button1_RedTelemetry1");
                var Button1_GreenTelemetry1 = xmldoc.CreateElement("Button1_GreenTelemetry1");
                var Button1_BlueTelemetry1 = xmldoc.CreateElement("Button1_BlueTelemetry1");
                var Button1_BrightnessTelemetry1 = xmldoc.CreateElement("Button1_BrightnessTelemetry1");
                var Button1_RedTelemetry2 = xmldoc.CreateElement("Button1_RedTelemetry2");
                var Button1_GreenTelemetry2 = xmldoc.CreateElement("Button1_GreenTelemetry2");
                var Button1_BlueTelemetry2 = xmldoc.CreateElement("Button1_BlueTelemetry2");
                var Button1_BrightnessTelemetry2 = xmldoc.CreateElement("Button1_BrightnessTelemetry2");
                var Button1_RedTelemetry3 = xmldoc.CreateElement("Button1_RedTelemetry3");
                var Button1_GreenTelemetry3 = xmldoc.CreateElement("Button1_GreenTelemetry3");
                var Button1_BlueTelemetry3 = xmldoc.CreateElement("Button1_BlueTelemetry3");
                var Button1_BrightnessTelemetry3 = xmldoc.CreateElement("Button1_BrightnessTelemetry3");
                var Button1_RedRevLed = xmldoc.CreateElement("Button1_RedRevLed");
                var Button1_GreenRevLed = xmldoc.CreateElement("Button1_GreenRevLed");
                var Button1_BlueRevLed = xmldoc.CreateElement("Button1_BlueRevLed");
                var Button1_BrightnessRevLed = xmldoc.CreateElement("Button1_BrightnessRevLed");

                // Button 2's set follows the same twenty-name pattern. Its Normal channels are
                // later given 7, 15 and 0; it is the only button whose Red Normal value is 7.
                var Button2_RedNormal = xmldoc.CreateElement("Button2_RedNormal");
                var Button2_GreenNormal = xmldoc.CreateElement("Button2_GreenNormal");
                var Button2_BlueNormal = xmldoc.CreateElement("Button2_BlueNormal");
                var Button2_BrightnessNormal = xmldoc.CreateElement("Button2_BrightnessNormal");
                var Button2_RedTelemetry1 = xmldoc.CreateElement("Button2_RedTelemetry1");
                var Button2_GreenTelemetry1 = xmldoc.CreateElement("Button2_GreenTelemetry1");
                var Button2_BlueTelemetry1 = xmldoc.CreateElement("Button2_BlueTelemetry1");
                var Button2_BrightnessTelemetry1 = xmldoc.CreateElement("Button2_BrightnessTelemetry1");
                var Button2_RedTelemetry2 = xmldoc.CreateElement("Button2_RedTelemetry2");
                var Button2_GreenTelemetry2 = xmldoc.CreateElement("Button2_GreenTelemetry2");
                var Button2_BlueTelemetry2 = xmldoc.CreateElement("Button2_BlueTelemetry2");
                var Button2_BrightnessTelemetry2 = xmldoc.CreateElement("Button2_BrightnessTelemetry2");
                var Button2_RedTelemetry3 = xmldoc.CreateElement("Button2_RedTelemetry3");
                var Button2_GreenTelemetry3 = xmldoc.CreateElement("Button2_GreenTelemetry3");
                var Button2_BlueTelemetry3 = xmldoc.CreateElement("Button2_BlueTelemetry3");
                var Button2_BrightnessTelemetry3 = xmldoc.CreateElement("Button2_BrightnessTelemetry3");
                var Button2_RedRevLed = xmldoc.CreateElement("Button2_RedRevLed");
                var Button2_GreenRevLed = xmldoc.CreateElement("Button2_GreenRevLed");
                var Button2_BlueRevLed = xmldoc.CreateElement("Button2_BlueRevLed");
                var Button2_BrightnessRevLed = xmldoc.CreateElement("Button2_BrightnessRevLed");

                // Button 3's elements. Later only its Red Normal channel gets a non-zero value
                // (15), while Green and Blue Normal stay at 0.
                var Button3_RedNormal = xmldoc.CreateElement("Button3_RedNormal");
                var Button3_GreenNormal = xmldoc.CreateElement("Button3_GreenNormal");
                var Button3_BlueNormal = xmldoc.CreateElement("Button3_BlueNormal");
                var Button3_BrightnessNormal = xmldoc.CreateElement("Button3_BrightnessNormal");
                var Button3_RedTelemetry1 = xmldoc.CreateElement("Button3_RedTelemetry1");
                var Button3_GreenTelemetry1 = xmldoc.CreateElement("Button3_GreenTelemetry1");
                var Button3_BlueTelemetry1 = xmldoc.CreateElement("Button3_BlueTelemetry1");
                var Button3_BrightnessTelemetry1 = xmldoc.CreateElement("Button3_BrightnessTelemetry1");
                var Button3_RedTelemetry2 = xmldoc.CreateElement("Button3_RedTelemetry2");
                var Button3_GreenTelemetry2 = xmldoc.CreateElement("Button3_GreenTelemetry2");
                var Button3_BlueTelemetry2 = xmldoc.CreateElement("Button3_BlueTelemetry2");
                var Button3_BrightnessTelemetry2 = xmldoc.CreateElement("Button3_BrightnessTelemetry2");
                var Button3_RedTelemetry3 = xmldoc.CreateElement("Button3_RedTelemetry3");
                var Button3_GreenTelemetry3 = xmldoc.CreateElement("Button3_GreenTelemetry3");
                var Button3_BlueTelemetry3 = xmldoc.CreateElement("Button3_BlueTelemetry3");
                var Button3_BrightnessTelemetry3 = xmldoc.CreateElement("Button3_BrightnessTelemetry3");
                var Button3_RedRevLed = xmldoc.CreateElement("Button3_RedRevLed");
                var Button3_GreenRevLed = xmldoc.CreateElement("Button3_GreenRevLed");
                var Button3_BlueRevLed = xmldoc.CreateElement("Button3_BlueRevLed");
                var Button3_BrightnessRevLed = xmldoc.CreateElement("Button3_BrightnessRevLed");

                // Button 4's elements. Its Normal channels later become 0, 15, 0, the same triple
                // that Button 9 receives.
                var Button4_RedNormal = xmldoc.CreateElement("Button4_RedNormal");
                var Button4_GreenNormal = xmldoc.CreateElement("Button4_GreenNormal");
                var Button4_BlueNormal = xmldoc.CreateElement("Button4_BlueNormal");
                var Button4_BrightnessNormal = xmldoc.CreateElement("Button4_BrightnessNormal");
                var Button4_RedTelemetry1 = xmldoc.CreateElement("Button4_RedTelemetry1");
                var Button4_GreenTelemetry1 = xmldoc.CreateElement("Button4_GreenTelemetry1");
                var Button4_BlueTelemetry1 = xmldoc.CreateElement("Button4_BlueTelemetry1");
                var Button4_BrightnessTelemetry1 = xmldoc.CreateElement("Button4_BrightnessTelemetry1");
                var Button4_RedTelemetry2 = xmldoc.CreateElement("Button4_RedTelemetry2");
                var Button4_GreenTelemetry2 = xmldoc.CreateElement("Button4_GreenTelemetry2");
                var Button4_BlueTelemetry2 = xmldoc.CreateElement("Button4_BlueTelemetry2");
                var Button4_BrightnessTelemetry2 = xmldoc.CreateElement("Button4_BrightnessTelemetry2");
                var Button4_RedTelemetry3 = xmldoc.CreateElement("Button4_RedTelemetry3");
                var Button4_GreenTelemetry3 = xmldoc.CreateElement("Button4_GreenTelemetry3");
                var Button4_BlueTelemetry3 = xmldoc.CreateElement("Button4_BlueTelemetry3");
                var Button4_BrightnessTelemetry3 = xmldoc.CreateElement("Button4_BrightnessTelemetry3");
                var Button4_RedRevLed = xmldoc.CreateElement("Button4_RedRevLed");
                var Button4_GreenRevLed = xmldoc.CreateElement("Button4_GreenRevLed");
                var Button4_BlueRevLed = xmldoc.CreateElement("Button4_BlueRevLed");
                var Button4_BrightnessRevLed = xmldoc.CreateElement("Button4_BrightnessRevLed");

                // Button 5's elements. Later its Red and Green Normal channels are 15 and Blue
                // Normal is 0.
                var Button5_RedNormal = xmldoc.CreateElement("Button5_RedNormal");
                var Button5_GreenNormal = xmldoc.CreateElement("Button5_GreenNormal");
                var Button5_BlueNormal = xmldoc.CreateElement("Button5_BlueNormal");
                var Button5_BrightnessNormal = xmldoc.CreateElement("Button5_BrightnessNormal");
                var Button5_RedTelemetry1 = xmldoc.CreateElement("Button5_RedTelemetry1");
                var Button5_GreenTelemetry1 = xmldoc.CreateElement("Button5_GreenTelemetry1");
                var Button5_BlueTelemetry1 = xmldoc.CreateElement("Button5_BlueTelemetry1");
                var Button5_BrightnessTelemetry1 = xmldoc.CreateElement("Button5_BrightnessTelemetry1");
                var Button5_RedTelemetry2 = xmldoc.CreateElement("Button5_RedTelemetry2");
                var Button5_GreenTelemetry2 = xmldoc.CreateElement("Button5_GreenTelemetry2");
                var Button5_BlueTelemetry2 = xmldoc.CreateElement("Button5_BlueTelemetry2");
                var Button5_BrightnessTelemetry2 = xmldoc.CreateElement("Button5_BrightnessTelemetry2");
                var Button5_RedTelemetry3 = xmldoc.CreateElement("Button5_RedTelemetry3");
                var Button5_GreenTelemetry3 = xmldoc.CreateElement("Button5_GreenTelemetry3");
                var Button5_BlueTelemetry3 = xmldoc.CreateElement("Button5_BlueTelemetry3");
                var Button5_BrightnessTelemetry3 = xmldoc.CreateElement("Button5_BrightnessTelemetry3");
                var Button5_RedRevLed = xmldoc.CreateElement("Button5_RedRevLed");
                var Button5_GreenRevLed = xmldoc.CreateElement("Button5_GreenRevLed");
                var Button5_BlueRevLed = xmldoc.CreateElement("Button5_BlueRevLed");
                var Button5_BrightnessRevLed = xmldoc.CreateElement("Button5_BrightnessRevLed");

                // Button 6's elements. Its Normal triple is later 0, 15, 15, the mirror image of
                // Button 5's 15, 15, 0.
                var Button6_RedNormal = xmldoc.CreateElement("Button6_RedNormal");
                var Button6_GreenNormal = xmldoc.CreateElement("Button6_GreenNormal");
                var Button6_BlueNormal = xmldoc.CreateElement("Button6_BlueNormal");
                var Button6_BrightnessNormal = xmldoc.CreateElement("Button6_BrightnessNormal");
                var Button6_RedTelemetry1 = xmldoc.CreateElement("Button6_RedTelemetry1");
                var Button6_GreenTelemetry1 = xmldoc.CreateElement("Button6_GreenTelemetry1");
                var Button6_BlueTelemetry1 = xmldoc.CreateElement("Button6_BlueTelemetry1");
                var Button6_BrightnessTelemetry1 = xmldoc.CreateElement("Button6_BrightnessTelemetry1");
                var Button6_RedTelemetry2 = xmldoc.CreateElement("Button6_RedTelemetry2");
                var Button6_GreenTelemetry2 = xmldoc.CreateElement("Button6_GreenTelemetry2");
                var Button6_BlueTelemetry2 = xmldoc.CreateElement("Button6_BlueTelemetry2");
                var Button6_BrightnessTelemetry2 = xmldoc.CreateElement("Button6_BrightnessTelemetry2");
                var Button6_RedTelemetry3 = xmldoc.CreateElement("Button6_RedTelemetry3");
                var Button6_GreenTelemetry3 = xmldoc.CreateElement("Button6_GreenTelemetry3");
                var Button6_BlueTelemetry3 = xmldoc.CreateElement("Button6_BlueTelemetry3");
                var Button6_BrightnessTelemetry3 = xmldoc.CreateElement("Button6_BrightnessTelemetry3");
                var Button6_RedRevLed = xmldoc.CreateElement("Button6_RedRevLed");
                var Button6_GreenRevLed = xmldoc.CreateElement("Button6_GreenRevLed");
                var Button6_BlueRevLed = xmldoc.CreateElement("Button6_BlueRevLed");
                var Button6_BrightnessRevLed = xmldoc.CreateElement("Button6_BrightnessRevLed");

                // Button 7's elements. Later only Blue Normal is non-zero (15) for this button.
                var Button7_RedNormal = xmldoc.CreateElement("Button7_RedNormal");
                var Button7_GreenNormal = xmldoc.CreateElement("Button7_GreenNormal");
                var Button7_BlueNormal = xmldoc.CreateElement("Button7_BlueNormal");
                var Button7_BrightnessNormal = xmldoc.CreateElement("Button7_BrightnessNormal");
                var Button7_RedTelemetry1 = xmldoc.CreateElement("Button7_RedTelemetry1");
                var Button7_GreenTelemetry1 = xmldoc.CreateElement("Button7_GreenTelemetry1");
                var Button7_BlueTelemetry1 = xmldoc.CreateElement("Button7_BlueTelemetry1");
                var Button7_BrightnessTelemetry1 = xmldoc.CreateElement("Button7_BrightnessTelemetry1");
                var Button7_RedTelemetry2 = xmldoc.CreateElement("Button7_RedTelemetry2");
                var Button7_GreenTelemetry2 = xmldoc.CreateElement("Button7_GreenTelemetry2");
                var Button7_BlueTelemetry2 = xmldoc.CreateElement("Button7_BlueTelemetry2");
                var Button7_BrightnessTelemetry2 = xmldoc.CreateElement("Button7_BrightnessTelemetry2");
                var Button7_RedTelemetry3 = xmldoc.CreateElement("Button7_RedTelemetry3");
                var Button7_GreenTelemetry3 = xmldoc.CreateElement("Button7_GreenTelemetry3");
                var Button7_BlueTelemetry3 = xmldoc.CreateElement("Button7_BlueTelemetry3");
                var Button7_BrightnessTelemetry3 = xmldoc.CreateElement("Button7_BrightnessTelemetry3");
                var Button7_RedRevLed = xmldoc.CreateElement("Button7_RedRevLed");
                var Button7_GreenRevLed = xmldoc.CreateElement("Button7_GreenRevLed");
                var Button7_BlueRevLed = xmldoc.CreateElement("Button7_BlueRevLed");
                var Button7_BrightnessRevLed = xmldoc.CreateElement("Button7_BrightnessRevLed");

                // Button 8's elements. Its Normal channels later all get 15, as Button 1's and
                // Button 12's do.
                var Button8_RedNormal = xmldoc.CreateElement("Button8_RedNormal");
                var Button8_GreenNormal = xmldoc.CreateElement("Button8_GreenNormal");
                var Button8_BlueNormal = xmldoc.CreateElement("Button8_BlueNormal");
                var Button8_BrightnessNormal = xmldoc.CreateElement("Button8_BrightnessNormal");
                var Button8_RedTelemetry1 = xmldoc.CreateElement("Button8_RedTelemetry1");
                var Button8_GreenTelemetry1 = xmldoc.CreateElement("Button8_GreenTelemetry1");
                var Button8_BlueTelemetry1 = xmldoc.CreateElement("Button8_BlueTelemetry1");
                var Button8_BrightnessTelemetry1 = xmldoc.CreateElement("Button8_BrightnessTelemetry1");
                var Button8_RedTelemetry2 = xmldoc.CreateElement("Button8_RedTelemetry2");
                var Button8_GreenTelemetry2 = xmldoc.CreateElement("Button8_GreenTelemetry2");
                var Button8_BlueTelemetry2 = xmldoc.CreateElement("Button8_BlueTelemetry2");
                var Button8_BrightnessTelemetry2 = xmldoc.CreateElement("Button8_BrightnessTelemetry2");
                var Button8_RedTelemetry3 = xmldoc.CreateElement("Button8_RedTelemetry3");
                var Button8_GreenTelemetry3 = xmldoc.CreateElement("Button8_GreenTelemetry3");
                var Button8_BlueTelemetry3 = xmldoc.CreateElement("Button8_BlueTelemetry3");
                var Button8_BrightnessTelemetry3 = xmldoc.CreateElement("Button8_BrightnessTelemetry3");
                var Button8_RedRevLed = xmldoc.CreateElement("Button8_RedRevLed");
                var Button8_GreenRevLed = xmldoc.CreateElement("Button8_GreenRevLed");
                var Button8_BlueRevLed = xmldoc.CreateElement("Button8_BlueRevLed");
                var Button8_BrightnessRevLed = xmldoc.CreateElement("Button8_BrightnessRevLed");

                // Button 9's elements. Later they receive the same Normal values as Button 4 (0,
                // 15, 0).
                var Button9_RedNormal = xmldoc.CreateElement("Button9_RedNormal");
                var Button9_GreenNormal = xmldoc.CreateElement("Button9_GreenNormal");
                var Button9_BlueNormal = xmldoc.CreateElement("Button9_BlueNormal");
                var Button9_BrightnessNormal = xmldoc.CreateElement("Button9_BrightnessNormal");
                var Button9_RedTelemetry1 = xmldoc.CreateElement("Button9_RedTelemetry1");
                var Button9_GreenTelemetry1 = xmldoc.CreateElement("Button9_GreenTelemetry1");
                var Button9_BlueTelemetry1 = xmldoc.CreateElement("Button9_BlueTelemetry1");
                var Button9_BrightnessTelemetry1 = xmldoc.CreateElement("Button9_BrightnessTelemetry1");
                var Button9_RedTelemetry2 = xmldoc.CreateElement("Button9_RedTelemetry2");
                var Button9_GreenTelemetry2 = xmldoc.CreateElement("Button9_GreenTelemetry2");
                var Button9_BlueTelemetry2 = xmldoc.CreateElement("Button9_BlueTelemetry2");
                var Button9_BrightnessTelemetry2 = xmldoc.CreateElement("Button9_BrightnessTelemetry2");
                var Button9_RedTelemetry3 = xmldoc.CreateElement("Button9_RedTelemetry3");
                var Button9_GreenTelemetry3 = xmldoc.CreateElement("Button9_GreenTelemetry3");
                var Button9_BlueTelemetry3 = xmldoc.CreateElement("Button9_BlueTelemetry3");
                var Button9_BrightnessTelemetry3 = xmldoc.CreateElement("Button9_BrightnessTelemetry3");
                var Button9_RedRevLed = xmldoc.CreateElement("Button9_RedRevLed");
                var Button9_GreenRevLed = xmldoc.CreateElement("Button9_GreenRevLed");
                var Button9_BlueRevLed = xmldoc.CreateElement("Button9_BlueRevLed");
                var Button9_BrightnessRevLed = xmldoc.CreateElement("Button9_BrightnessRevLed");

                // Button 10's elements. Its Normal channels are later 4, 4, 4, the smallest
                // non-zero channel values written in this method.
                var Button10_RedNormal = xmldoc.CreateElement("Button10_RedNormal");
                var Button10_GreenNormal = xmldoc.CreateElement("Button10_GreenNormal");
                var Button10_BlueNormal = xmldoc.CreateElement("Button10_BlueNormal");
                var Button10_BrightnessNormal = xmldoc.CreateElement("Button10_BrightnessNormal");
                var Button10_RedTelemetry1 = xmldoc.CreateElement("Button10_RedTelemetry1");
                var Button10_GreenTelemetry1 = xmldoc.CreateElement("Button10_GreenTelemetry1");
                var Button10_BlueTelemetry1 = xmldoc.CreateElement("Button10_BlueTelemetry1");
                var Button10_BrightnessTelemetry1 = xmldoc.CreateElement("Button10_BrightnessTelemetry1");
                var Button10_RedTelemetry2 = xmldoc.CreateElement("Button10_RedTelemetry2");
                var Button10_GreenTelemetry2 = xmldoc.CreateElement("Button10_GreenTelemetry2");
                var Button10_BlueTelemetry2 = xmldoc.CreateElement("Button10_BlueTelemetry2");
                var Button10_BrightnessTelemetry2 = xmldoc.CreateElement("Button10_BrightnessTelemetry2");
                var Button10_RedTelemetry3 = xmldoc.CreateElement("Button10_RedTelemetry3");
                var Button10_GreenTelemetry3 = xmldoc.CreateElement("Button10_GreenTelemetry3");
                var Button10_BlueTelemetry3 = xmldoc.CreateElement("Button10_BlueTelemetry3");
                var Button10_BrightnessTelemetry3 = xmldoc.CreateElement("Button10_BrightnessTelemetry3");
                var Button10_RedRevLed = xmldoc.CreateElement("Button10_RedRevLed");
                var Button10_GreenRevLed = xmldoc.CreateElement("Button10_GreenRevLed");
                var Button10_BlueRevLed = xmldoc.CreateElement("Button10_BlueRevLed");
                var Button10_BrightnessRevLed = xmldoc.CreateElement("Button10_BrightnessRevLed");

                // Button 11's elements. Its Normal triple is later 15, 0, 15, the only one with
                // Green at 0 and both Red and Blue at 15.
                var Button11_RedNormal = xmldoc.CreateElement("Button11_RedNormal");
                var Button11_GreenNormal = xmldoc.CreateElement("Button11_GreenNormal");
                var Button11_BlueNormal = xmldoc.CreateElement("Button11_BlueNormal");
                var Button11_BrightnessNormal = xmldoc.CreateElement("Button11_BrightnessNormal");
                var Button11_RedTelemetry1 = xmldoc.CreateElement("Button11_RedTelemetry1");
                var Button11_GreenTelemetry1 = xmldoc.CreateElement("Button11_GreenTelemetry1");
                var Button11_BlueTelemetry1 = xmldoc.CreateElement("Button11_BlueTelemetry1");
                var Button11_BrightnessTelemetry1 = xmldoc.CreateElement("Button11_BrightnessTelemetry1");
                var Button11_RedTelemetry2 = xmldoc.CreateElement("Button11_RedTelemetry2");
                var Button11_GreenTelemetry2 = xmldoc.CreateElement("Button11_GreenTelemetry2");
                var Button11_BlueTelemetry2 = xmldoc.CreateElement("Button11_BlueTelemetry2");
                var Button11_BrightnessTelemetry2 = xmldoc.CreateElement("Button11_BrightnessTelemetry2");
                var Button11_RedTelemetry3 = xmldoc.CreateElement("Button11_RedTelemetry3");
                var Button11_GreenTelemetry3 = xmldoc.CreateElement("Button11_GreenTelemetry3");
                var Button11_BlueTelemetry3 = xmldoc.CreateElement("Button11_BlueTelemetry3");
                var Button11_BrightnessTelemetry3 = xmldoc.CreateElement("Button11_BrightnessTelemetry3");
                var Button11_RedRevLed = xmldoc.CreateElement("Button11_RedRevLed");
                var Button11_GreenRevLed = xmldoc.CreateElement("Button11_GreenRevLed");
                var Button11_BlueRevLed = xmldoc.CreateElement("Button11_BlueRevLed");
                var Button11_BrightnessRevLed = xmldoc.CreateElement("Button11_BrightnessRevLed");

                // Button 12's elements, the last per-button group. They are appended just before
                // the eight shared settings, and their Normal channels are later all 15.
                var Button12_RedNormal = xmldoc.CreateElement("Button12_RedNormal");
                var Button12_GreenNormal = xmldoc.CreateElement("Button12_GreenNormal");
                var Button12_BlueNormal = xmldoc.CreateElement("Button12_BlueNormal");
                var Button12_BrightnessNormal = xmldoc.CreateElement("Button12_BrightnessNormal");
                var Button12_RedTelemetry1 = xmldoc.CreateElement("Button12_RedTelemetry1");
                var Button12_GreenTelemetry1 = xmldoc.CreateElement("Button12_GreenTelemetry1");
                var Button12_BlueTelemetry1 = xmldoc.CreateElement("Button12_BlueTelemetry1");
                var Button12_BrightnessTelemetry1 = xmldoc.CreateElement("Button12_BrightnessTelemetry1");
                var Button12_RedTelemetry2 = xmldoc.CreateElement("Button12_RedTelemetry2");
                var Button12_GreenTelemetry2 = xmldoc.CreateElement("Button12_GreenTelemetry2");
                var Button12_BlueTelemetry2 = xmldoc.CreateElement("Button12_BlueTelemetry2");
                var Button12_BrightnessTelemetry2 = xmldoc.CreateElement("Button12_BrightnessTelemetry2");
                var Button12_RedTelemetry3 = xmldoc.CreateElement("Button12_RedTelemetry3");
                var Button12_GreenTelemetry3 = xmldoc.CreateElement("Button12_GreenTelemetry3");
                var Button12_BlueTelemetry3 = xmldoc.CreateElement("Button12_BlueTelemetry3");
                var Button12_BrightnessTelemetry3 = xmldoc.CreateElement("Button12_BrightnessTelemetry3");
                var Button12_RedRevLed = xmldoc.CreateElement("Button12_RedRevLed");
                var Button12_GreenRevLed = xmldoc.CreateElement("Button12_GreenRevLed");
                var Button12_BlueRevLed = xmldoc.CreateElement("Button12_BlueRevLed");
                var Button12_BrightnessRevLed = xmldoc.CreateElement("Button12_BrightnessRevLed");

                attr = null;
                attr = xmldoc.CreateAttribute("Telemetry1");
                attr.Value = "0";

                var attrTelemetry2 = xmldoc.CreateAttribute("Telemetry2");
                attrTelemetry2.Value = "0";

                var attrTelemetry3 = xmldoc.CreateAttribute("Telemetry3");
                attrTelemetry3.Value = "0";

                var attrRPMRaw = xmldoc.CreateAttribute("RPMRaw");
                attrRPMRaw.Value = "0";

                var attrRPMPercentage = xmldoc.CreateAttribute("RPMPercentage");
                attrRPMPercentage.Value = "0";

                var attrRevLedEnabled = xmldoc.CreateAttribute("RevLedEnabled");
                attrRevLedEnabled.Value = "0";

                //Button 1
                Button1_RedNormal.InnerText = "15";
                // Button 1's Normal Red, Green and Blue are all 15, the highest channel value
                // written anywhere in this method. Across the twelve buttons the Normal colour
                // channels only ever take the values 0, 4, 7 and 15.
                Button1_GreenNormal.InnerText = "15";
                Button1_BlueNormal.InnerText = "15";
                // Normal brightness is 12 on every button, the three Telemetry groups get
                // brightness 0, and the RevLed group gets 12 again. InnerText stores these as
                // text, so the file holds the characters "12", not a typed number.
                Button1_BrightnessNormal.InnerText = "12";
                // All four Telemetry1 values start at 0. The same holds for Telemetry2 and
                // Telemetry3 on every button, so every telemetry channel in a freshly converted
                // file reads 0.
                Button1_RedTelemetry1.InnerText = "0";
                Button1_GreenTelemetry1.InnerText = "0";
                Button1_BlueTelemetry1.InnerText = "0";
                Button1_BrightnessTelemetry1.InnerText = "0";

                // The Telemetry1 flag is stored as an attribute rather than a child element, and
                // only on the Red element of the group; Green, Blue and Brightness Telemetry1
                // carry no attribute. An XmlAttribute has a single owner element, so a new node is
                // created here for each button.
                attr = xmldoc.CreateAttribute("Telemetry1");
                attr.Value = "0";
                Button1_RedTelemetry1.Attributes.Append(attr);

                // The Telemetry2 group has the same shape as Telemetry1: four channel elements,
                // all with text 0.
                Button1_RedTelemetry2.InnerText = "0";
                Button1_GreenTelemetry2.InnerText = "0";
                Button1_BlueTelemetry2.InnerText = "0";
                Button1_BrightnessTelemetry2.InnerText = "0";

                // As with Telemetry1, the Telemetry2 flag sits only on the Red element, with value
                // "0". Reassigning attrTelemetry2 only repoints the local variable, so the
                // attribute already appended to an earlier button stays with that button.
                attrTelemetry2 = xmldoc.CreateAttribute("Telemetry2");
                attrTelemetry2.Value = "0";
                Button1_RedTelemetry2.Attributes.Append(attrTelemetry2);

                // The Telemetry3 channels repeat the zero defaults of the other two telemetry
                // groups.
                Button1_RedTelemetry3.InnerText = "0";
                Button1_GreenTelemetry3.InnerText = "0";
                Button1_BlueTelemetry3.InnerText = "0";
                Button1_BrightnessTelemetry3.InnerText = "0";

                // The Telemetry3 flag again goes on the Red element only. Each group's flag is
                // named after its own group (Telemetry1, Telemetry2, Telemetry3), so each
                // RedTelemetryN element holds exactly one attribute.
                attrTelemetry3 = xmldoc.CreateAttribute("Telemetry3");
                attrTelemetry3.Value = "0";
                Button1_RedTelemetry3.Attributes.Append(attrTelemetry3);

                // The RevLed colour channels start at 0, unlike the Normal group, which carries
                // each button's colour.
                Button1_RedRevLed.InnerText = "0";
                Button1_GreenRevLed.InnerText = "0";
                Button1_BlueRevLed.InnerText = "0";
                // RevLed brightness is 12, the same as Normal brightness, while the telemetry
                // brightness values above stay at 0.
                Button1_BrightnessRevLed.InnerText = "12";

                // The RevLed group spreads three settings over three elements: RPMRaw on
                // RedRevLed, RPMPercentage on GreenRevLed and RevLedEnabled on BlueRevLed, all
                // "0". BrightnessRevLed carries no attribute. Code that reads them has to look on
                // those exact elements; Button 1's RPMPercentage, for example, sits on
                // Button1_GreenRevLed.
                attrRPMRaw = xmldoc.CreateAttribute("RPMRaw");
                attrRPMRaw.Value = "0";
                Button1_RedRevLed.Attributes.Append(attrRPMRaw);

                // RPMPercentage goes on the Green element, not the Red one, so each RevLed colour
                // element carries a different attribute name.
                attrRPMPercentage = xmldoc.CreateAttribute("RPMPercentage");
                attrRPMPercentage.Value = "0";
                Button1_GreenRevLed.Attributes.Append(attrRPMPercentage);

                // RevLedEnabled is written as "0", the same numeric style as the other per-button
                // flags, not the "True"/"False" text used by the shared settings further down.
                attrRevLedEnabled = xmldoc.CreateAttribute("RevLedEnabled");
                attrRevLedEnabled.Value = "0";
                Button1_BlueRevLed.Attributes.Append(attrRevLedEnabled);


                //Button 2
                Button2_RedNormal.InnerText = "7";
                // Button 2 differs from Button 1 only in its Normal Red and Blue text (7 and 0).
                // Every telemetry and RevLed value and attribute below matches Button 1's.
                Button2_GreenNormal.InnerText = "15";
                Button2_BlueNormal.InnerText = "0";
                Button2_BrightnessNormal.InnerText = "12";
                Button2_RedTelemetry1.InnerText = "0";
                Button2_GreenTelemetry1.InnerText = "0";
                Button2_BlueTelemetry1.InnerText = "0";
                Button2_BrightnessTelemetry1.InnerText = "0";

                // The same pattern as Button 1: a new Telemetry1 attribute node holding "0" is
                // created and attached to this button's Red Telemetry1 element.
                attr = xmldoc.CreateAttribute("Telemetry1");
                attr.Value = "0";
                Button2_RedTelemetry1.Attributes.Append(attr);

                Button2_RedTelemetry2.InnerText = "0";
                Button2_GreenTelemetry2.InnerText = "0";
                Button2_BlueTelemetry2.InnerText = "0";
                Button2_BrightnessTelemetry2.InnerText = "0";

                // Button 2's own Telemetry2 node. Appending the node already held by Button 1
                // would move it off Button 1's element instead of copying it, because an attribute
                // node belongs to one element at a time.
                attrTelemetry2 = xmldoc.CreateAttribute("Telemetry2");
                attrTelemetry2.Value = "0";
                Button2_RedTelemetry2.Attributes.Append(attrTelemetry2);

                Button2_RedTelemetry3.InnerText = "0";
                Button2_GreenTelemetry3.InnerText = "0";
                Button2_BlueTelemetry3.InnerText = "0";
                Button2_BrightnessTelemetry3.InnerText = "0";

                // Telemetry3 for Button 2 follows the same shape: one new attribute, value "0", on
                // the Red element only.
                attrTelemetry3 = xmldoc.CreateAttribute("Telemetry3");
                attrTelemetry3.Value = "0";
                Button2_RedTelemetry3.Attributes.Append(attrTelemetry3);
                
                // Button 2's RevLed colour channels are zero, like every other button's; only the
                // Normal group distinguishes the buttons.
                Button2_RedRevLed.InnerText = "0";
                Button2_GreenRevLed.InnerText = "0";
                Button2_BlueRevLed.InnerText = "0";
                Button2_BrightnessRevLed.InnerText = "12";

                // The three RevLed attributes for Button 2 are created fresh, in the same Red,
                // Green, Blue order, so all twelve buttons end up with the same attribute layout.
                attrRPMRaw = xmldoc.CreateAttribute("RPMRaw");
                attrRPMRaw.Value = "0";
                Button2_RedRevLed.Attributes.Append(attrRPMRaw);

                attrRPMPercentage = xmldoc.CreateAttribute("RPMPercentage");
                attrRPMPercentage.Value = "0";
                Button2_GreenRevLed.Attributes.Append(attrRPMPercentage);

                attrRevLedEnabled = xmldoc.CreateAttribute("RevLedEnabled");
                attrRevLedEnabled.Value = "0";
                Button2_BlueRevLed.Attributes.Append(attrRevLedEnabled);

                //Button 3
                Button3_RedNormal.InnerText = "15";
                // With Red Normal set to 15 just above, Button 3 keeps Green at 0 and Blue (next
                // line) at 0. Its Normal brightness is 12 like every button's.
                Button3_GreenNormal.InnerText = "0";
                Button3_BlueNormal.InnerText = "0";
                Button3_BrightnessNormal.InnerText = "12";
                Button3_RedTelemetry1.InnerText = "0";
                Button3_GreenTelemetry1.InnerText = "0";
                Button3_BlueTelemetry1.InnerText = "0";
                Button3_BrightnessTelemetry1.InnerText = "0";

                // Button 3's Telemetry1 attribute. Every button repeats the same create, set to
                // "0", append sequence, and leaving out any one of these appends would leave that
                // button's Red element without its flag.
                attr = xmldoc.CreateAttribute("Telemetry1");
                attr.Value = "0";
                Button3_RedTelemetry1.Attributes.Append(attr);

                Button3_RedTelemetry2.InnerText = "0";
                Button3_GreenTelemetry2.InnerText = "0";
                Button3_BlueTelemetry2.InnerText = "0";
                Button3_BrightnessTelemetry2.InnerText = "0";

                attrTelemetry2 = xmldoc.CreateAttribute("Telemetry2");
                attrTelemetry2.Value = "0";
                Button3_RedTelemetry2.Attributes.Append(attrTelemetry2);

                Button3_RedTelemetry3.InnerText = "0";
                Button3_GreenTelemetry3.InnerText = "0";
                Button3_BlueTelemetry3.InnerText = "0";
                Button3_BrightnessTelemetry3.InnerText = "0";

                attrTelemetry3 = xmldoc.CreateAttribute("Telemetry3");
                attrTelemetry3.Value = "0";
                Button3_RedTelemetry3.Attributes.Append(attrTelemetry3);

                // Button 3's RevLed channels and brightness match Buttons 1 and 2: colours 0,
                // brightness 12.
                Button3_RedRevLed.InnerText = "0";
                Button3_GreenRevLed.InnerText = "0";
                Button3_BlueRevLed.InnerText = "0";
                Button3_BrightnessRevLed.InnerText = "12";

                // RPMRaw for Button 3 sits on Button3_RedRevLed with value "0", following the
                // placement used for every button.
                attrRPMRaw = xmldoc.CreateAttribute("RPMRaw");
                attrRPMRaw.Value = "0";
                Button3_RedRevLed.Attributes.Append(attrRPMRaw);

                attrRPMPercentage = xmldoc.CreateAttribute("RPMPercentage");
                attrRPMPercentage.Value = "0";
                Button3_GreenRevLed.Attributes.Append(attrRPMPercentage);

                attrRevLedEnabled = xmldoc.CreateAttribute("RevLedEnabled");
                attrRevLedEnabled.Value = "0";
                Button3_BlueRevLed.Attributes.Append(attrRevLedEnabled);

                //Button 4
                Button4_RedNormal.InnerText = "0";
                // Button 4: Red Normal (set above) is 0, Green is 15 and Blue is 0. Its Telemetry
                // and RevLed values below are unchanged from the shared pattern.
                Button4_GreenNormal.InnerText = "15";
                Button4_BlueNormal.InnerText = "0";
                Button4_BrightnessNormal.InnerText = "12";
                Button4_RedTelemetry1.InnerText = "0";
                Button4_GreenTelemetry1.InnerText = "0";
                Button4_BlueTelemetry1.InnerText = "0";
                Button4_BrightnessTelemetry1.InnerText = "0";

                // Telemetry1 flag "0" on Button 4's Red Telemetry1 element, created from xmldoc so
                // it can be attached to an element of the same document.
                attr = xmldoc.CreateAttribute("Telemetry1");
                attr.Value = "0";
                Button4_RedTelemetry1.Attributes.Append(attr);

                Button4_RedTelemetry2.InnerText = "0";
                Button4_GreenTelemetry2.InnerText = "0";
                Button4_BlueTelemetry2.InnerText = "0";
                Button4_BrightnessTelemetry2.InnerText = "0";

                attrTelemetry2 = xmldoc.CreateAttribute("Telemetry2");
                attrTelemetry2.Value = "0";
                Button4_RedTelemetry2.Attributes.Append(attrTelemetry2);

                Button4_RedTelemetry3.InnerText = "0";
                Button4_GreenTelemetry3.InnerText = "0";
                Button4_BlueTelemetry3.InnerText = "0";
                Button4_BrightnessTelemetry3.InnerText = "0";

                attrTelemetry3 = xmldoc.CreateAttribute("Telemetry3");
                attrTelemetry3.Value = "0";
                Button4_RedTelemetry3.Attributes.Append(attrTelemetry3);

                // Button 4's RevLed channels: 0, 0, 0 with brightness 12.
                Button4_RedRevLed.InnerText = "0";
                Button4_GreenRevLed.InnerText = "0";
                Button4_BlueRevLed.InnerText = "0";
                Button4_BrightnessRevLed.InnerText = "12";

                // Button 4's three RevLed attributes follow in the fixed order RPMRaw,
                // RPMPercentage, RevLedEnabled, each on its own colour element.
                attrRPMRaw = xmldoc.CreateAttribute("RPMRaw");
                attrRPMRaw.Value = "0";
                Button4_RedRevLed.Attributes.Append(attrRPMRaw);

                attrRPMPercentage = xmldoc.CreateAttribute("RPMPercentage");
                attrRPMPercentage.Value = "0";
                Button4_GreenRevLed.Attributes.Append(attrRPMPercentage);

                attrRevLedEnabled = xmldoc.CreateAttribute("RevLedEnabled");
                attrRevLedEnabled.Value = "0";
                Button4_BlueRevLed.Attributes.Append(attrRevLedEnabled);

                //Button 5
                Button5_RedNormal.InnerText = "15";
                // Button 5 has Red Normal 15 (just above) and Green 15 here, with Blue 0 on the
                // next line.
                Button5_GreenNormal.InnerText = "15";
                Button5_BlueNormal.InnerText = "0";
                Button5_BrightnessNormal.InnerText = "12";
                Button5_RedTelemetry1.InnerText = "0";
                Button5_GreenTelemetry1.InnerText = "0";
                Button5_BlueTelemetry1.InnerText = "0";
                Button5_BrightnessTelemetry1.InnerText = "0";

                // Button 5's Telemetry1 attribute. The telemetry groups carry no per-button
                // differences, so these lines are identical for every button except for the
                // element they target.
                attr = xmldoc.CreateAttribute("Telemetry1");
                attr.Value = "0";
                Button5_RedTelemetry1.Attributes.Append(attr);

                Button5_RedTelemetry2.InnerText = "0";
                Button5_GreenTelemetry2.InnerText = "0";
                Button5_BlueTelemetry2.InnerText = "0";
                Button5_BrightnessTelemetry2.InnerText = "0";

                attrTelemetry2 = xmldoc.CreateAttribute("Telemetry2");
                attrTelemetry2.Value = "0";
                Button5_RedTelemetry2.Attributes.Append(attrTelemetry2);

                Button5_RedTelemetry3.InnerText = "0";
                Button5_GreenTelemetry3.InnerText = "0";
                Button5_BlueTelemetry3.InnerText = "0";
                Button5_BrightnessTelemetry3.InnerText = "0";

                attrTelemetry3 = xmldoc.CreateAttribute("Telemetry3");
                attrTelemetry3.Value = "0";
                Button5_RedTelemetry3.Attributes.Append(attrTelemetry3);

                // Button 5's RevLed block: zero colours, brightness 12.
                Button5_RedRevLed.InnerText = "0";
                Button5_GreenRevLed.InnerText = "0";
                Button5_BlueRevLed.InnerText = "0";
                Button5_BrightnessRevLed.InnerText = "12";

                // RPMRaw "0" for Button 5, placed on the Red RevLed element like every button's.
                attrRPMRaw = xmldoc.CreateAttribute("RPMRaw");
                attrRPMRaw.Value = "0";
                Button5_RedRevLed.Attributes.Append(attrRPMRaw);

                attrRPMPercentage = xmldoc.CreateAttribute("RPMPercentage");
                attrRPMPercentage.Value = "0";
                Button5_GreenRevLed.Attributes.Append(attrRPMPercentage);

                attrRevLedEnabled = xmldoc.CreateAttribute("RevLedEnabled");
                attrRevLedEnabled.Value = "0";
                Button5_BlueRevLed.Attributes.Append(attrRevLedEnabled);

                //Button 6
                Button6_RedNormal.InnerText = "0";
                // Button 6 starts with Red Normal 0 above; Green and Blue Normal are both 15.
                Button6_GreenNormal.InnerText = "15";
                Button6_BlueNormal.InnerText = "15";
                Button6_BrightnessNormal.InnerText = "12";
                Button6_RedTelemetry1.InnerText = "0";
                Button6_GreenTelemetry1.InnerText = "0";
                Button6_BlueTelemetry1.InnerText = "0";
                Button6_BrightnessTelemetry1.InnerText = "0";

                // Telemetry1 flag for Button 6, again a fresh node with value "0".
                attr = xmldoc.CreateAttribute("Telemetry1");
                attr.Value = "0";
                Button6_RedTelemetry1.Attributes.Append(attr);

                Button6_RedTelemetry2.InnerText = "0";
                Button6_GreenTelemetry2.InnerText = "0";
                Button6_BlueTelemetry2.InnerText = "0";
                Button6_BrightnessTelemetry2.InnerText = "0";

                attrTelemetry2 = xmldoc.CreateAttribute("Telemetry2");
                attrTelemetry2.Value = "0";
                Button6_RedTelemetry2.Attributes.Append(attrTelemetry2);

                Button6_RedTelemetry3.InnerText = "0";
                Button6_GreenTelemetry3.InnerText = "0";
                Button6_BlueTelemetry3.InnerText = "0";
                Button6_BrightnessTelemetry3.InnerText = "0";

                attrTelemetry3 = xmldoc.CreateAttribute("Telemetry3");
                attrTelemetry3.Value = "0";
                Button6_RedTelemetry3.Attributes.Append(attrTelemetry3);

                // Button 6's RevLed values match the common defaults of 0, 0, 0 and brightness 12.
                Button6_RedRevLed.InnerText = "0";
                Button6_GreenRevLed.InnerText = "0";
                Button6_BlueRevLed.InnerText = "0";
                Button6_BrightnessRevLed.InnerText = "12";

                attrRPMRaw = xmldoc.CreateAttribute("RPMRaw");
                attrRPMRaw.Value = "0";
                Button6_RedRevLed.Attributes.Append(attrRPMRaw);

                attrRPMPercentage = xmldoc.CreateAttribute("RPMPercentage");
                attrRPMPercentage.Value = "0";
                Button6_GreenRevLed.Attributes.Append(attrRPMPercentage);

                // RevLedEnabled "0" on Button 6's Blue RevLed element. The BrightnessRevLed
                // element of every button stays without attributes.
                attrRevLedEnabled = xmldoc.CreateAttribute("RevLedEnabled");
                attrRevLedEnabled.Value = "0";
                Button6_BlueRevLed.Attributes.Append(attrRevLedEnabled);

                //Button 7
                Button7_RedNormal.InnerText = "0";
                // Button 7's Normal Red (above) and Green are 0, and Blue on the next line is 15.
                Button7_GreenNormal.InnerText = "0";
                Button7_BlueNormal.InnerText = "15";
                Button7_BrightnessNormal.InnerText = "12";
                Button7_RedTelemetry1.InnerText = "0";
                Button7_GreenTelemetry1.InnerText = "0";
                Button7_BlueTelemetry1.InnerText = "0";
                Button7_BrightnessTelemetry1.InnerText = "0";

                // Button 7's Telemetry1 attribute, created per button for the same single-owner
                // reason as the earlier ones.
                attr = xmldoc.CreateAttribute("Telemetry1");
                attr.Value = "0";
                Button7_RedTelemetry1.Attributes.Append(attr);

                Button7_RedTelemetry2.InnerText = "0";
                Button7_GreenTelemetry2.InnerText = "0";
                Button7_BlueTelemetry2.InnerText = "0";
                Button7_BrightnessTelemetry2.InnerText = "0";

                attrTelemetry2 = xmldoc.CreateAttribute("Telemetry2");
                attrTelemetry2.Value = "0";
                Button7_RedTelemetry2.Attributes.Append(attrTelemetry2);

                Button7_RedTelemetry3.InnerText = "0";
                Button7_GreenTelemetry3.InnerText = "0";
                Button7_BlueTelemetry3.InnerText = "0";
                Button7_BrightnessTelemetry3.InnerText = "0";

                attrTelemetry3 = xmldoc.CreateAttribute("Telemetry3");
                attrTelemetry3.Value = "0";
                Button7_RedTelemetry3.Attributes.Append(attrTelemetry3);

                // Button 7's RevLed colours are 0 and its brightness is 12, the same as all other
                // buttons.
                Button7_RedRevLed.InnerText = "0";
                Button7_GreenRevLed.InnerText = "0";
                Button7_BlueRevLed.InnerText = "0";
                Button7_BrightnessRevLed.InnerText = "12";

                attrRPMRaw = xmldoc.CreateAttribute("RPMRaw");
                attrRPMRaw.Value = "0";
                Button7_RedRevLed.Attributes.Append(attrRPMRaw);

                attrRPMPercentage = xmldoc.CreateAttribute("RPMPercentage");
                attrRPMPercentage.Value = "0";
                Button7_GreenRevLed.Attributes.Append(attrRPMPercentage);

                // The last of Button 7's three RevLed attributes, on BlueRevLed.
                attrRevLedEnabled = xmldoc.CreateAttribute("RevLedEnabled");
                attrRevLedEnabled.Value = "0";
                Button7_BlueRevLed.Attributes.Append(attrRevLedEnabled);

                //Button 8
                Button8_RedNormal.InnerText = "15";
                // Button 8 repeats Button 1's Normal values: Red 15 (above), Green 15, Blue 15,
                // brightness 12.
                Button8_GreenNormal.InnerText = "15";
                Button8_BlueNormal.InnerText = "15";
                Button8_BrightnessNormal.InnerText = "12";
                Button8_RedTelemetry1.InnerText = "0";
                Button8_GreenTelemetry1.InnerText = "0";
                Button8_BlueTelemetry1.InnerText = "0";
                Button8_BrightnessTelemetry1.InnerText = "0";

                // Button 8's Telemetry1 flag, value "0".
                attr = xmldoc.CreateAttribute("Telemetry1");
                attr.Value = "0";
                Button8_RedTelemetry1.Attributes.Append(attr);

                Button8_RedTelemetry2.InnerText = "0";
                Button8_GreenTelemetry2.InnerText = "0";
                Button8_BlueTelemetry2.InnerText = "0";
                Button8_BrightnessTelemetry2.InnerText = "0";

                attrTelemetry2 = xmldoc.CreateAttribute("Telemetry2");
                attrTelemetry2.Value = "0";
                Button8_RedTelemetry2.Attributes.Append(attrTelemetry2);

                Button8_RedTelemetry3.InnerText = "0";
                Button8_GreenTelemetry3.InnerText = "0";
                Button8_BlueTelemetry3.InnerText = "0";
                Button8_BrightnessTelemetry3.InnerText = "0";

                attrTelemetry3 = xmldoc.CreateAttribute("Telemetry3");
                attrTelemetry3.Value = "0";
                Button8_RedTelemetry3.Attributes.Append(attrTelemetry3);

                // Button 8's RevLed channels with the shared defaults.
                Button8_RedRevLed.InnerText = "0";
                Button8_GreenRevLed.InnerText = "0";
                Button8_BlueRevLed.InnerText = "0";
                Button8_BrightnessRevLed.InnerText = "12";

                attrRPMRaw = xmldoc.CreateAttribute("RPMRaw");
                attrRPMRaw.Value = "0";
                Button8_RedRevLed.Attributes.Append(attrRPMRaw);

                attrRPMPercentage = xmldoc.CreateAttribute("RPMPercentage");
                attrRPMPercentage.Value = "0";
                Button8_GreenRevLed.Attributes.Append(attrRPMPercentage);

                // RevLedEnabled for Button 8, completing the three attributes spread over its Red,
                // Green and Blue RevLed elements.
                attrRevLedEnabled = xmldoc.CreateAttribute("RevLedEnabled");
                attrRevLedEnabled.Value = "0";
                Button8_BlueRevLed.Attributes.Append(attrRevLedEnabled);

                //Button 9
                Button9_RedNormal.InnerText = "0";
                // Button 9's Normal values: Red 0 (above), Green 15, Blue 0, identical to Button
                // 4's.
                Button9_GreenNormal.InnerText = "15";
                Button9_BlueNormal.InnerText = "0";
                Button9_BrightnessNormal.InnerText = "12";
                Button9_RedTelemetry1.InnerText = "0";
                Button9_GreenTelemetry1.InnerText = "0";
                Button9_BlueTelemetry1.InnerText = "0";
                Button9_BrightnessTelemetry1.InnerText = "0";

                // Telemetry1 flag for Button 9.
                attr = xmldoc.CreateAttribute("Telemetry1");
                attr.Value = "0";
                Button9_RedTelemetry1.Attributes.Append(attr);

                Button9_RedTelemetry2.InnerText = "0";
                Button9_GreenTelemetry2.InnerText = "0";
                Button9_BlueTelemetry2.InnerText = "0";
                Button9_BrightnessTelemetry2.InnerText = "0";

                attrTelemetry2 = xmldoc.CreateAttribute("Telemetry2");
                attrTelemetry2.Value = "0";
                Button9_RedTelemetry2.Attributes.Append(attrTelemetry2);

                Button9_RedTelemetry3.InnerText = "0";
                Button9_GreenTelemetry3.InnerText = "0";
                Button9_BlueTelemetry3.InnerText = "0";
                Button9_BrightnessTelemetry3.InnerText = "0";

                attrTelemetry3 = xmldoc.CreateAttribute("Telemetry3");
                attrTelemetry3.Value = "0";
                Button9_RedTelemetry3.Attributes.Append(attrTelemetry3);

                // Button 9's RevLed defaults: 0, 0, 0, brightness 12.
                Button9_RedRevLed.InnerText = "0";
                Button9_GreenRevLed.InnerText = "0";
                Button9_BlueRevLed.InnerText = "0";
                Button9_BrightnessRevLed.InnerText = "12";

                // RPMRaw "0" on Button 9's Red RevLed element.
                attrRPMRaw = xmldoc.CreateAttribute("RPMRaw");
                attrRPMRaw.Value = "0";
                Button9_RedRevLed.Attributes.Append(attrRPMRaw);

                attrRPMPercentage = xmldoc.CreateAttribute("RPMPercentage");
                attrRPMPercentage.Value = "0";
                Button9_GreenRevLed.Attributes.Append(attrRPMPercentage);

                attrRevLedEnabled = xmldoc.CreateAttribute("RevLedEnabled");
                attrRevLedEnabled.Value = "0";
                Button9_BlueRevLed.Attributes.Append(attrRevLedEnabled);

                //Button 10
                Button10_RedNormal.InnerText = "4";
                // Button 10 uses 4 for Red (above), Green and Blue. It is the only button whose
                // Normal channels are equal and below 15.
                Button10_GreenNormal.InnerText = "4";
                Button10_BlueNormal.InnerText = "4";
                Button10_BrightnessNormal.InnerText = "12";
                Button10_RedTelemetry1.InnerText = "0";
                Button10_GreenTelemetry1.InnerText = "0";
                Button10_BlueTelemetry1.InnerText = "0";
                Button10_BrightnessTelemetry1.InnerText = "0";

                // Telemetry1 flag for Button 10, with the same value and placement as every other
                // button's.
                attr = xmldoc.CreateAttribute("Telemetry1");
                attr.Value = "0";
                Button10_RedTelemetry1.Attributes.Append(attr);

                Button10_RedTelemetry2.InnerText = "0";
                Button10_GreenTelemetry2.InnerText = "0";
                Button10_BlueTelemetry2.InnerText = "0";
                Button10_BrightnessTelemetry2.InnerText = "0";

                attrTelemetry2 = xmldoc.CreateAttribute("Telemetry2");
                attrTelemetry2.Value = "0";
                Button10_RedTelemetry2.Attributes.Append(attrTelemetry2);

                Button10_RedTelemetry3.InnerText = "0";
                Button10_GreenTelemetry3.InnerText = "0";
                Button10_BlueTelemetry3.InnerText = "0";
                Button10_BrightnessTelemetry3.InnerText = "0";

                attrTelemetry3 = xmldoc.CreateAttribute("Telemetry3");
                attrTelemetry3.Value = "0";
                Button10_RedTelemetry3.Attributes.Append(attrTelemetry3);

                // Button 10's RevLed values match the shared defaults.
                Button10_RedRevLed.InnerText = "0";
                Button10_GreenRevLed.InnerText = "0";
                Button10_BlueRevLed.InnerText = "0";
                Button10_BrightnessRevLed.InnerText = "12";

                attrRPMRaw = xmldoc.CreateAttribute("RPMRaw");
                attrRPMRaw.Value = "0";
                Button10_RedRevLed.Attributes.Append(attrRPMRaw);

                attrRPMPercentage = xmldoc.CreateAttribute("RPMPercentage");
                attrRPMPercentage.Value = "0";
                Button10_GreenRevLed.Attributes.Append(attrRPMPercentage);

                // RevLedEnabled on Button 10's Blue RevLed element.
                attrRevLedEnabled = xmldoc.CreateAttribute("RevLedEnabled");
                attrRevLedEnabled.Value = "0";
                Button10_BlueRevLed.Attributes.Append(attrRevLedEnabled);



                //Button 11
                Button11_RedNormal.InnerText = "15";
                // Button 11: Red Normal 15 (above), Green 0, Blue 15 on the next line.
                Button11_GreenNormal.InnerText = "0";
                Button11_BlueNormal.InnerText = "15";
                Button11_BrightnessNormal.InnerText = "12";
                Button11_RedTelemetry1.InnerText = "0";
                Button11_GreenTelemetry1.InnerText = "0";
                Button11_BlueTelemetry1.InnerText = "0";
                Button11_BrightnessTelemetry1.InnerText = "0";

                // Button 11's Telemetry1 attribute.
                attr = xmldoc.CreateAttribute("Telemetry1");
                attr.Value = "0";
                Button11_RedTelemetry1.Attributes.Append(attr);

                Button11_RedTelemetry2.InnerText = "0";
                Button11_GreenTelemetry2.InnerText = "0";
                Button11_BlueTelemetry2.InnerText = "0";
                Button11_BrightnessTelemetry2.InnerText = "0";

                attrTelemetry2 = xmldoc.CreateAttribute("Telemetry2");
                attrTelemetry2.Value = "0";
                Button11_RedTelemetry2.Attributes.Append(attrTelemetry2);

                Button11_RedTelemetry3.InnerText = "0";
                Button11_GreenTelemetry3.InnerText = "0";
                Button11_BlueTelemetry3.InnerText = "0";
                Button11_BrightnessTelemetry3.InnerText = "0";

                attrTelemetry3 = xmldoc.CreateAttribute("Telemetry3");
                attrTelemetry3.Value = "0";
                Button11_RedTelemetry3.Attributes.Append(attrTelemetry3);

                // Button 11's RevLed channels and brightness 12.
                Button11_RedRevLed.InnerText = "0";
                Button11_GreenRevLed.InnerText = "0";
                Button11_BlueRevLed.InnerText = "0";
                Button11_BrightnessRevLed.InnerText = "12";

                attrRPMRaw = xmldoc.CreateAttribute("RPMRaw");
                attrRPMRaw.Value = "0";
                Button11_RedRevLed.Attributes.Append(attrRPMRaw);

                attrRPMPercentage = xmldoc.CreateAttribute("RPMPercentage");
                attrRPMPercentage.Value = "0";
                Button11_GreenRevLed.Attributes.Append(attrRPMPercentage);

                // RevLedEnabled "0" for Button 11.
                attrRevLedEnabled = xmldoc.CreateAttribute("RevLedEnabled");
                attrRevLedEnabled.Value = "0";
                Button11_BlueRevLed.Attributes.Append(attrRevLedEnabled);

                //Button 12
                Button12_RedNormal.InnerText = "15";
                // Button 12 repeats the 15, 15, 15 Normal triple of Buttons 1 and 8. It is the
                // last button given values before the shared settings are built.
                Button12_GreenNormal.InnerText = "15";
                Button12_BlueNormal.InnerText = "15";
                Button12_BrightnessNormal.InnerText = "12";
                Button12_RedTelemetry1.InnerText = "0";
                Button12_GreenTelemetry1.InnerText = "0";
                Button12_BlueTelemetry1.InnerText = "0";
                Button12_BrightnessTelemetry1.InnerText = "0";

                // Telemetry1 flag for Button 12, the last of twelve such attributes, one per
                // button.
                attr = xmldoc.CreateAttribute("Telemetry1");
                attr.Value = "0";
                Button12_RedTelemetry1.Attributes.Append(attr);

                Button12_RedTelemetry2.InnerText = "0";
                Button12_GreenTelemetry2.InnerText = "0";
                Button12_BlueTelemetry2.InnerText = "0";
                Button12_BrightnessTelemetry2.InnerText = "0";

                attrTelemetry2 = xmldoc.CreateAttribute("Telemetry2");
                attrTelemetry2.Value = "0";
                Button12_RedTelemetry2.Attributes.Append(attrTelemetry2);

                Button12_RedTelemetry3.InnerText = "0";
                Button12_GreenTelemetry3.InnerText = "0";
                Button12_BlueTelemetry3.InnerText = "0";
                Button12_BrightnessTelemetry3.InnerText = "0";

                attrTelemetry3 = xmldoc.CreateAttribute("Telemetry3");
                attrTelemetry3.Value = "0";
                Button12_RedTelemetry3.Attributes.Append(attrTelemetry3);

                // Button 12's RevLed defaults, the last per-button values set before the tree is
                // assembled.
                Button12_RedRevLed.InnerText = "0";
                Button12_GreenRevLed.InnerText = "0";
                Button12_BlueRevLed.InnerText = "0";
                Button12_BrightnessRevLed.InnerText = "12";

                attrRPMRaw = xmldoc.CreateAttribute("RPMRaw");
                attrRPMRaw.Value = "0";
                Button12_RedRevLed.Attributes.Append(attrRPMRaw);

                attrRPMPercentage = xmldoc.CreateAttribute("RPMPercentage");
                attrRPMPercentage.Value = "0";
                Button12_GreenRevLed.Attributes.Append(attrRPMPercentage);

                // The final RevLedEnabled attribute. After it, each button's Red, Green and Blue
                // RevLed elements all carry exactly one attribute.
                attrRevLedEnabled = xmldoc.CreateAttribute("RevLedEnabled");
                attrRevLedEnabled.Value = "0";
                Button12_BlueRevLed.Attributes.Append(attrRevLedEnabled);



                // Eight shared settings follow the button elements. The booleans here are written
                // as "True" and "False", the text Boolean.ToString produces and bool.Parse
                // accepts, while the per-button flags above use "0"; the two styles cannot be read
                // with the same parse.
                var Enabled = xmldoc.CreateElement("Enabled");
                Enabled.InnerText = "True";
                // BaseRGBCapable is written as "True", the same literal as Enabled, so both shared
                // booleans start on.
                var BaseRGBCapable = xmldoc.CreateElement("BaseRGBCapable");
                BaseRGBCapable.InnerText = "True";
                // RpmSliderFlash starts at 0, numeric text like the per-button values.
                var RpmSliderFlash = xmldoc.CreateElement("RpmSliderFlash");
                RpmSliderFlash.InnerText = "0";
                // RpmSliderRawFlash also starts at 0, matching RpmSliderFlash.
                var RpmSliderRawFlash = xmldoc.CreateElement("RpmSliderRawFlash");
                RpmSliderRawFlash.InnerText = "0";
                // The raw range bounds start as 20000 for the maximum and 0 for the minimum (next
                // element), so the maximum is the larger value as written.
                var RpmSliderRawRpmMax = xmldoc.CreateElement("RpmSliderRawRpmMax");
                RpmSliderRawRpmMax.InnerText = "20000";
                // The minimum bound is written as "0", the low end of the range whose top is
                // 20000.
                var RpmSliderRawRpmMin = xmldoc.CreateElement("RpmSliderRawRpmMin");
                RpmSliderRawRpmMin.InnerText = "0";
                // RPMEnabled starts as "False", while RPMRawEnabled (next) starts as "True", so of
                // these two flags only the raw one is on.
                var RPMEnabled = xmldoc.CreateElement("RPMEnabled");
                RPMEnabled.InnerText = "False";
                // RPMRawEnabled "True" pairs with the raw slider settings above, which are also
                // given default values here.
                var RPMRawEnabled = xmldoc.CreateElement("RPMRawEnabled");
                RPMRawEnabled.InnerText = "True";

                // The container that groups everything built above. Children are added while it is
                // still detached; since nothing is saved until the end, attaching it to Settings
                // earlier would produce the same file.
                var LedBacklightButtonsEl = xmldoc.CreateElement("LedBacklightButtons");
                // The append order fixes document order in the saved file: button by button from 1
                // to 12, and within each button Normal, Telemetry1, Telemetry2, Telemetry3,
                // RevLed, each as Red, Green, Blue, Brightness. Button N therefore starts at child
                // 20*(N-1)+1; Button 3, for example, occupies children 41 to 60.
                LedBacklightButtonsEl.AppendChild(Button1_RedNormal);
                LedBacklightButtonsEl.AppendChild(Button1_GreenNormal);
                LedBacklightButtonsEl.AppendChild(Button1_BlueNormal);
                LedBacklightButtonsEl.AppendChild(Button1_BrightnessNormal);
                // Button 1's Telemetry1 elements are children 5 to 8; the Red one at position 5
                // carries the Telemetry1 attribute.
                LedBacklightButtonsEl.AppendChild(Button1_RedTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button1_GreenTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button1_BlueTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button1_BrightnessTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button1_RedTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button1_GreenTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button1_BlueTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button1_BrightnessTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button1_RedTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button1_GreenTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button1_BlueTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button1_BrightnessTelemetry3);
                // Button 1's RevLed elements close its block as children 17 to 20. The first three
                // carry RPMRaw, RPMPercentage and RevLedEnabled.
                LedBacklightButtonsEl.AppendChild(Button1_RedRevLed);
                LedBacklightButtonsEl.AppendChild(Button1_GreenRevLed);
                LedBacklightButtonsEl.AppendChild(Button1_BlueRevLed);
                LedBacklightButtonsEl.AppendChild(Button1_BrightnessRevLed);
                // Button 2's block starts at child 21 (20 × 1 + 1), right after Button 1's
                // BrightnessRevLed.
                LedBacklightButtonsEl.AppendChild(Button2_RedNormal);
                LedBacklightButtonsEl.AppendChild(Button2_GreenNormal);
                LedBacklightButtonsEl.AppendChild(Button2_BlueNormal);
                LedBacklightButtonsEl.AppendChild(Button2_BrightnessNormal);
                LedBacklightButtonsEl.AppendChild(Button2_RedTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button2_GreenTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button2_BlueTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button2_BrightnessTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button2_RedTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button2_GreenTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button2_BlueTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button2_BrightnessTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button2_RedTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button2_GreenTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button2_BlueTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button2_BrightnessTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button2_RedRevLed);
                LedBacklightButtonsEl.AppendChild(Button2_GreenRevLed);
                LedBacklightButtonsEl.AppendChild(Button2_BlueRevLed);
                LedBacklightButtonsEl.AppendChild(Button2_BrightnessRevLed);
                // Button 3 begins at child 41 with its Red Normal element.
                LedBacklightButtonsEl.AppendChild(Button3_RedNormal);
                LedBacklightButtonsEl.AppendChild(Button3_GreenNormal);
                LedBacklightButtonsEl.AppendChild(Button3_BlueNormal);
                LedBacklightButtonsEl.AppendChild(Button3_BrightnessNormal);
                LedBacklightButtonsEl.AppendChild(Button3_RedTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button3_GreenTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button3_BlueTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button3_BrightnessTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button3_RedTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button3_GreenTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button3_BlueTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button3_BrightnessTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button3_RedTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button3_GreenTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button3_BlueTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button3_BrightnessTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button3_RedRevLed);
                LedBacklightButtonsEl.AppendChild(Button3_GreenRevLed);
                LedBacklightButtonsEl.AppendChild(Button3_BlueRevLed);
                LedBacklightButtonsEl.AppendChild(Button3_BrightnessRevLed);
                // Button 4 occupies children 61 to 80.
                LedBacklightButtonsEl.AppendChild(Button4_RedNormal);
                LedBacklightButtonsEl.AppendChild(Button4_GreenNormal);
                LedBacklightButtonsEl.AppendChild(Button4_BlueNormal);
                LedBacklightButtonsEl.AppendChild(Button4_BrightnessNormal);
                LedBacklightButtonsEl.AppendChild(Button4_RedTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button4_GreenTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button4_BlueTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button4_BrightnessTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button4_RedTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button4_GreenTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button4_BlueTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button4_BrightnessTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button4_RedTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button4_GreenTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button4_BlueTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button4_BrightnessTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button4_RedRevLed);
                LedBacklightButtonsEl.AppendChild(Button4_GreenRevLed);
                LedBacklightButtonsEl.AppendChild(Button4_BlueRevLed);
                LedBacklightButtonsEl.AppendChild(Button4_BrightnessRevLed);
                // Button 5 starts at child 81.
                LedBacklightButtonsEl.AppendChild(Button5_RedNormal);
                LedBacklightButtonsEl.AppendChild(Button5_GreenNormal);
                LedBacklightButtonsEl.AppendChild(Button5_BlueNormal);
                LedBacklightButtonsEl.AppendChild(Button5_BrightnessNormal);
                LedBacklightButtonsEl.AppendChild(Button5_RedTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button5_GreenTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button5_BlueTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button5_BrightnessTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button5_RedTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button5_GreenTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button5_BlueTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button5_BrightnessTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button5_RedTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button5_GreenTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button5_BlueTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button5_BrightnessTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button5_RedRevLed);
                LedBacklightButtonsEl.AppendChild(Button5_GreenRevLed);
                LedBacklightButtonsEl.AppendChild(Button5_BlueRevLed);
                LedBacklightButtonsEl.AppendChild(Button5_BrightnessRevLed);
                // Button 6 starts at child 101 and ends at 120.
                LedBacklightButtonsEl.AppendChild(Button6_RedNormal);
                LedBacklightButtonsEl.AppendChild(Button6_GreenNormal);
                LedBacklightButtonsEl.AppendChild(Button6_BlueNormal);
                LedBacklightButtonsEl.AppendChild(Button6_BrightnessNormal);
                LedBacklightButtonsEl.AppendChild(Button6_RedTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button6_GreenTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button6_BlueTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button6_BrightnessTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button6_RedTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button6_GreenTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button6_BlueTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button6_BrightnessTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button6_RedTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button6_GreenTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button6_BlueTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button6_BrightnessTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button6_RedRevLed);
                LedBacklightButtonsEl.AppendChild(Button6_GreenRevLed);
                LedBacklightButtonsEl.AppendChild(Button6_BlueRevLed);
                LedBacklightButtonsEl.AppendChild(Button6_BrightnessRevLed);
                // Button 7 starts at child 121.
                LedBacklightButtonsEl.AppendChild(Button7_RedNormal);
                LedBacklightButtonsEl.AppendChild(Button7_GreenNormal);
                LedBacklightButtonsEl.AppendChild(Button7_BlueNormal);
                LedBacklightButtonsEl.AppendChild(Button7_BrightnessNormal);
                LedBacklightButtonsEl.AppendChild(Button7_RedTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button7_GreenTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button7_BlueTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button7_BrightnessTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button7_RedTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button7_GreenTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button7_BlueTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button7_BrightnessTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button7_RedTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button7_GreenTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button7_BlueTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button7_BrightnessTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button7_RedRevLed);
                LedBacklightButtonsEl.AppendChild(Button7_GreenRevLed);
                LedBacklightButtonsEl.AppendChild(Button7_BlueRevLed);
                LedBacklightButtonsEl.AppendChild(Button7_BrightnessRevLed);
                // Button 8 occupies children 141 to 160.
                LedBacklightButtonsEl.AppendChild(Button8_RedNormal);
                LedBacklightButtonsEl.AppendChild(Button8_GreenNormal);
                LedBacklightButtonsEl.AppendChild(Button8_BlueNormal);
                LedBacklightButtonsEl.AppendChild(Button8_BrightnessNormal);
                LedBacklightButtonsEl.AppendChild(Button8_RedTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button8_GreenTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button8_BlueTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button8_BrightnessTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button8_RedTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button8_GreenTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button8_BlueTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button8_BrightnessTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button8_RedTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button8_GreenTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button8_BlueTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button8_BrightnessTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button8_RedRevLed);
                LedBacklightButtonsEl.AppendChild(Button8_GreenRevLed);
                LedBacklightButtonsEl.AppendChild(Button8_BlueRevLed);
                LedBacklightButtonsEl.AppendChild(Button8_BrightnessRevLed);
                // Button 9 starts at child 161.
                LedBacklightButtonsEl.AppendChild(Button9_RedNormal);
                LedBacklightButtonsEl.AppendChild(Button9_GreenNormal);
                LedBacklightButtonsEl.AppendChild(Button9_BlueNormal);
                LedBacklightButtonsEl.AppendChild(Button9_BrightnessNormal);
                LedBacklightButtonsEl.AppendChild(Button9_RedTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button9_GreenTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button9_BlueTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button9_BrightnessTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button9_RedTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button9_GreenTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button9_BlueTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button9_BrightnessTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button9_RedTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button9_GreenTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button9_BlueTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button9_BrightnessTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button9_RedRevLed);
                LedBacklightButtonsEl.AppendChild(Button9_GreenRevLed);
                LedBacklightButtonsEl.AppendChild(Button9_BlueRevLed);
                LedBacklightButtonsEl.AppendChild(Button9_BrightnessRevLed);
                // Button 10 starts at child 181 and ends at 200.
                LedBacklightButtonsEl.AppendChild(Button10_RedNormal);
                LedBacklightButtonsEl.AppendChild(Button10_GreenNormal);
                LedBacklightButtonsEl.AppendChild(Button10_BlueNormal);
                LedBacklightButtonsEl.AppendChild(Button10_BrightnessNormal);
                LedBacklightButtonsEl.AppendChild(Button10_RedTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button10_GreenTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button10_BlueTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button10_BrightnessTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button10_RedTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button10_GreenTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button10_BlueTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button10_BrightnessTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button10_RedTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button10_GreenTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button10_BlueTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button10_BrightnessTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button10_RedRevLed);
                LedBacklightButtonsEl.AppendChild(Button10_GreenRevLed);
                LedBacklightButtonsEl.AppendChild(Button10_BlueRevLed);
                LedBacklightButtonsEl.AppendChild(Button10_BrightnessRevLed);
                // Button 11 starts at child 201.
                LedBacklightButtonsEl.AppendChild(Button11_RedNormal);
                LedBacklightButtonsEl.AppendChild(Button11_GreenNormal);
                LedBacklightButtonsEl.AppendChild(Button11_BlueNormal);
                LedBacklightButtonsEl.AppendChild(Button11_BrightnessNormal);
                LedBacklightButtonsEl.AppendChild(Button11_RedTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button11_GreenTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button11_BlueTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button11_BrightnessTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button11_RedTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button11_GreenTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button11_BlueTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button11_BrightnessTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button11_RedTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button11_GreenTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button11_BlueTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button11_BrightnessTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button11_RedRevLed);
                LedBacklightButtonsEl.AppendChild(Button11_GreenRevLed);
                LedBacklightButtonsEl.AppendChild(Button11_BlueRevLed);
                LedBacklightButtonsEl.AppendChild(Button11_BrightnessRevLed);
                // Button 12 occupies children 221 to 240, the last of the per-button elements.
                LedBacklightButtonsEl.AppendChild(Button12_RedNormal);
                LedBacklightButtonsEl.AppendChild(Button12_GreenNormal);
                LedBacklightButtonsEl.AppendChild(Button12_BlueNormal);
                LedBacklightButtonsEl.AppendChild(Button12_BrightnessNormal);
                LedBacklightButtonsEl.AppendChild(Button12_RedTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button12_GreenTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button12_BlueTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button12_BrightnessTelemetry1);
                LedBacklightButtonsEl.AppendChild(Button12_RedTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button12_GreenTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button12_BlueTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button12_BrightnessTelemetry2);
                LedBacklightButtonsEl.AppendChild(Button12_RedTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button12_GreenTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button12_BlueTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button12_BrightnessTelemetry3);
                LedBacklightButtonsEl.AppendChild(Button12_RedRevLed);
                LedBacklightButtonsEl.AppendChild(Button12_GreenRevLed);
                LedBacklightButtonsEl.AppendChild(Button12_BlueRevLed);
                // Child 240, Button 12's BrightnessRevLed, ends the per-button section. Every one
                // of the 240 elements created above has now been appended exactly once.
                LedBacklightButtonsEl.AppendChild(Button12_BrightnessRevLed);

                // The eight shared settings become children 241 to 248, so code that locates them
                // by position must skip exactly 240 nodes; lookups by element name do not depend
                // on this order.
                LedBacklightButtonsEl.AppendChild(Enabled);
                LedBacklightButtonsEl.AppendChild(BaseRGBCapable);
                LedBacklightButtonsEl.AppendChild(RpmSliderFlash);
                LedBacklightButtonsEl.AppendChild(RpmSliderRawFlash);
                LedBacklightButtonsEl.AppendChild(RpmSliderRawRpmMax);
                LedBacklightButtonsEl.AppendChild(RpmSliderRawRpmMin);
                // RPMEnabled and RPMRawEnabled are the last two children, in that order, and no
                // further element is added to the container after them.
                LedBacklightButtonsEl.AppendChild(RPMEnabled);
                LedBacklightButtonsEl.AppendChild(RPMRawEnabled);

                // The finished block becomes the last child of Settings, after whatever children
                // the file already had. Those existing children are neither read nor changed.
                nodeSettings.AppendChild(LedBacklightButtonsEl);

                // Writes back to the same path it was read from, replacing the original content.
                // If Save throws, the catch still returns "0".
                xmldoc.Save(File);

            }
            catch (Exception)
            {
                // The exception object is dropped, so the caller gets no message or type, only
                // "0", the one failure value for every step from Load to Save.
                return "0";
            }
            // Reached only after Save has returned, so "2.1" means the file on disk now has the
            // new Version attribute and the LedBacklightButtons block built above.
            return "2.1";
        }
    }
}
