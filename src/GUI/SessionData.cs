/*
 * Value type describing one network session: name, player counts, car class, laps and race number,
 * plus the AvailableNetworkSession itself.
 */
using Microsoft.Xna.Framework.Net;

using LittleRacers.Logic;

namespace LittleRacers.GUI
{
    struct SessionData
    {
        public string Name;

        public int Players, MaxPlayers;

        public CarClass carClass;

        public int LapsPerRace, RaceNumber;

        public AvailableNetworkSession networkSession;
    }
}
