// Stand-in for XNA's Microsoft.Xna.Framework.Net.AvailableNetworkSession: a session found in this
// process, as it was when found, remembering who searched so that Join uses them.
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// A session that can be joined.
    /// </summary>
    public sealed class AvailableNetworkSession
    {
        private readonly SessionHub hub;
        private readonly List<SignedInGamer> localGamers;

        internal AvailableNetworkSession(SessionHub hub, List<SignedInGamer> localGamers)
        {
            this.hub = hub;
            this.localGamers = localGamers;
            SessionProperties = NetworkSessionProperties.Copy(hub.Properties);
            HostGamertag = hub.HostGamertag;
            CurrentGamerCount = hub.Gamers.Count;
        }

        /// <summary>The properties the host published.</summary>
        public NetworkSessionProperties SessionProperties { get; private set; }
        /// <summary>The host gamer's gamertag.</summary>
        public string HostGamertag { get; private set; }
        /// <summary>Gamers in the session.</summary>
        public int CurrentGamerCount { get; private set; }

        internal SessionHub Hub
        {
            get { return hub; }
        }

        internal List<SignedInGamer> LocalGamers
        {
            get { return localGamers; }
        }
    }
}
