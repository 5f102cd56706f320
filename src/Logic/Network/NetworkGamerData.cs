using System;
using Microsoft.Xna.Framework.Net;

namespace LittleRacers.Logic.Network
{
    /// <summary>
    /// What the game keeps about a gamer in a session.
    /// </summary>
    public class NetworkGamerData
    {
        public CarSelection Selection { get; set; }

        public static NetworkGamerData GetDataFor(NetworkGamer gamer)
        {
            throw new NotImplementedException("Multiplayer: host, find, quick join, invites, lobby, synced races, kicks and session end");
        }
    }
}
