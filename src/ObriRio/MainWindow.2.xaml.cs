/*
 * Declares a twelve-value option enum and an interface whose implementers build a named XML
 * element.
 */
using System.Xml.Linq;

namespace ObriRio
{
    public enum OptionsEnum {
        Option0, Option1, Option2, Option3, Option4, Option5, Option6, Option7, Option8, Option9, Option10, Option11
    };

    public interface LegacyPropertyIXMLserializable { XElement BuildXMLElement(string name); }

}
