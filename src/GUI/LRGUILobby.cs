/*
 * Keeps a sorted roster of the gamers in the active multiplayer session and tracks which row the
 * cursor highlights. Each Update rebuilds the roster from Multiplayer.Gamers. It then moves the
 * cursor with the keyboard, d-pad or left stick, and jumps between two columns of six when more
 * than six gamers are present. The highlighted gamer is the target of the Y-button gamer card and
 * of the two-shoulder kick. The roster is exposed through Players for the lobby drawing code.
 * While the Guide is visible, only the base update runs.
 */
using System.Collections.Generic;
using System.Linq;
using Barrage.Global;
using Barrage.Input;
using Barrage.NewGUI;
using LittleRacers.Logic;
using LittleRacers.Logic.Network;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Keyboard = Barrage.Input.Keyboard;

namespace LittleRacers.GUI
{
    class LRGUILobby : GUIElement
    {
        /// <summary>
        /// Emptied and refilled on every UpdatePlayers call, so entries never carry state from one
        /// frame to the next.
        /// </summary>
        private List<PlayerData> playerDatas = new List<PlayerData>();

        /// <summary>
        /// Cursor row in roster order; Update clamps it to 0..count-1, which is 0 when there are no
        /// gamers.
        /// </summary>
        private int currentIndex = 0;

        public LRGUILobby(GUILayout layout)
            : base(layout) { }

        /// <summary>
        /// Leaves the roster empty when multiplayer is inactive; otherwise there is one entry per
        /// session gamer, with at most one marked selected.
        /// </summary>
        void UpdatePlayers()
        {
            playerDatas.Clear();

            if (!Multiplayer.Active)
                return;

            foreach (NetworkGamer gamer in Multiplayer.Gamers)
            {
                PlayerData newData = new PlayerData();
                newData.gamer = gamer;

                newData.selected = false;

                var networkGamerData = NetworkGamerData.GetDataFor(gamer);

                // Gamers with no selection keep a null championshipData, and the sort and the
                // lobby node treat that as 0 points.
                if (networkGamerData.Selection != null)
                    newData.championshipData = ChampionshipManager.GetData(networkGamerData.Selection);

                playerDatas.Add(newData);
            }

            // Sorts by points, highest first, then by gamertag ascending; e.g. 10 points ranks
            // above 5, and two 0-point gamers fall into alphabetical order.
            playerDatas.Sort((pd1, pd2) =>
                {
                    int points1 = pd1.championshipData != null ? pd1.championshipData.CurrentPoints : 0;
                    int points2 = pd2.championshipData != null ? pd2.championshipData.CurrentPoints : 0;

                    int comp = points2.CompareTo(points1);
                    if (comp != 0)
                        return comp;

                    return pd1.gamer.Gamertag.CompareTo(pd2.gamer.Gamertag);
                });

            // Uses the index as it was before this frame's input moves it, so the highlight
            // follows the cursor one update later; an out-of-range index marks no row.
            if (currentIndex >= 0 && currentIndex < playerDatas.Count)
            {
                // The entry is read, changed and stored back, so the change reaches the list even
                // if PlayerData is a value type.
                PlayerData data = playerDatas[currentIndex];
                data.selected = true;
                playerDatas[currentIndex] = data;
            }
        }

        public List<PlayerData> Players
        {
            get { return playerDatas; }
        }

        public override void Update()
        {
            // While the Guide overlay is open, the roster is not rebuilt and lobby input is
            // ignored.
            if (Guide.IsVisible)
            {
                base.Update();
                return;
            }

            UpdatePlayers();

            if (!Multiplayer.Active)
                return;

            if (Keyboard.Instance.KeyReleased(Keys.Up) ||
                Gamepad.AnyButtonPressed(Buttons.DPadUp) ||
                Gamepad.AnyStickPressed(Stick.Left, StickDirection.Up))
                currentIndex--;

            if (Keyboard.Instance.KeyReleased(Keys.Down) ||
                Gamepad.AnyButtonPressed(Buttons.DPadDown) ||
                Gamepad.AnyStickPressed(Stick.Left, StickDirection.Down))
                currentIndex++;

            int count = Multiplayer.Gamers.Count();

            // Above six gamers the roster forms two columns of six. Left moves back six from index
            // 6 or more, and Right moves forward six from below 6; e.g. with 9 gamers, Right at
            // index 4 gives 10, which the clamp below turns into 8.
            if (count > 6)
            {
                if (currentIndex >= 6 && (Keyboard.Instance.KeyReleased(Keys.Left) ||
                    Gamepad.AnyButtonPressed(Buttons.DPadLeft) ||
                    Gamepad.AnyStickPressed(Stick.Left, StickDirection.Left)))
                    currentIndex -= 6;

                if (currentIndex < 6 && (Keyboard.Instance.KeyReleased(Keys.Right) ||
                    Gamepad.AnyButtonPressed(Buttons.DPadRight) ||
                    Gamepad.AnyStickPressed(Stick.Left, StickDirection.Right)))
                    currentIndex += 6;
            }

            // Clamps to the last row, then to zero; with no gamers the first step gives -1 and the
            // second gives 0.
            currentIndex = System.Math.Min(count - 1, currentIndex);
            currentIndex = System.Math.Max(0, currentIndex);

            if (count > 0)
            {
                NetworkGamer gamer = playerDatas[currentIndex].gamer;

                // Overwritten with the pressing pad's index when an AnyButtonPressed call with a
                // ref argument reports a press.
                PlayerIndex playerIndex = PlayerIndex.One;

                // Any exception from the gamer-card or kick calls is caught here, so that action
                // is simply skipped for this frame.
                try
                {
                    // The gamer card opens only in player-match sessions, for a Live-signed-in
                    // profile whose profile-viewing privilege is not blocked; friends-only also
                    // needs the highlighted gamer to be a friend.
                    if (Multiplayer.SessionType == NetworkSessionType.PlayerMatch &&
                        Gamepad.AnyButtonPressed(Buttons.Y, ref playerIndex))
                    {
                        SignedInGamer signedInGamer = Gamer.SignedInGamers[playerIndex];
                        bool show = true;

                        if (signedInGamer == null)
                            show = false;
                        else if (!signedInGamer.IsSignedInToLive)
                            show = false;
                        else if (signedInGamer.Privileges.AllowProfileViewing == GamerPrivilegeSetting.Blocked)
                            show = false;
                        else if (signedInGamer.Privileges.AllowProfileViewing == GamerPrivilegeSetting.FriendsOnly &&
                            !signedInGamer.IsFriend(gamer))
                            show = false;

                        if (show)
                            Guide.ShowGamerCard(playerIndex, gamer);
                    }

                    // Needs a shoulder press on some pad and ButtonStatus for both shoulder flags
                    // on that same pad; the kicker is the gamer on that pad.
                    if ((Gamepad.AnyButtonPressed(Buttons.LeftShoulder, ref playerIndex) ||
                        Gamepad.AnyButtonPressed(Buttons.RightShoulder, ref playerIndex)) &&
                        Gamepad.Instance(playerIndex).ButtonStatus(Buttons.LeftShoulder | Buttons.RightShoulder))
                    {
                        Multiplayer.TryKick(Multiplayer.GetGamer(playerIndex), gamer);
                    }
                }
                catch (System.Exception)
                {
                }
            }

            base.Update();
        }

        public override void Draw(IGUIElementDrawer drawer)
        {
            (drawer as ILRGUIElementDrawer).Draw(this);
        }
    }
}
