/*
 * Static helpers that turn values, value lists and lists of serializable objects into XElements
 * and back for the property classes. Values are written and parsed with the invariant culture, so
 * the text does not depend on the machine's locale. Reading looks up children by local name
 * through a dictionary and signals a missing node with null, which leaves each caller free to fail
 * or to use a default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows;

namespace ObriRio
{
	class LegacyPropertyXMLHelper
	{
		/// <summary>
		/// Joins the local names from the root down with no separator; for example, root "A" with
		/// child "B" gives "AB".
		/// </summary>
		public static string GetFullPath(XElement Node)
		{
			string Path = "";
			if (Node.Parent != null)
			{
				Path = GetFullPath(Node.Parent);
			}
			Path += Node.Name.LocalName;
			return Path;
		}


		public static String ErrorMessage(XElement Node, string ElementName)
		{
			return ("Failed to Load " + GetFullPath(Node) + "." + ElementName + " using Default");
		}

		/// <summary>
		/// Returns null only when the node is missing. Otherwise the converter parses the element
		/// text, and a conversion failure is not caught here.
		/// </summary>
		public static T? StructTypeFromXMLElement<T>(XElement Node) where T : struct
		{
			if (Node == null)
			{
				return null;
			}
			TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
			return (T)converter.ConvertFromString(null, CultureInfo.InvariantCulture, Node.Value);
		}

		/// <summary>
		/// Node must not be null. Each child element becomes one value, in document order.
		/// </summary>
		public static List<T> StructTypeFromXMLElementList<T>(XElement Node) where T : struct
		{
			List<T> Values = new List<T>();
			foreach (XElement someNode in Node.Elements())
			{
				T? valueAdd = StructTypeFromXMLElement<T>(someNode);
				if (valueAdd == null)
				{
					return null;
				}
				else
				{
					Values.Add(valueAdd.Value);
				}
			}
			return Values;
		}

		public static XElement StructTypeBuildXMLElement<T>(string name, T Value) where T : struct
		{
			string Datapoint = string.Format(CultureInfo.InvariantCulture, "{0}", Value);
			XElement node = new XElement(name, Datapoint);
			return node;
		}

		public static XElement StructTypeBuildXMLElement<T>(string name, List<T> Value) where T : struct
		{
			XElement node = new XElement(name);
			foreach (T someValue in Value)
			{
				XElement valueNode = LegacyPropertyXMLHelper.StructTypeBuildXMLElement("value", someValue);
				node.Add(valueNode);
			}
			return node;
		}

		public static void StructTypeBuildXMLElement<T>(XElement Parent, string name, List<T> Value) where T : struct
		{
			Parent.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement<T>(name, Value));
		}

		/// <summary>
		/// Keys the children by local name; child elements with duplicate names make ToDictionary
		/// throw.
		/// </summary>
		public static Dictionary<string, XElement> Childrens2Dict(XElement element)
		{
			if (element == null)
			{
				return null;
			}
			var dctChildren = element.Elements().ToDictionary(x => x.Name.LocalName, x => x);
			if (dctChildren == null)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to get Dict from " + element.Name.LocalName);
			}
			return dctChildren;
		}

		/// <summary>
		/// Each item element is given the container's own name; for example, "ForwardGears" holds
		/// "ForwardGears" children. Reading ignores these item names and goes by position.
		/// </summary>
		public static XElement BuildXMLElement<T>(string name, List<T> Values) where T : LegacyPropertyIXMLserializable
		{
			XElement Node = new XElement(name);

			foreach (T Element in Values)
			{
				XElement valueNode = Element.BuildXMLElement(name);
				Node.Add(valueNode);
			}

			return Node;
		}

		public static void BuildXMLElement(XElement Parent, string name, List<LegacyPropertyIXMLserializable> Values)
		{
			Parent.Add(LegacyPropertyXMLHelper.BuildXMLElement(name, Values));
		}

		public static XElement GetNode(Dictionary<string, XElement> Dict, string ElementName)
		{
			if (Dict.ContainsKey(ElementName))
			{
				return Dict[ElementName];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Finds a public static FromXMLElement on T by reflection and calls it with each child
		/// element. T must declare such a method taking one XElement. A null item makes the whole
		/// result null, and an empty container gives an empty list.
		/// </summary>
		public static List<T> FromXMLElement<T>(XElement Node) where T : LegacyPropertyIXMLserializable
		{
			List<T> Values = new List<T>();
			if (Node == null)
			{
				return null;
			}
			MethodInfo PropertyMethodBuildXml = typeof(T).GetMethod("FromXMLElement");

			foreach (XElement xmlElement in Node.Elements())
			{
				T getValue = (T)PropertyMethodBuildXml.Invoke(null, new object[] { xmlElement });
				if (getValue == null)
				{
					return null;
				}
				Values.Add(getValue);
			}
			return Values;
		}
	}
}
