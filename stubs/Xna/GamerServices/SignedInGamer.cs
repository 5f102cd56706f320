// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.SignedInGamer: a local profile
// ("Player1".."Player4") signed in through Guide.ShowSignIn, LIVE-enabled with every privilege.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// A profile signed in on this machine.
    /// </summary>
    public sealed class SignedInGamer : Gamer
    {
        private readonly PlayerIndex playerIndex;
        private readonly GamerPrivileges privileges = new GamerPrivileges();
        private readonly GamerPresence presence = new GamerPresence();

        private SignedInGamer(string gamertag, PlayerIndex playerIndex)
            : base(gamertag)
        {
            this.playerIndex = playerIndex;
        }

        /// <summary>Raised when a profile signs in.</summary>
        public static event EventHandler<SignedInEventArgs> SignedIn;
        /// <summary>Raised when a profile signs out.</summary>
        public static event EventHandler<SignedOutEventArgs> SignedOut;

        /// <summary>The pad this profile is signed in on.</summary>
        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }

        /// <summary>Every profile here is LIVE-enabled.</summary>
        public bool IsSignedInToLive
        {
            get { return true; }
        }

        /// <summary>What the profile may do: everything here.</summary>
        public GamerPrivileges Privileges
        {
            get { return privileges; }
        }

        /// <summary>The presence shown to friends; held, not shown.</summary>
        public GamerPresence Presence
        {
            get { return presence; }
        }

        /// <summary>There are no friends lists here, so nobody is a friend.</summary>
        public bool IsFriend(Gamer gamer)
        {
            if (gamer == null)
                throw new ArgumentNullException("gamer");
            return false;
        }

        /// <summary>
        /// For tests only: a profile as signed in on another machine, to play that machine in a
        /// network session. It is not added to SignedInGamers and raises no event.
        /// </summary>
        public static SignedInGamer CreateForTest(string gamertag, PlayerIndex playerIndex)
        {
            return new SignedInGamer(gamertag, playerIndex);
        }

        /// <summary>Signs in the local profile of a pad and raises SignedIn.</summary>
        internal static SignedInGamer SignIn(PlayerIndex playerIndex)
        {
            SignedInGamer gamer = new SignedInGamer("Player" + ((int)playerIndex + 1), playerIndex);
            SignedInGamers.Add(gamer);
            EventHandler<SignedInEventArgs> handler = SignedIn;
            if (handler != null)
                handler(null, new SignedInEventArgs());
            return gamer;
        }

        /// <summary>Signs a profile out, ends its network sessions and raises SignedOut.</summary>
        internal static void SignOut(SignedInGamer gamer)
        {
            SignedInGamers.Remove(gamer);
            Microsoft.Xna.Framework.Net.NetworkSession.ProfileSignedOut(gamer);
            EventHandler<SignedOutEventArgs> handler = SignedOut;
            if (handler != null)
                handler(null, new SignedOutEventArgs());
        }
    }
}
