using Microsoft.Xna.Framework.Net;

namespace LittleRacers.Logic.Network
{
    /// <summary>
    /// What the game keeps about a gamer in a session: their car selection and, in a race, their
    /// car. It lives in the gamer's Tag.
    /// </summary>
    public class NetworkGamerData
    {
        public CarSelection Selection;

        /// <summary>The gamer's car in the race running now, or null.</summary>
        internal Car Car;

        /// <summary>The gamer's data, made on first use.</summary>
        public static NetworkGamerData GetDataFor(NetworkGamer gamer)
        {
            NetworkGamerData data = gamer.Tag as NetworkGamerData;
            if (data == null)
            {
                data = new NetworkGamerData();
                gamer.Tag = data;
            }
            return data;
        }
    }
}
