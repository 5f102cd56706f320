using Barrage.Input;
using Barrage.Language;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace LittleRacers.Logic
{
    /// <summary>
    /// A car driven from a local pad: the left stick steers, the right trigger accelerates, the
    /// left trigger brakes and reverses, and a click of the left stick sounds the horn.
    /// </summary>
    public class PlayerCar : Car
    {
        public PlayerCar(CarSelection selection, PlayerIndex owner)
            : base(selection)
        {
            this.owner = owner;
        }

        private PlayerIndex owner;
        /// <summary>The pad that drives the car.</summary>
        public PlayerIndex Owner
        {
            get { return owner; }
        }

        public override string PlayerName
        {
            get { return GetPlayerName(Owner); }
        }

        protected override void ReadControls()
        {
            Gamepad pad = Gamepad.Instance(Owner);
            IsHorning = pad.ButtonStatus(Buttons.LeftStick);
            // While a pause is only simulated the race goes on, and the car stops.
            if (Race.SimulatePause)
            {
                base.ReadControls();
                brake = 1;
                return;
            }
            steer = pad.StickPosition(Stick.Left).X;
            throttle = pad.TriggerPosition(Trigger.Right);
            brake = pad.TriggerPosition(Trigger.Left);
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
