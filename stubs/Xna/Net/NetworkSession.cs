// Stand-in for XNA's Microsoft.Xna.Framework.Net.NetworkSession: there is no LIVE or System Link
// here, so sessions live in this process. A NetworkSession object is one machine's view of a
// session; others in this process find and join it, and each machine learns what happened
// (gamers joining and leaving, ready flags, games starting and ending, packets) in its Update().
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// One machine in a network session.
    /// </summary>
    public sealed class NetworkSession : IDisposable
    {
        private static SessionHub invitingHub;

        private readonly SessionHub hub;
        private readonly Queue<NetworkMessage> inbox = new Queue<NetworkMessage>();
        private readonly List<NetworkGamer> allGamers = new List<NetworkGamer>();
        private readonly List<LocalNetworkGamer> localGamers = new List<LocalNetworkGamer>();
        private readonly Dictionary<NetworkSession, NetworkMachine> machines = new Dictionary<NetworkSession, NetworkMachine>();
        private readonly GamerCollection<NetworkGamer> allGamersView;
        private readonly GamerCollection<LocalNetworkGamer> localGamersView;
        private NetworkSessionState state;
        private bool isDisposed;

        /// <summary>Joins a machine with these profiles to the hub and sees who is there.</summary>
        private NetworkSession(SessionHub hub, IList<SignedInGamer> profiles, bool privateFirst)
        {
            this.hub = hub;
            allGamersView = new GamerCollection<NetworkGamer>(allGamers);
            localGamersView = new GamerCollection<LocalNetworkGamer>(localGamers);
            hub.AddMachine(this, profiles, privateFirst);
            state = hub.State;
            foreach (GamerRecord record in hub.Gamers)
            {
                AddGamer(record);
                Post(new NetworkMessage { Kind = NetworkMessageKind.GamerJoined, Gamer = record });
            }
        }

        /// <summary>Raised when a profile accepts an invite (here: through SimulateInviteAccepted).</summary>
        public static event EventHandler<InviteAcceptedEventArgs> InviteAccepted;

        /// <summary>Raised in Update for each gamer in the session at first, then for each newcomer.</summary>
        public event EventHandler<GamerJoinedEventArgs> GamerJoined;
        /// <summary>Raised in Update for each gamer who left.</summary>
        public event EventHandler<GamerLeftEventArgs> GamerLeft;
        /// <summary>Raised in Update when the host started a game.</summary>
        public event EventHandler<GameStartedEventArgs> GameStarted;
        /// <summary>Raised in Update when the host ended the game.</summary>
        public event EventHandler<GameEndedEventArgs> GameEnded;
        /// <summary>Raised in Update when the session ended for this machine.</summary>
        public event EventHandler<NetworkSessionEndedEventArgs> SessionEnded;

        #region Creating, finding and joining

        /// <summary>
        /// Hosts a new session with these local profiles (1 to 4). They take private slots first.
        /// </summary>
        public static NetworkSession Create(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers,
            int maxGamers, int privateGamerSlots, NetworkSessionProperties sessionProperties)
        {
            List<SignedInGamer> profiles = CheckLocalGamers(localGamers);
            if (maxGamers < 2 || maxGamers > 31 || maxGamers < profiles.Count)
                throw new ArgumentOutOfRangeException("maxGamers");
            if (privateGamerSlots < 0 || privateGamerSlots > maxGamers)
                throw new ArgumentOutOfRangeException("privateGamerSlots");
            lock (SessionHub.Sync)
            {
                SessionHub hub = new SessionHub(sessionType, maxGamers, privateGamerSlots, sessionProperties);
                SessionHub.Open.Add(hub);
                return new NetworkSession(hub, profiles, true);
            }
        }

        /// <summary>
        /// Finds the sessions of that type, created in this process, that these profiles could
        /// join: in the lobby (or playing, when joining in progress is allowed), with enough
        /// open public slots, and whose properties match every property set in the search.
        /// </summary>
        public static AvailableNetworkSessionCollection Find(NetworkSessionType sessionType,
            IEnumerable<SignedInGamer> localGamers, NetworkSessionProperties searchProperties)
        {
            List<SignedInGamer> profiles = CheckLocalGamers(localGamers);
            if (sessionType == NetworkSessionType.Local)
                throw new ArgumentException("Local sessions cannot be searched for.", "sessionType");
            List<AvailableNetworkSession> found = new List<AvailableNetworkSession>();
            lock (SessionHub.Sync)
            {
                foreach (SessionHub hub in SessionHub.Open)
                {
                    if (hub.Type != sessionType || hub.HasAny(profiles))
                        continue;
                    if (hub.State != NetworkSessionState.Lobby
                        && !(hub.State == NetworkSessionState.Playing && hub.AllowJoinInProgress))
                        continue;
                    if (hub.OpenPublicGamerSlots < profiles.Count || !hub.Properties.Matches(searchProperties))
                        continue;
                    found.Add(new AvailableNetworkSession(hub, profiles));
                }
            }
            return new AvailableNetworkSessionCollection(found);
        }

        /// <summary>
        /// Joins a found session with the profiles that found it; throws
        /// NetworkSessionJoinException when it ended, is full, or is not joinable now.
        /// </summary>
        public static NetworkSession Join(AvailableNetworkSession availableSession)
        {
            if (availableSession == null)
                throw new ArgumentNullException("availableSession");
            lock (SessionHub.Sync)
            {
                availableSession.Hub.CheckJoin(availableSession.LocalGamers, false);
                return new NetworkSession(availableSession.Hub, availableSession.LocalGamers, false);
            }
        }

        /// <summary>
        /// Joins the session of the last accepted invite with these profiles (private slots first);
        /// throws NetworkSessionJoinException when it ended, is full, or is not joinable now.
        /// </summary>
        public static NetworkSession JoinInvited(IEnumerable<SignedInGamer> localGamers)
        {
            List<SignedInGamer> profiles = CheckLocalGamers(localGamers);
            lock (SessionHub.Sync)
            {
                if (invitingHub == null)
                    throw new InvalidOperationException("No invite has been accepted.");
                SessionHub hub = invitingHub;
                hub.CheckJoin(profiles, true);
                invitingHub = null;
                return new NetworkSession(hub, profiles, true);
            }
        }

        /// <summary>
        /// For tests only: the profile accepts an invite to the session of that machine; raises
        /// InviteAccepted, and JoinInvited then joins that session.
        /// </summary>
        public static void SimulateInviteAccepted(SignedInGamer gamer, NetworkSession invitingSession)
        {
            if (gamer == null)
                throw new ArgumentNullException("gamer");
            if (invitingSession == null)
                throw new ArgumentNullException("invitingSession");
            lock (SessionHub.Sync)
                invitingHub = invitingSession.hub;
            EventHandler<InviteAcceptedEventArgs> handler = InviteAccepted;
            if (handler != null)
                handler(null, new InviteAcceptedEventArgs(gamer));
        }

        #endregion

        #region State

        /// <summary>Lobby or Playing as of this machine's last Update, or Ended.</summary>
        public NetworkSessionState SessionState
        {
            get { return state; }
        }

        /// <summary>True once Dispose was called.</summary>
        public bool IsDisposed
        {
            get { return isDisposed; }
        }

        /// <summary>True on the machine that created the session.</summary>
        public bool IsHost
        {
            get { return hub.HostMachine == this; }
        }

        /// <summary>The host's first gamer, or null once gone.</summary>
        public NetworkGamer Host
        {
            get { return FindGamerById(hub.HostGamerId); }
        }

        /// <summary>Every gamer in the session, in the order they joined.</summary>
        public GamerCollection<NetworkGamer> AllGamers
        {
            get { return allGamersView; }
        }

        /// <summary>This machine's gamers.</summary>
        public GamerCollection<LocalNetworkGamer> LocalGamers
        {
            get { return localGamersView; }
        }

        /// <summary>True when there are gamers and all of them are ready.</summary>
        public bool IsEveryoneReady
        {
            get
            {
                if (allGamers.Count == 0)
                    return false;
                foreach (NetworkGamer gamer in allGamers)
                {
                    if (!gamer.IsReady)
                        return false;
                }
                return true;
            }
        }

        /// <summary>The properties the host published (the host may change them).</summary>
        public NetworkSessionProperties SessionProperties
        {
            get { return hub.Properties; }
        }

        /// <summary>Whether others may find and join while a game is being played (host sets).</summary>
        public bool AllowJoinInProgress
        {
            get
            {
                lock (SessionHub.Sync)
                    return hub.AllowJoinInProgress;
            }
            set
            {
                CheckHost();
                lock (SessionHub.Sync)
                    hub.AllowJoinInProgress = value;
            }
        }

        /// <summary>The gamer with that id, or null.</summary>
        public NetworkGamer FindGamerById(byte gamerId)
        {
            foreach (NetworkGamer gamer in allGamers)
            {
                if (gamer.Id == gamerId)
                    return gamer;
            }
            return null;
        }

        #endregion

        #region Lobby and game

        /// <summary>Host only, in the lobby: starts a game; every machine raises GameStarted.</summary>
        public void StartGame()
        {
            CheckHost();
            lock (SessionHub.Sync)
            {
                if (hub.State != NetworkSessionState.Lobby)
                    throw new InvalidOperationException("A game can only start from the lobby.");
                hub.State = NetworkSessionState.Playing;
                hub.PostAll(new NetworkMessage { Kind = NetworkMessageKind.GameStarted });
            }
        }

        /// <summary>
        /// Host only, while playing: back to the lobby with every gamer not ready; every machine
        /// raises GameEnded.
        /// </summary>
        public void EndGame()
        {
            CheckHost();
            lock (SessionHub.Sync)
            {
                if (hub.State != NetworkSessionState.Playing)
                    throw new InvalidOperationException("No game is being played.");
                hub.State = NetworkSessionState.Lobby;
                foreach (GamerRecord record in hub.Gamers)
                    record.IsReady = false;
                hub.PostAll(new NetworkMessage { Kind = NetworkMessageKind.GameEnded });
            }
        }

        #endregion

        #region Update and Dispose

        /// <summary>
        /// Takes in what happened since the last call, in order: gamers joining and leaving,
        /// ready flags, games starting and ending, packets for the local gamers, the session's
        /// end; raises the matching events.
        /// </summary>
        public void Update()
        {
            CheckDisposed();
            List<NetworkMessage> messages;
            lock (SessionHub.Sync)
            {
                messages = new List<NetworkMessage>(inbox);
                inbox.Clear();
            }
            foreach (NetworkMessage message in messages)
            {
                if (isDisposed)
                    return;
                Apply(message);
            }
        }

        /// <summary>
        /// Leaves the session (raising no event here). Others see this machine's gamers leave;
        /// when this machine is the host the session ends for them (HostEndedSession).
        /// </summary>
        public void Dispose()
        {
            lock (SessionHub.Sync)
            {
                if (isDisposed)
                    return;
                isDisposed = true;
                hub.RemoveMachine(this, null);
                inbox.Clear();
            }
        }

        #endregion

        #region Used by the other network stand-ins

        /// <summary>Queues a message for this machine's next Update.</summary>
        internal void Post(NetworkMessage message)
        {
            inbox.Enqueue(message);
        }

        internal SessionHub Hub
        {
            get { return hub; }
        }

        /// <summary>Sends a packet from a local gamer to one gamer (by id) or to all (-1).</summary>
        internal void Send(LocalNetworkGamer sender, byte[] data, int recipient)
        {
            CheckDisposed();
            lock (SessionHub.Sync)
            {
                if (!hub.Machines.Contains(this))
                    return;
                NetworkMessage message = new NetworkMessage
                {
                    Kind = NetworkMessageKind.Data,
                    GamerId = sender.Id,
                    Recipient = recipient,
                    Data = data,
                };
                if (recipient < 0)
                {
                    hub.PostAll(message);
                    return;
                }
                GamerRecord target = hub.Gamers.Find(g => g.Id == recipient);
                if (target != null)
                    target.Machine.Post(message);
            }
        }

        /// <summary>A local gamer's ready flag changed: the other machines learn it.</summary>
        internal void SetReady(LocalNetworkGamer gamer, bool ready)
        {
            CheckDisposed();
            lock (SessionHub.Sync)
            {
                GamerRecord record = hub.Gamers.Find(g => g.Id == gamer.Id && g.Machine == this);
                if (record == null)
                    return;
                record.IsReady = ready;
                foreach (NetworkSession machine in hub.Machines)
                {
                    if (machine != this)
                        machine.Post(new NetworkMessage { Kind = NetworkMessageKind.ReadyChanged, GamerId = gamer.Id, Ready = ready });
                }
            }
        }

        /// <summary>Host only: removes another machine, whose session ends with RemovedByHost.</summary>
        internal void RemoveMachine(NetworkSession machine)
        {
            CheckDisposed();
            if (!IsHost)
                throw new InvalidOperationException("Only the host can remove a machine from the session.");
            if (machine == this)
                throw new InvalidOperationException("The host cannot remove its own machine.");
            lock (SessionHub.Sync)
                hub.RemoveMachine(machine, NetworkSessionEndReason.RemovedByHost);
        }

        /// <summary>A profile signed out: every machine it plays on leaves with ClientSignedOut.</summary>
        internal static void ProfileSignedOut(SignedInGamer profile)
        {
            lock (SessionHub.Sync)
            {
                foreach (SessionHub hub in SessionHub.Open.ToArray())
                {
                    GamerRecord record = hub.Gamers.Find(g => g.Profile == profile);
                    if (record != null)
                        hub.RemoveMachine(record.Machine, NetworkSessionEndReason.ClientSignedOut);
                }
            }
        }

        #endregion

        private void Apply(NetworkMessage message)
        {
            switch (message.Kind)
            {
                case NetworkMessageKind.GamerJoined:
                    {
                        NetworkGamer gamer = FindGamerById(message.Gamer.Id);
                        if (gamer == null || gamer.Record != message.Gamer)
                            gamer = AddGamer(message.Gamer);
                        GamerJoined?.Invoke(this, new GamerJoinedEventArgs(gamer));
                        break;
                    }
                case NetworkMessageKind.GamerLeft:
                    {
                        NetworkGamer gamer = FindGamerById(message.GamerId);
                        if (gamer == null)
                            break;
                        RemoveGamer(gamer);
                        GamerLeft?.Invoke(this, new GamerLeftEventArgs(gamer));
                        break;
                    }
                case NetworkMessageKind.ReadyChanged:
                    {
                        NetworkGamer gamer = FindGamerById(message.GamerId);
                        if (gamer != null && !gamer.IsLocal)
                            gamer.ReadyFlag = message.Ready;
                        break;
                    }
                case NetworkMessageKind.GameStarted:
                    state = NetworkSessionState.Playing;
                    GameStarted?.Invoke(this, new GameStartedEventArgs());
                    break;
                case NetworkMessageKind.GameEnded:
                    state = NetworkSessionState.Lobby;
                    ResetReadyFlags();
                    GameEnded?.Invoke(this, new GameEndedEventArgs());
                    break;
                case NetworkMessageKind.Data:
                    {
                        NetworkGamer sender = FindGamerById(message.GamerId);
                        foreach (LocalNetworkGamer gamer in localGamers)
                        {
                            if (message.Recipient == gamer.Id || (message.Recipient < 0 && gamer.Id != message.GamerId))
                                gamer.Deliver(message.Data, sender);
                        }
                        break;
                    }
                case NetworkMessageKind.SessionEnded:
                    state = NetworkSessionState.Ended;
                    SessionEnded?.Invoke(this, new NetworkSessionEndedEventArgs(message.Reason));
                    break;
            }
        }

        /// <summary>Remote flags go false; local ones take what the network holds now.</summary>
        private void ResetReadyFlags()
        {
            lock (SessionHub.Sync)
            {
                foreach (NetworkGamer gamer in allGamers)
                    gamer.ReadyFlag = gamer.IsLocal && gamer.Record.IsReady;
            }
        }

        private NetworkGamer AddGamer(GamerRecord record)
        {
            NetworkMachine machine;
            if (!machines.TryGetValue(record.Machine, out machine))
            {
                machine = new NetworkMachine(this, record.Machine);
                machines.Add(record.Machine, machine);
            }
            NetworkGamer gamer;
            if (record.Machine == this)
            {
                LocalNetworkGamer local = new LocalNetworkGamer(this, record, machine);
                localGamers.Add(local);
                gamer = local;
            }
            else
                gamer = new NetworkGamer(this, record, machine);
            gamer.ReadyFlag = record.IsReady;
            allGamers.Add(gamer);
            machine.GamersList.Add(gamer);
            return gamer;
        }

        private void RemoveGamer(NetworkGamer gamer)
        {
            allGamers.Remove(gamer);
            LocalNetworkGamer local = gamer as LocalNetworkGamer;
            if (local != null)
                localGamers.Remove(local);
            gamer.Machine.GamersList.Remove(gamer);
            if (gamer.Machine.GamersList.Count == 0)
                machines.Remove(gamer.Machine.Identity);
        }

        private void CheckHost()
        {
            CheckDisposed();
            if (!IsHost)
                throw new InvalidOperationException("Only the host can do this.");
        }

        private void CheckDisposed()
        {
            if (isDisposed)
                throw new ObjectDisposedException("NetworkSession");
        }

        private static List<SignedInGamer> CheckLocalGamers(IEnumerable<SignedInGamer> localGamers)
        {
            if (localGamers == null)
                throw new ArgumentNullException("localGamers");
            List<SignedInGamer> profiles = new List<SignedInGamer>();
            foreach (SignedInGamer gamer in localGamers)
            {
                if (gamer == null)
                    throw new ArgumentException("A local gamer is null.", "localGamers");
                if (!profiles.Contains(gamer))
                    profiles.Add(gamer);
            }
            if (profiles.Count < 1 || profiles.Count > 4)
                throw new ArgumentException("A machine has one to four local gamers.", "localGamers");
            return profiles;
        }
    }
}
