// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.Gamer: the base of signed-in profiles
// and network gamers, with the list of profiles signed in on this machine's pads.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// A gamer: a profile signed in here, or a player in a network session.
    /// </summary>
    public abstract class Gamer
    {
        private static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();
        private readonly string gamertag;

        /// <summary>Creates a gamer with that gamertag.</summary>
        protected Gamer(string gamertag)
        {
            if (gamertag == null)
                throw new ArgumentNullException("gamertag");
            this.gamertag = gamertag;
        }

        /// <summary>The profiles signed in on this machine's pads (nobody at start).</summary>
        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers; }
        }

        /// <summary>The gamer's name.</summary>
        public string Gamertag
        {
            get { return gamertag; }
        }

        /// <summary>Anything the game wants to keep with this gamer.</summary>
        public object Tag { get; set; }

        /// <summary>The gamer's profile; its picture is a null placeholder here.</summary>
        public GamerProfile GetProfile()
        {
            return new GamerProfile();
        }

        public override string ToString()
        {
            return gamertag;
        }
    }
}
