/*
 * A value type holding the settings of a multiplayer game, stored as the XML attributes races,
 * grid, laps, class, players and handicap. FromXml gives each attribute read the same value the
 * int constructor assigns: races 5, grid 0, laps 5, class -1, players 12 and handicap 0.
 */
using System.Xml;
using Barrage.Global;
using Microsoft.Xna.Framework.Net;

namespace LittleRacers.Sections
{
    struct MultiplayerOptions
    {
        public int races;
        public int grid;
        public int laps;
        public int carClass;
        public int players;
        public int handicap;

        /// <summary>
        /// The argument is ignored; a struct here cannot declare a parameterless constructor, so
        /// this one supplies the defaults, while new MultiplayerOptions() leaves every field at 0.
        /// </summary>
        public MultiplayerOptions(int dummy)
        {
            races = 5;
            laps = 5;
            carClass = -1;
            players = 12;
            handicap = 0;
            grid = 0;
        }

        public MultiplayerOptions(int races, int grid, int laps, int carClass, int players, int handicap)
        {
            this.races = races;
            this.grid = grid;
            this.laps = laps;
            this.carClass = carClass;
            this.players = players;
            this.handicap = handicap;
        }

        public static MultiplayerOptions FromXml(XmlNode xn)
        {
            return new MultiplayerOptions(
            XmlHelper.ParseXMLIntAttribute(xn, "races", 5),
            XmlHelper.ParseXMLIntAttribute(xn, "grid", 0),
            XmlHelper.ParseXMLIntAttribute(xn, "laps", 5),
            XmlHelper.ParseXMLIntAttribute(xn, "class", -1),
            XmlHelper.ParseXMLIntAttribute(xn, "players", 12),
            XmlHelper.ParseXMLIntAttribute(xn, "handicap", 0));
        }

        public void ToXml(XmlNode xn, XmlDocument xd)
        {
            XmlHelper.SetXMLIntAttribute(xn, "races", races, xd);
            XmlHelper.SetXMLIntAttribute(xn, "grid", grid, xd);
            XmlHelper.SetXMLIntAttribute(xn, "laps", laps, xd);
            // The carClass field is written under the attribute name "class", the name FromXml
            // reads.
            XmlHelper.SetXMLIntAttribute(xn, "class", carClass, xd);
            XmlHelper.SetXMLIntAttribute(xn, "players", players, xd);
            XmlHelper.SetXMLIntAttribute(xn, "handicap", handicap, xd);
        }
    }
}
