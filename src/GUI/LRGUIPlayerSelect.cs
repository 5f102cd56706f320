/*
 * Tracks whether one gamepad slot is ready on a player-select screen. Each Update reads the pad
 * for this PlayerIndex. Releasing A marks the slot ready if the signed-in gamer meets the required
 * PlayerType; otherwise it opens the sign-in Guide. Releasing B clears readiness, and so does a
 * disconnected pad. SwitchedNow tells callers whether A or B changed the state during the latest
 * Update.
 */
using Barrage.NewGUI;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;
using Barrage.Input;
using Barrage.Global;
using Microsoft.Xna.Framework.Input;

namespace LittleRacers.GUI
{
    public class LRGUIPlayerSelect : GUIElement
    {
        PlayerIndex playerIndex;
        PlayerTypes playerType;

        bool ready;

        bool switchedNow;
        /// <summary>
        /// True only during the Update in which A or B set the ready state; it is reset at the
        /// start of each Update.
        /// </summary>
        public bool SwitchedNow { get { return switchedNow; } }

        public SignedInGamer Player
        {
            get
            {
                return Gamer.SignedInGamers[playerIndex];
            }
        }

        public PlayerIndex PlayerIndex
        {
            get
            {
                return playerIndex;
            }
            set
            {
                playerIndex = value;
            }
        }

        public PlayerTypes PlayerType
        {
            get
            {
                return playerType;
            }
            set
            {
                playerType = value;

                // Changing the required type can take readiness away when the current gamer no
                // longer qualifies, but it never grants readiness.
                if (ready && !CheckValidPlayer())
                    ready = false;
            }
        }

        public bool Ready
        {
            get
            {
                return ready;
            }
            set
            {
                // Assigning false is ignored, and true takes effect only for a qualifying gamer;
                // only B, a disconnect or a PlayerType change can clear readiness.
                if (CheckValidPlayer())
                {
                    ready = true;
                }
            }
        }

        public LRGUIPlayerSelect(GUILayout layout, PlayerIndex playerIndex)
            : base(layout)
        {
            this.playerIndex = playerIndex;
        }

        /// <summary>
        /// LiveEnabled and Invited both need a signed-in gamer who is allowed online sessions. All,
        /// and any type not listed, always pass.
        /// </summary>
        private bool CheckValidPlayer()
        {
            SignedInGamer gamer = Gamer.SignedInGamers[playerIndex];

            switch (PlayerType)
            {
                case PlayerTypes.All:
                    return true;
                case PlayerTypes.SignedIn:
                    return (gamer != null);
                case PlayerTypes.LiveEnabled:
                case PlayerTypes.Invited:
                    return (gamer != null && gamer.Privileges.AllowOnlineSessions);
            }

            return true;
        }

        /// <summary>
        /// Button releases are ignored during the first Update after construction.
        /// </summary>
        private bool firstFrame = true;
        FastRandom rand = new FastRandom();

        public override void Draw(IGUIElementDrawer drawer)
        {
            ((ILRGUIElementDrawer)drawer).Draw(this);
        }

        public override void Update()
        {
            switchedNow = false;      

            if (!Gamepad.Instance(playerIndex).Connected)
                ready = false;

            if (!firstFrame)
            {
                if (Gamepad.Instance(playerIndex).ButtonReleased(Buttons.A))
                {
                    // A qualifying gamer becomes ready. Otherwise, while the Guide is closed, the
                    // sign-in panel opens with four panes, limited to online-capable profiles for
                    // LiveEnabled or Invited.
                    if (CheckValidPlayer())
                    {
                        switchedNow = true;
                        ready = true;
                    }
                    else if (!Guide.IsVisible)
                        Guide.ShowSignIn(4, PlayerType == PlayerTypes.LiveEnabled || PlayerType == PlayerTypes.Invited);
                }

                // B is checked after A, so releasing both in one frame leaves the slot not ready,
                // with SwitchedNow true.
                if (Gamepad.Instance(playerIndex).ButtonReleased(Buttons.B))
                {
                    switchedNow = true;
                    ready = false;
                }
            }

            firstFrame = false;

            base.Update();
        }
    }
}
