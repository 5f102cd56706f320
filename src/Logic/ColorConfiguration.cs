/*
 * Holds a player's two colours as positions on the colour wheel, plus a pattern index, and reads
 * and writes them as attributes of an XML node. The slot constructor spaces defaults a quarter
 * wheel apart, with the secondary colour half a wheel from the primary; for example, slot 1 gets
 * 0.25 and 0.75.
 */
using System.Globalization;
using System.Xml;
using Barrage.Global;

namespace LittleRacers.Logic
{
    /// <summary>
    /// A player's colours, as positions on the colour wheel, and pattern.
    /// </summary>
    public class ColorConfiguration
    {
        /// <summary>
        /// Wheel positions; CarColors.GetColor(float) keeps only the fractional part, so values
        /// outside 0..1 still give a colour.
        /// </summary>
        public float primaryColor;
        public float secondaryColor;
        public int pattern;

        public ColorConfiguration(float primaryColor, float secondaryColor, int pattern)
        {
            this.primaryColor = primaryColor;
            this.secondaryColor = secondaryColor;
            this.pattern = pattern;
        }

        /// <summary>The default colours of the player in that slot.</summary>
        public ColorConfiguration(int index)
            : this(index * 0.25f, index * 0.25f + 0.5f, 0)
        {
        }

        /// <summary>
        /// Missing attributes fall back to 0, 0.5 and pattern 0, which are slot 0's defaults.
        /// </summary>
        public static ColorConfiguration FromXml(XmlNode node)
        {
            return new ColorConfiguration(
                XmlHelper.ParseXMLFloatAttribute(node, "primary", 0),
                XmlHelper.ParseXMLFloatAttribute(node, "secondary", 0.5f),
                XmlHelper.ParseXMLIntAttribute(node, "pattern", 0));
        }

        public void ToXml(XmlNode node, XmlDocument document)
        {
            // Written with the invariant culture so the decimal separator does not depend on the
            // machine's locale.
            XmlHelper.SetXMLAttribute(node, "primary", primaryColor.ToString(CultureInfo.InvariantCulture), document);
            XmlHelper.SetXMLAttribute(node, "secondary", secondaryColor.ToString(CultureInfo.InvariantCulture), document);
            XmlHelper.SetXMLIntAttribute(node, "pattern", pattern, document);
        }
    }
}
