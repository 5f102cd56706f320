// Stand-in for the Barrage engine's XML helpers: reading and writing attributes, numbers in the
// invariant culture.
using System.Globalization;
using System.Xml;

namespace Barrage.Global
{
    /// <summary>
    /// Attribute access on XML nodes; a missing or unreadable attribute gives the default.
    /// </summary>
    public static class XmlHelper
    {
        public static string GetXMLAttribute(XmlNode node, string name)
        {
            return GetXMLAttribute(node, name, null);
        }

        public static string GetXMLAttribute(XmlNode node, string name, string defaultValue)
        {
            XmlAttribute attribute = node.Attributes == null ? null : node.Attributes[name];
            return attribute == null ? defaultValue : attribute.Value;
        }

        public static float ParseXMLFloatAttribute(XmlNode node, string name, float defaultValue)
        {
            float value;
            string text = GetXMLAttribute(node, name);
            return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static int ParseXMLIntAttribute(XmlNode node, string name, int defaultValue)
        {
            int value;
            string text = GetXMLAttribute(node, name);
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static void SetXMLAttribute(XmlNode node, string name, string value, XmlDocument document)
        {
            XmlAttribute attribute = document.CreateAttribute(name);
            attribute.Value = value;
            node.Attributes.SetNamedItem(attribute);
        }

        public static void SetXMLIntAttribute(XmlNode node, string name, int value, XmlDocument document)
        {
            SetXMLAttribute(node, name, value.ToString(CultureInfo.InvariantCulture), document);
        }
    }
}
