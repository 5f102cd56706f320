/*
 * Holds a championship's settings as plain integers and moves them to and from XML attributes.
 * FromXml reads seven attributes, and for each one passes the same value that the single-argument
 * constructor assigns to that field. ToXml writes the fields back under the same attribute names,
 * so saved options load back unchanged. The carClass field is stored under the attribute name
 * class.
 */
namespace LittleRacers.Sections
{
    using Barrage.Global;
    using LittleRacers.GUI;
    using System.Xml;

    internal struct ChampionshipOptions
    {
        public int races;
        public int grid;
        public int laps;
        public int carClass;
        public int iaNumber;
        public int iaDifficulty;
        public int handicap;

        /// <summary>
        /// Fills every field with the defaults: 5 races, 5 laps, carClass -2, iaNumber 0,
        /// iaDifficulty 3, handicap 0, grid 0. The argument does not affect the result.
        /// </summary>
        public ChampionshipOptions(int dummy)
        {
            this.races = 5;
            this.laps = 5;
            this.carClass = -2;
            this.iaNumber = 0;
            this.handicap = 0;
            this.iaDifficulty = 3;
            this.grid = 0;
        }

        /// <summary>
        /// Parameter order is races, grid, laps, carClass, iaNumber, iaDifficulty, handicap, which
        /// is the order FromXml passes its values in.
        /// </summary>
        public ChampionshipOptions(int races, int grid, int laps, int carClass, int iaNumber, int iaDifficulty, int handicap)
        {
            this.races = races;
            this.grid = grid;
            this.laps = laps;
            this.carClass = carClass;
            this.iaDifficulty = iaDifficulty;
            this.iaNumber = iaNumber;
            this.handicap = handicap;
        }

        /// <summary>
        /// Builds options from the attributes of one XML node; each call's third argument equals
        /// the matching default set by the single-argument constructor.
        /// </summary>
        public static ChampionshipOptions FromXml(XmlNode xn)
        {
            return new ChampionshipOptions(XmlHelper.ParseXMLIntAttribute(xn, "races", 5),
                                           XmlHelper.ParseXMLIntAttribute(xn, "grid", 0),
                                           XmlHelper.ParseXMLIntAttribute(xn, "laps", 5),
                                           XmlHelper.ParseXMLIntAttribute(xn, "class", -2),
                                           XmlHelper.ParseXMLIntAttribute(xn, "iaNumber", 0),
                                           XmlHelper.ParseXMLIntAttribute(xn, "iaDifficulty", 3),
                                           XmlHelper.ParseXMLIntAttribute(xn, "handicap", 0));
        }

        /// <summary>
        /// Writes each field as an integer attribute on xn, passing xd along to every XmlHelper
        /// call.
        /// </summary>
        public void ToXml(XmlNode xn, XmlDocument xd)
        {
            XmlHelper.SetXMLIntAttribute(xn, "races", this.races, xd);
            XmlHelper.SetXMLIntAttribute(xn, "grid", this.grid, xd);
            XmlHelper.SetXMLIntAttribute(xn, "laps", this.laps, xd);
            XmlHelper.SetXMLIntAttribute(xn, "class", this.carClass, xd);
            XmlHelper.SetXMLIntAttribute(xn, "iaNumber", this.iaNumber, xd);
            XmlHelper.SetXMLIntAttribute(xn, "iaDifficulty", this.iaDifficulty, xd);
            XmlHelper.SetXMLIntAttribute(xn, "handicap", this.handicap, xd);
        }
    }
}
