// Stand-in for XNA's Microsoft.Xna.Framework.Net.NetworkMachine: a machine (one NetworkSession
// object of this process) in an in-process network session, which the host can remove.
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// A machine in a network session, as one machine sees it.
    /// </summary>
    public sealed class NetworkMachine
    {
        private readonly NetworkSession session;
        private readonly NetworkSession identity;
        private readonly List<NetworkGamer> gamers = new List<NetworkGamer>();
        private readonly GamerCollection<NetworkGamer> gamersView;

        internal NetworkMachine(NetworkSession session, NetworkSession identity)
        {
            this.session = session;
            this.identity = identity;
            gamersView = new GamerCollection<NetworkGamer>(gamers);
        }

        /// <summary>The gamers playing on this machine.</summary>
        public GamerCollection<NetworkGamer> Gamers
        {
            get { return gamersView; }
        }

        /// <summary>
        /// Host only, for another machine: takes it out of the session. Its gamers leave and its
        /// session ends with RemovedByHost.
        /// </summary>
        public void RemoveFromSession()
        {
            session.RemoveMachine(identity);
        }

        /// <summary>The NetworkSession object that is this machine.</summary>
        internal NetworkSession Identity
        {
            get { return identity; }
        }

        internal List<NetworkGamer> GamersList
        {
            get { return gamers; }
        }
    }
}
