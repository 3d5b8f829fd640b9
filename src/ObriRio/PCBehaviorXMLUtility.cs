/*
 * Wraps JSON text in a named element with a JSON child, and reads that text back.
 */
using System.Xml.Linq;

namespace ObriRio
{
    public class PCBehaviorXMLUtility
    {
        public static XElement GetXElement(string XElementName, string JsonString)
        {
            XElement xelement = new XElement(XElementName);
            xelement.Add(new XElement("JSON", JsonString));
            return xelement;
        }
        public static string GetJsonElement(XElement xElement, string ElementName)
        {
            XElement xelement = xElement.Element(ElementName);
            if (xelement== null)
            {
                // A missing element and a missing JSON child both return an empty string, not
                // null.
                return "";
            }
            XElement xelement2 = xelement.Element("JSON");
            if (xelement2 == null)
            {

                return "";
            }
            return xelement2.Value;
        }
    }
}
