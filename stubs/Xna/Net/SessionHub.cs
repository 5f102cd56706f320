// Stand-in for the LIVE / System Link network behind XNA's Microsoft.Xna.Framework.Net: one shared
// record per session created in this process, holding its gamers and machines and posting what
// happens to each machine's inbox, which that machine reads in NetworkSession.Update().
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// One gamer as the network knows it.
    /// </summary>
    internal sealed class GamerRecord
    {
        public byte Id;
        public string Gamertag;
        public SignedInGamer Profile;
        public NetworkSession Machine;
        public bool IsReady;
        public bool PrivateSlot;
    }

    /// <summary>
    /// Something a machine learns in its next Update().
    /// </summary>
    internal sealed class NetworkMessage
    {
        public NetworkMessageKind Kind;
        public GamerRecord Gamer;
        public byte GamerId;
        public bool Ready;
        public int Recipient = -1;
        public byte[] Data;
        public NetworkSessionEndReason Reason;
    }

    internal enum NetworkMessageKind
    {
        GamerJoined,
        GamerLeft,
        ReadyChanged,
        GameStarted,
        GameEnded,
        Data,
        SessionEnded,
    }

    /// <summary>
    /// A session shared by the machines (NetworkSession objects) in it. Every member is used
    /// under the lock Sync.
    /// </summary>
    internal sealed class SessionHub
    {
        /// <summary>The one lock of the in-process network.</summary>
        public static readonly object Sync = new object();
        /// <summary>Sessions that have not ended.</summary>
        public static readonly List<SessionHub> Open = new List<SessionHub>();

        public readonly NetworkSessionType Type;
        public readonly int MaxGamers;
        public readonly int PrivateGamerSlots;
        public readonly NetworkSessionProperties Properties;
        public readonly List<GamerRecord> Gamers = new List<GamerRecord>();
        public readonly List<NetworkSession> Machines = new List<NetworkSession>();
        public NetworkSessionState State = NetworkSessionState.Lobby;
        public bool AllowJoinInProgress;
        public NetworkSession HostMachine;
        public byte HostGamerId;
        private int nextId;

        public SessionHub(NetworkSessionType type, int maxGamers, int privateGamerSlots,
            NetworkSessionProperties properties)
        {
            Type = type;
            MaxGamers = maxGamers;
            PrivateGamerSlots = privateGamerSlots;
            Properties = NetworkSessionProperties.Copy(properties);
        }

        public int OpenPrivateGamerSlots
        {
            get { return PrivateGamerSlots - Gamers.FindAll(g => g.PrivateSlot).Count; }
        }

        public int OpenPublicGamerSlots
        {
            get { return MaxGamers - PrivateGamerSlots - Gamers.FindAll(g => !g.PrivateSlot).Count; }
        }

        public string HostGamertag
        {
            get
            {
                GamerRecord host = Gamers.Find(g => g.Id == HostGamerId);
                return host == null ? null : host.Gamertag;
            }
        }

        /// <summary>True when any of these profiles is already in this session.</summary>
        public bool HasAny(IList<SignedInGamer> profiles)
        {
            return Gamers.Exists(g => profiles.Contains(g.Profile));
        }

        /// <summary>
        /// Throws unless these profiles can join now; invited ones may also take private slots.
        /// </summary>
        public void CheckJoin(IList<SignedInGamer> profiles, bool invited)
        {
            if (State == NetworkSessionState.Ended || !Open.Contains(this))
                throw new NetworkSessionJoinException(NetworkSessionJoinError.SessionNotFound);
            if (State == NetworkSessionState.Playing && !AllowJoinInProgress)
                throw new NetworkSessionJoinException(NetworkSessionJoinError.SessionNotJoinable);
            if (HasAny(profiles))
                throw new NetworkSessionJoinException(NetworkSessionJoinError.SessionNotJoinable);
            int open = OpenPublicGamerSlots + (invited ? OpenPrivateGamerSlots : 0);
            if (open < profiles.Count)
                throw new NetworkSessionJoinException(NetworkSessionJoinError.SessionFull);
        }

        /// <summary>
        /// Adds a machine with its profiles (the host's and invited ones take private slots first)
        /// and tells the machines already in.
        /// </summary>
        public void AddMachine(NetworkSession machine, IList<SignedInGamer> profiles, bool privateFirst)
        {
            List<GamerRecord> added = new List<GamerRecord>();
            foreach (SignedInGamer profile in profiles)
            {
                GamerRecord record = new GamerRecord();
                record.Id = NextFreeId();
                record.Gamertag = profile.Gamertag;
                record.Profile = profile;
                record.Machine = machine;
                record.PrivateSlot = privateFirst && OpenPrivateGamerSlots > 0;
                added.Add(record);
                Gamers.Add(record);
            }
            if (HostMachine == null)
            {
                HostMachine = machine;
                HostGamerId = added[0].Id;
            }
            foreach (NetworkSession other in Machines)
            {
                foreach (GamerRecord record in added)
                    other.Post(new NetworkMessage { Kind = NetworkMessageKind.GamerJoined, Gamer = record });
            }
            Machines.Add(machine);
        }

        /// <summary>
        /// Takes a machine out: its gamers leave; when it was the host the session ends for all.
        /// The machine itself is told the end reason, if one is given.
        /// </summary>
        public void RemoveMachine(NetworkSession machine, NetworkSessionEndReason? reason)
        {
            if (!Machines.Remove(machine))
                return;
            List<GamerRecord> leaving = Gamers.FindAll(g => g.Machine == machine);
            Gamers.RemoveAll(g => g.Machine == machine);
            if (reason.HasValue)
                machine.Post(new NetworkMessage { Kind = NetworkMessageKind.SessionEnded, Reason = reason.Value });
            if (machine == HostMachine)
            {
                End(NetworkSessionEndReason.HostEndedSession);
                return;
            }
            foreach (NetworkSession other in Machines)
            {
                foreach (GamerRecord record in leaving)
                    other.Post(new NetworkMessage { Kind = NetworkMessageKind.GamerLeft, GamerId = record.Id });
            }
        }

        /// <summary>A gamer id no gamer in the session has (ids are bytes, so they are reused).</summary>
        private byte NextFreeId()
        {
            while (true)
            {
                byte id = (byte)(nextId++ % 256);
                if (!Gamers.Exists(g => g.Id == id))
                    return id;
            }
        }

        /// <summary>Ends the session for every machine still in it.</summary>
        public void End(NetworkSessionEndReason reason)
        {
            State = NetworkSessionState.Ended;
            Open.Remove(this);
            foreach (NetworkSession other in Machines)
                other.Post(new NetworkMessage { Kind = NetworkMessageKind.SessionEnded, Reason = reason });
            Machines.Clear();
            Gamers.Clear();
        }

        /// <summary>Posts a message to every machine in the session.</summary>
        public void PostAll(NetworkMessage message)
        {
            foreach (NetworkSession machine in Machines)
                machine.Post(message);
        }
    }
}
