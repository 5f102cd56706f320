/*
 * Lists the network sessions found by Multiplayer and lets any local player pick one. Sessions
 * rebuilds SessionData from Multiplayer.AvailableSessions on every read and returns an empty list
 * when there are none. Update moves a highlighted index up or down from the keyboard, D-pad or
 * left stick and clamps it to the list. On A it raises OnSessionSelect with the highlighted
 * session and the pad that pressed.
 */
using System;
using System.Collections.Generic;
using Barrage.NewGUI;
using Barrage.Input;
using Microsoft.Xna.Framework.Net;
using Barrage.Global;
using LittleRacers.Logic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace LittleRacers.GUI
{
    class LRGUIFindGames : GUIElement
    {
        #region Fields

        /// <summary>
        /// Index of the highlighted session. Update keeps it within 0 to count - 1 whenever
        /// sessions exist, and leaves it untouched while there are none.
        /// </summary>
        int currentIndex;

        #endregion Fields

        #region Events

        /// <summary>
        /// A public delegate field rather than an event. Update checks it for null before calling
        /// it.
        /// </summary>
        public SessionSelectedEventHandler OnSessionSelect;

        #endregion Events

        #region Properties

        public int CurrentIndex
        {
            get { return currentIndex; }
        }

        #endregion Properties

        public LRGUIFindGames(GUILayout layout)
            : base(layout)
        {
        }

        #region Methods

        /// <summary>
        /// The returned list and its SessionData objects are created anew on every access.
        /// </summary>
        public List<SessionData> Sessions
        {
            get
            {
                List<SessionData> result = new List<SessionData>();
                if (Multiplayer.AvailableSessions != null)
                {
                    for (int i = 0; i < Multiplayer.AvailableSessions.Count; i++)
                    {
                        result.Add(createSessionData(Multiplayer.AvailableSessions[i]));
                    }
                }
                return result;
            }
        }

        private SessionData createSessionData(AvailableNetworkSession ans)
        {
            SessionData data = new SessionData();
            // Each game setting is read from the session properties at its GameProperty slot. The
            // name shown is the host's gamertag, and Players is the current gamer count.
            data.carClass       = (CarClass)ans.SessionProperties[(int)GameProperty.Car_Class];
            data.LapsPerRace    = ans.SessionProperties[(int)GameProperty.LapsPerRace].Value;
            data.RaceNumber     = ans.SessionProperties[(int)GameProperty.RaceNumber].Value;
            data.MaxPlayers     = ans.SessionProperties[(int)GameProperty.MaxPlayers].Value;
            data.Name           = ans.HostGamertag;
            data.Players        = ans.CurrentGamerCount;
            data.networkSession = ans;

            return data;
        }
        #endregion Methods

        public override void Update()
        {
            #region Events

            if (Multiplayer.AvailableSessions != null)
            {
                int count = Multiplayer.AvailableSessions.Count;
            
                if (count > 0)
                {
                    // Up and down can both fire in one frame and cancel out. The keyboard reacts
                    // to key release, while the pads react to press.
                    if (Keyboard.Instance.KeyReleased(Keys.Up) || 
                            Gamepad.AnyButtonPressed(Buttons.DPadUp) || 
                            Gamepad.AnyStickPressed(Stick.Left, StickDirection.Up))
                    {
                        currentIndex--;
                    }

                    if (Keyboard.Instance.KeyReleased(Keys.Down) || 
                            Gamepad.AnyButtonPressed(Buttons.DPadDown) || 
                            Gamepad.AnyStickPressed(Stick.Left, StickDirection.Down))
                    {
                        currentIndex++;
                    }

                    // Clamping after the moves keeps the index valid. At the top, Up leaves it at
                    // 0. If the list shrinks from 5 sessions to 2, an index of 4 drops to 1.
                    currentIndex = Math.Min(count - 1, currentIndex);
                    currentIndex = Math.Max(0, currentIndex);

                    PlayerIndex whoPressed = PlayerIndex.One;
                    // whoPressed starts at PlayerIndex.One. The call reports which pad pressed A,
                    // so the right player joins.
                    if (Gamepad.AnyButtonPressed(Buttons.A, ref whoPressed))
                    {
                        if(OnSessionSelect != null)
                        {
                            // The chosen session is rebuilt from the current list at the clamped
                            // index.
                            SessionData session = createSessionData(Multiplayer.AvailableSessions[currentIndex]);

                            OnSessionSelect(session, whoPressed);
                        }
                    }
                }
            }

            #endregion Events


            base.Update();
        }

        public override void Draw(Barrage.NewGUI.IGUIElementDrawer drawer)
        {
            ((ILRGUIElementDrawer)drawer).Draw(this);
        }

    }
}
