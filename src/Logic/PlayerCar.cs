using Barrage.Language;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace LittleRacers.Logic
{
    /// <summary>
    /// A car driven from a local pad.
    /// </summary>
    public class PlayerCar : Car
    {
        public PlayerCar(CarSelection selection, PlayerIndex owner)
            : base(selection)
        {
            Owner = owner;
        }

        /// <summary>The pad that drives the car.</summary>
        public PlayerIndex Owner { get; private set; }

        public override string PlayerName
        {
            get { return GetPlayerName(Owner); }
        }

        /// <summary>The gamertag signed in on that pad, or "Player n".</summary>
        public static string GetPlayerName(PlayerIndex index)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[index];
            if (gamer != null)
                return gamer.Gamertag;
            return string.Format(LanguageManager.Texts["PLAYER {0}"], (int)index + 1);
        }

        /// <summary>The gamer picture of the profile on that pad, or null.</summary>
        public static Texture2D GetPlayerPicture(PlayerIndex index)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[index];
            return gamer != null ? gamer.GetProfile().GamerPicture : null;
        }
    }
}
