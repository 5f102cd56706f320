// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.Guide: there is no guide overlay here,
// so every dialog prints its title and text to the screen output and finishes at once. Trial mode
// stays on unless a test turns it off.
using System;
using System.Collections.Generic;
using Barrage.Global;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The system guide: sign-in, message boxes, marketplace, gamer cards, invites.
    /// </summary>
    public static class Guide
    {
        private static bool isTrialMode = true;

        /// <summary>
        /// Tells whether a pad is connected; the engine stand-in sets it. By default only pad one is.
        /// </summary>
        public static Func<PlayerIndex, bool> PadConnected { get; set; } = DefaultPadConnected;

        /// <summary>Dialogs finish at once, so the guide is never visible.</summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>The game runs as a trial; nothing in the program can buy it.</summary>
        public static bool IsTrialMode
        {
            get { return isTrialMode; }
        }

        /// <summary>Where notifications would pop up; held only.</summary>
        public static NotificationPosition NotificationPosition { get; set; }

        /// <summary>
        /// For tests only: sets trial mode on or off. The game never calls this.
        /// </summary>
        public static void SimulateTrialMode(bool trial)
        {
            isTrialMode = trial;
        }

        /// <summary>
        /// For tests only: signs out the profile on that pad, raising SignedOut. Returns false when
        /// nobody was signed in there.
        /// </summary>
        public static bool SimulateSignOut(PlayerIndex player)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[player];
            if (gamer == null)
                return false;
            Screen.Message("Sign out", gamer.Gamertag + " signed out from pad " + player);
            SignedInGamer.SignOut(gamer);
            return true;
        }

        /// <summary>
        /// Signs in a LIVE-enabled profile "PlayerN" on every connected pad that has none, raising
        /// SignedIn for each.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            if (paneCount != 1 && paneCount != 2 && paneCount != 4)
                throw new ArgumentOutOfRangeException("paneCount");
            List<string> lines = new List<string>();
            lines.Add("Sign in");
            for (PlayerIndex pad = PlayerIndex.One; pad <= PlayerIndex.Four; pad++)
            {
                if (Gamer.SignedInGamers[pad] == null && PadConnected(pad))
                {
                    SignedInGamer gamer = SignedInGamer.SignIn(pad);
                    lines.Add(gamer.Gamertag + " signed in on pad " + pad);
                }
            }
            if (lines.Count == 1)
                lines.Add("No connected pad without a profile");
            Screen.Message(lines.ToArray());
        }

        /// <summary>
        /// Prints the title, text and buttons, then completes at once (the focus button is the
        /// answer) and calls the callback.
        /// </summary>
        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text,
            IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            if (buttons == null)
                throw new ArgumentNullException("buttons");
            List<string> names = new List<string>(buttons);
            if (names.Count < 1 || names.Count > 3)
                throw new ArgumentException("A message box has one to three buttons.", "buttons");
            if (focusButton < 0 || focusButton >= names.Count)
                throw new ArgumentOutOfRangeException("focusButton");
            Screen.Message(title, text, "[" + string.Join("] [", names) + "]");
            GuideResult result = new GuideResult(state);
            if (callback != null)
                callback(result);
            return result;
        }

        /// <summary>The marketplace sells nothing here: says so, and trial mode stays on.</summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
            Screen.Message("Marketplace", "Nothing can be bought here; the game stays in trial mode.");
        }

        /// <summary>Shows (prints) a gamer's card.</summary>
        public static void ShowGamerCard(PlayerIndex player, Gamer gamer)
        {
            if (gamer == null)
                throw new ArgumentNullException("gamer");
            Screen.Message("Gamer card", gamer.Gamertag);
        }

        /// <summary>Would invite friends to the session; there are no friends here, so it only prints.</summary>
        public static void ShowGameInvite(PlayerIndex player, IEnumerable<Gamer> recipients)
        {
            Screen.Message("Game invite", "There are no friends to invite here.");
        }

        private static bool DefaultPadConnected(PlayerIndex pad)
        {
            return pad == PlayerIndex.One;
        }
    }
}
