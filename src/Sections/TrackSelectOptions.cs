/*
 * Holds the settings of a track selection as six integers and copies them to and from attributes
 * of an XML node. FromXml reads each attribute with a fallback. Those fallbacks match the values
 * the one-argument constructor sets, so a node with none of the attributes gives the same options
 * as new TrackSelectOptions(0).
 */
using System.Xml;

namespace LittleRacers.Sections
{
    struct TrackSelectOptions
    {
        public int track;
        public int laps;
        public int carClass;
        public int iaNumber;
        public int iaDifficulty;
        public int handicap;

        /// <summary>
        /// The argument is unused; it only selects this constructor. new TrackSelectOptions() would
        /// leave every field 0 instead of these defaults.
        /// </summary>
        public TrackSelectOptions(int dummy)
        {
            track = -1;
            laps = 4;
            carClass = -2;
            iaNumber = 0;
            handicap = 0;
            iaDifficulty = 3;
        }

        public TrackSelectOptions(int track, int laps, int carClass, int iaNumber, int iaDifficulty, int handicap)
        {
            this.track = track;
            this.laps = laps;
            this.carClass = carClass;
            this.iaDifficulty = iaDifficulty;
            this.iaNumber = iaNumber;
            this.handicap = handicap;
        }

        public static TrackSelectOptions FromXml(XmlNode xn)
        { 
            // Argument order follows the six-argument constructor: track, laps, carClass,
            // iaNumber, iaDifficulty, handicap.
            return new TrackSelectOptions(
                Barrage.Global.XmlHelper.ParseXMLIntAttribute(xn, "track", -1),
                Barrage.Global.XmlHelper.ParseXMLIntAttribute(xn, "laps", 4),
                Barrage.Global.XmlHelper.ParseXMLIntAttribute(xn, "class", -2),
                Barrage.Global.XmlHelper.ParseXMLIntAttribute(xn, "iaNumber", 0),
                Barrage.Global.XmlHelper.ParseXMLIntAttribute(xn, "iaDifficulty", 3),
                Barrage.Global.XmlHelper.ParseXMLIntAttribute(xn, "handicap", 0)
            );
        }

        /// <summary>
        /// Writes onto the given node, using xd to create the attributes. The names match those
        /// FromXml reads, so the values round-trip.
        /// </summary>
        public void ToXml(XmlNode xn, XmlDocument xd)
        {
            Barrage.Global.XmlHelper.SetXMLIntAttribute(xn, "track", track, xd);
            Barrage.Global.XmlHelper.SetXMLIntAttribute(xn, "laps", laps, xd);
            // The carClass field is stored under the attribute name "class", the same name FromXml
            // reads.
            Barrage.Global.XmlHelper.SetXMLIntAttribute(xn, "class", carClass, xd);
            Barrage.Global.XmlHelper.SetXMLIntAttribute(xn, "iaNumber", iaNumber, xd);
            Barrage.Global.XmlHelper.SetXMLIntAttribute(xn, "iaDifficulty", iaDifficulty, xd);
            Barrage.Global.XmlHelper.SetXMLIntAttribute(xn, "handicap", handicap, xd);
        }
    }
}
