// Stand-in for XNA's Microsoft.Xna.Framework.Net.NetworkGamer: a gamer in an in-process network
// session, as one machine sees it (each machine has its own objects, so Tag is per machine).
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// A gamer in a network session.
    /// </summary>
    public class NetworkGamer : Gamer
    {
        private readonly NetworkSession session;
        private readonly GamerRecord record;
        private readonly NetworkMachine machine;

        internal NetworkGamer(NetworkSession session, GamerRecord record, NetworkMachine machine)
            : base(record.Gamertag)
        {
            this.session = session;
            this.record = record;
            this.machine = machine;
        }

        /// <summary>The gamer's id, the same on every machine.</summary>
        public byte Id
        {
            get { return record.Id; }
        }

        /// <summary>Whether the gamer is ready, as of this machine's last Update.</summary>
        public bool IsReady
        {
            get { return ReadyFlag; }
        }

        /// <summary>True for gamers of this machine.</summary>
        public bool IsLocal
        {
            get { return record.Machine == session; }
        }

        /// <summary>True for the session's host gamer.</summary>
        public bool IsHost
        {
            get { return session.Hub.HostGamerId == record.Id && session.Hub.HostMachine == record.Machine; }
        }

        /// <summary>The machine the gamer plays on.</summary>
        public NetworkMachine Machine
        {
            get { return machine; }
        }

        /// <summary>The session (machine) this gamer object belongs to.</summary>
        internal NetworkSession Session
        {
            get { return session; }
        }

        internal GamerRecord Record
        {
            get { return record; }
        }

        internal bool ReadyFlag { get; set; }
    }
}
