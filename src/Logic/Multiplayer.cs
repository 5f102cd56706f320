using System;
using System.Collections.Generic;
using Barrage.Language;
using LittleRacers.Config;
using LittleRacers.Logic.Network;
using LittleRacers.Sections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

namespace LittleRacers.Logic
{
    /// <summary>
    /// The network session: hosting, finding and joining games, the lobby, and the races run
    /// together. The host decides the championship (its settings, tracks, grids and results);
    /// each machine drives its own players' cars and sends their state to the others.
    /// </summary>
    public static class Multiplayer
    {
        /// <summary>The packets, by their first byte.</summary>
        private enum Packet : byte
        {
            /// <summary>Host to all: the championship's settings, next track and races run.</summary>
            Setup = 1,
            /// <summary>Each to all: a gamer's car selection and points.</summary>
            Selection,
            /// <summary>Host to all: the gamers in grid order, before the race loads.</summary>
            Grid,
            /// <summary>Each to host: the race has loaded here.</summary>
            Loaded,
            /// <summary>Host to all: every machine has loaded; the countdown starts.</summary>
            Begin,
            /// <summary>Each to all: where a gamer's car is and what it does.</summary>
            State,
            /// <summary>Host to all: the finish order, the best lap and the next track.</summary>
            Results,
        }

        /// <summary>No gamer (for the best lap of a race without laps).</summary>
        private const byte NOBODY = 255;

        private static readonly object sync = new object();
        private static readonly PacketWriter writer = new PacketWriter();
        private static readonly PacketReader reader = new PacketReader();
        private static NetworkSession session;
        private static Race race;
        /// <summary>Host: the gamers racing, and those whose race has loaded.</summary>
        private static readonly List<NetworkGamer> racing = new List<NetworkGamer>();
        private static readonly List<NetworkGamer> loaded = new List<NetworkGamer>();

        private static NetworkSessionType sessionType;
        public static NetworkSessionType SessionType
        {
            get { return sessionType; }
            set { sessionType = value; }
        }

        /// <summary>A session exists.</summary>
        public static bool Active
        {
            get { return session != null; }
        }

        public static event InviteAcceptedHandler OnInviteAccepted;
        public static event SessionEndHandler OnSessionEnd;
        public static event NetworkEventHandler OnBeginLoad;
        public static event NetworkEventHandler OnBeginRace;
        public static event NetworkEventHandler OnCancelRace;

        private static AvailableNetworkSessionCollection availableSessions;
        public static AvailableNetworkSessionCollection AvailableSessions
        {
            get { return availableSessions; }
        }

        private static string joinErrorCause;
        /// <summary>Why the last join failed, to show.</summary>
        public static string JoinErrorCause
        {
            get { return joinErrorCause; }
        }

        private static bool joinedInProgress;
        /// <summary>Joined while the others were racing; cleared when they are back in the lobby.</summary>
        public static bool JoinedInProgress
        {
            get { return joinedInProgress; }
        }

        public static IEnumerable<NetworkGamer> Gamers
        {
            get { return session.AllGamers; }
        }

        public static IEnumerable<LocalNetworkGamer> LocalGamers
        {
            get { return session.LocalGamers; }
        }

        public static bool IsHost
        {
            get { return session != null && session.IsHost; }
        }

        public static bool InLobby
        {
            get { return session.SessionState == NetworkSessionState.Lobby; }
        }

        public static bool EveryoneReady
        {
            get { return session != null && session.IsEveryoneReady; }
        }

        #region Invites

        /// <summary>Passes accepted invites on to OnInviteAccepted.</summary>
        public static void SetupInvites()
        {
            NetworkSession.InviteAccepted -= InviteAccepted;
            NetworkSession.InviteAccepted += InviteAccepted;
        }

        private static void InviteAccepted(object sender, InviteAcceptedEventArgs e)
        {
            if (OnInviteAccepted != null)
                OnInviteAccepted(e.Gamer);
        }

        /// <summary>Joins the session of the accepted invite with the local players.</summary>
        public static bool InvitationsSelected()
        {
            return Join(() => NetworkSession.JoinInvited(LocalProfiles()), null);
        }

        #endregion

        #region Hosting, finding and joining

        /// <summary>
        /// Hosts a session with the local players and publishes its settings; a private one is
        /// open to invited players only. It runs a championship with those settings.
        /// </summary>
        public static bool SetupMultiplayer(HostMode mode, int maxPlayers, CarClass carClass, int races, int laps, GridPosition grid, bool handicap)
        {
            NetworkSessionProperties properties = new NetworkSessionProperties();
            properties[(int)GameProperty.Car_Class] = (int)carClass;
            properties[(int)GameProperty.LapsPerRace] = laps;
            properties[(int)GameProperty.RaceNumber] = races;
            properties[(int)GameProperty.MaxPlayers] = maxPlayers;
            try
            {
                NetworkSession created = NetworkSession.Create(SessionType, LocalProfiles(), maxPlayers,
                    mode == HostMode.Private ? maxPlayers : 0, properties);
                created.AllowJoinInProgress = true;
                ChampionshipManager.SetupChampionship(carClass, races, laps, grid, handicap, 0, AIDifficulty.MEDIUM);
                Start(created);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Searches for sessions of the chosen type that the local players can join.</summary>
        public static void Find()
        {
            availableSessions = NetworkSession.Find(SessionType, LocalProfiles(), null);
        }

        public static bool TryJoin(AvailableNetworkSession available)
        {
            return Join(() => NetworkSession.Join(available), available.SessionProperties);
        }

        /// <summary>
        /// Joins the first session found; when there is none, hosts one with the saved
        /// multiplayer options and returns false.
        /// </summary>
        public static bool QuickJoin()
        {
            Find();
            foreach (AvailableNetworkSession available in AvailableSessions)
                if (TryJoin(available))
                    return true;
            MultiplayerOptions options = GameConfig.MultiplayerOptions;
            SetupMultiplayer(HostMode.Public, Math.Max(options.players, RaceLoader.PlayerIndices.Count + 1), (CarClass)options.carClass,
                options.races, options.laps, (GridPosition)options.grid, options.handicap == 1);
            return false;
        }

        /// <summary>
        /// Joins a session; the championship is set up from its published settings until the
        /// host sends the rest. On failure JoinErrorCause tells why.
        /// </summary>
        private static bool Join(Func<NetworkSession> join, NetworkSessionProperties properties)
        {
            NetworkSession joined;
            try
            {
                joined = join();
            }
            catch (NetworkSessionJoinException e)
            {
                switch (e.JoinError)
                {
                    case NetworkSessionJoinError.SessionFull:
                        joinErrorCause = LanguageManager.Texts["JOIN_ERROR_FULL"];
                        break;
                    case NetworkSessionJoinError.SessionNotFound:
                        joinErrorCause = LanguageManager.Texts["JOIN_ERROR_NOT_FOUND"];
                        break;
                    default:
                        joinErrorCause = LanguageManager.Texts["JOIN_ERROR_NOT_JOINABLE"];
                        break;
                }
                return false;
            }
            catch (Exception)
            {
                joinErrorCause = LanguageManager.Texts["JOIN_ERROR_NOT_FOUND"];
                return false;
            }
            properties = properties ?? joined.SessionProperties;
            ChampionshipManager.SetupChampionship((CarClass)properties[(int)GameProperty.Car_Class].Value,
                properties[(int)GameProperty.RaceNumber].Value, properties[(int)GameProperty.LapsPerRace].Value,
                GridPosition.Random, false, 0, AIDifficulty.MEDIUM);
            joinedInProgress = joined.SessionState == NetworkSessionState.Playing;
            ChampionshipManager.RacePrepared = JoinedInProgress;
            Start(joined);
            return true;
        }

        /// <summary>The profiles of the local players, in slot order.</summary>
        private static List<SignedInGamer> LocalProfiles()
        {
            List<SignedInGamer> profiles = new List<SignedInGamer>();
            foreach (PlayerIndex index in RaceLoader.PlayerIndices)
                if (Gamer.SignedInGamers[index] != null)
                    profiles.Add(Gamer.SignedInGamers[index]);
            return profiles;
        }

        private static void Start(NetworkSession started)
        {
            lock (sync)
            {
                session = started;
                session.GamerJoined += GamerJoined;
                session.GamerLeft += GamerLeft;
                session.GameStarted += GameStarted;
                session.GameEnded += GameEnded;
                session.SessionEnded += SessionEnded;
            }
        }

        #endregion

        #region Lobby

        /// <summary>The local gamer playing on that pad.</summary>
        public static LocalNetworkGamer GetGamer(PlayerIndex index)
        {
            foreach (LocalNetworkGamer gamer in session.LocalGamers)
                if (gamer.SignedInGamer.PlayerIndex == index)
                    return gamer;
            return null;
        }

        /// <summary>The host removes another machine from the session.</summary>
        public static void TryKick(LocalNetworkGamer requester, NetworkGamer target)
        {
            if (requester != null && requester.IsHost && !target.IsHost)
                target.Machine.RemoveFromSession();
        }

        /// <summary>Copies the local players' championship cars into their gamer data.</summary>
        public static void SetSelectedCars()
        {
            foreach (LocalNetworkGamer gamer in session.LocalGamers)
                NetworkGamerData.GetDataFor(gamer).Selection = ChampionshipManager.FindPlayer(gamer.SignedInGamer.PlayerIndex);
        }

        /// <summary>Sends the local players' cars and points to the other machines.</summary>
        public static void SendSelectedCars()
        {
            foreach (LocalNetworkGamer gamer in session.LocalGamers)
            {
                CarSelection selection = NetworkGamerData.GetDataFor(gamer).Selection;
                if (selection == null)
                    continue;
                writer.Write((byte)Packet.Selection);
                writer.Write(gamer.Id);
                writer.Write(selection.CarName);
                writer.Write(selection.PrimaryColor.PackedValue);
                writer.Write(selection.SecondaryColor.PackedValue);
                writer.Write(selection.Pattern);
                writer.Write(ChampionshipManager.GetData(selection).CurrentPoints);
                gamer.SendData(writer, SendDataOptions.ReliableInOrder);
            }
        }

        /// <summary>
        /// Host: sends the grid, then starts the game; every machine in the lobby loads the race.
        /// </summary>
        public static void BeginLoad()
        {
            List<CarSelection> grid = ChampionshipManager.GridOrder();
            writer.Write((byte)Packet.Grid);
            writer.Write((byte)grid.Count);
            foreach (CarSelection selection in grid)
                writer.Write(GamerOf(selection).Id);
            SendToAll();
            ChampionshipManager.Grid = grid;
            racing.Clear();
            racing.AddRange(session.AllGamers);
            loaded.Clear();
            session.StartGame();
        }

        /// <summary>After the championship is over: back to no points, the host picking the first track.</summary>
        public static void RestartChampionship()
        {
            ChampionshipManager.Restart(IsHost);
            if (IsHost)
                SendSetup();
        }

        #endregion

        #region Races

        /// <summary>The race loaded here; the one before is done with.</summary>
        public static void SetRace(Race newRace)
        {
            if (race != null && race != newRace)
                race.Dispose();
            race = newRace;
        }

        /// <summary>Ties each gamer to their car in the race.</summary>
        public static void FillTags()
        {
            foreach (NetworkGamer gamer in session.AllGamers)
            {
                NetworkGamerData data = NetworkGamerData.GetDataFor(gamer);
                data.Car = race.Cars.Find(car => car.Selection == data.Selection);
            }
        }

        /// <summary>Tells the host that the race has loaded here.</summary>
        public static void SendRaceLoaded()
        {
            if (session.IsHost)
            {
                Loaded(session.LocalGamers[0]);
                return;
            }
            writer.Write((byte)Packet.Loaded);
            session.LocalGamers[0].SendData(writer, SendDataOptions.ReliableInOrder, session.Host);
        }

        /// <summary>
        /// The race has finished here. The host's results count for everyone: it scores the race,
        /// sends the results and takes the session back to the lobby.
        /// </summary>
        public static void RaceFinished()
        {
            if (race == null)
                return;
            if (session.IsHost && session.SessionState == NetworkSessionState.Playing)
            {
                List<CarSelection> finished = race.FinishedCarSelections;
                Car best = race.BestLapCar;
                ChampionshipManager.RaceFinished(finished, best);
                writer.Write((byte)Packet.Results);
                writer.Write((byte)finished.Count);
                foreach (CarSelection selection in finished)
                    writer.Write(GamerOf(selection).Id);
                writer.Write(best != null ? GamerOf(best.Selection).Id : NOBODY);
                writer.Write(ChampionshipManager.NextTrack);
                SendToAll();
                session.EndGame();
            }
            SetRace(null);
        }

        #endregion

        #region Update and Dispose

        /// <summary>
        /// Pumps the session: its events and the packets from the other machines, then sends
        /// the local cars' state during a race.
        /// </summary>
        public static void Update()
        {
            session.Update();
            if (session == null)
                return;
            LocalNetworkGamer local = session.LocalGamers.Count > 0 ? session.LocalGamers[0] : null;
            while (session != null && local != null && local.IsDataAvailable)
            {
                NetworkGamer sender;
                local.ReceiveData(reader, out sender);
                Receive(sender);
            }
            if (session != null && race != null && race.RaceState != RaceState.Finished)
                SendStates();
        }

        /// <summary>Leaves the session; raises no event.</summary>
        public static void Dispose()
        {
            lock (sync)
            {
                if (session != null)
                    session.Dispose();
                session = null;
                if (AvailableSessions != null)
                    AvailableSessions.Dispose();
                availableSessions = null;
                joinedInProgress = false;
                race = null;
                racing.Clear();
                loaded.Clear();
            }
        }

        #endregion

        #region Session events

        /// <summary>Each machine tells a newcomer of its cars; the host, of the championship.</summary>
        private static void GamerJoined(object sender, GamerJoinedEventArgs e)
        {
            if (e.Gamer.IsLocal)
                return;
            if (session.IsHost)
                SendSetup();
            SendSelectedCars();
        }

        /// <summary>A gamer who left leaves the championship and the race.</summary>
        private static void GamerLeft(object sender, GamerLeftEventArgs e)
        {
            NetworkGamerData data = NetworkGamerData.GetDataFor(e.Gamer);
            if (data.Selection != null && !e.Gamer.IsLocal)
                ChampionshipManager.RemoveDriver(data.Selection);
            if (race != null && data.Car != null && race.Cars.Contains(data.Car))
                race.RemoveCar(data.Car);
            racing.Remove(e.Gamer);
            if (session.IsHost && race != null && race.RaceState == RaceState.Loaded)
                BeginWhenLoaded();
        }

        private static void GameStarted(object sender, GameStartedEventArgs e)
        {
            if (!JoinedInProgress && OnBeginLoad != null)
                OnBeginLoad();
        }

        /// <summary>
        /// Back in the lobby: a late joiner may now race; a race the host ended before it
        /// finished here is cancelled.
        /// </summary>
        private static void GameEnded(object sender, GameEndedEventArgs e)
        {
            joinedInProgress = false;
            if (race != null && race.RaceState != RaceState.Finished)
            {
                race.Cancel();
                if (OnCancelRace != null)
                    OnCancelRace();
                SetRace(null);
            }
        }

        /// <summary>The session ended (host gone, kicked, lost): cleans up and tells the game.</summary>
        private static void SessionEnded(object sender, NetworkSessionEndedEventArgs e)
        {
            Dispose();
            if (OnSessionEnd != null)
                OnSessionEnd(e.EndReason);
        }

        #endregion

        #region Packets

        private static void SendToAll()
        {
            session.LocalGamers[0].SendData(writer, SendDataOptions.ReliableInOrder);
        }

        /// <summary>Host: the championship's settings, next track and races run.</summary>
        private static void SendSetup()
        {
            writer.Write((byte)Packet.Setup);
            writer.Write((int)ChampionshipManager.CarClass);
            writer.Write(ChampionshipManager.ChampionshipRaces);
            writer.Write(ChampionshipManager.Laps);
            writer.Write((int)ChampionshipManager.GridRule);
            writer.Write(ChampionshipManager.Handicap);
            writer.Write(ChampionshipManager.NextTrack);
            writer.Write(ChampionshipManager.ElapsedRaces);
            SendToAll();
        }

        /// <summary>Each local player's car: where it is and what it does.</summary>
        private static void SendStates()
        {
            foreach (LocalNetworkGamer gamer in session.LocalGamers)
            {
                Car car = NetworkGamerData.GetDataFor(gamer).Car;
                if (car == null || car.Body == null)
                    continue;
                writer.Write((byte)Packet.State);
                writer.Write(gamer.Id);
                writer.Write(car.Position);
                writer.Write(car.Rotation);
                writer.Write(car.Body.LinearVelocity);
                writer.Write(car.Body.AngularVelocity);
                writer.Write(car.RelativeSpeed);
                writer.Write(car.IsHorning);
                writer.Write(car.IsSkidding);
                writer.Write(car.Braking);
                writer.Write(car.Reverse);
                gamer.SendData(writer, SendDataOptions.None);
            }
        }

        private static void Receive(NetworkGamer sender)
        {
            switch ((Packet)reader.ReadByte())
            {
                case Packet.Setup:
                    ChampionshipManager.Configure((CarClass)reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(),
                        (GridPosition)reader.ReadInt32(), reader.ReadBoolean());
                    ChampionshipManager.NextTrack = reader.ReadString();
                    ChampionshipManager.ElapsedRaces = reader.ReadInt32();
                    break;
                case Packet.Selection:
                    ReceiveSelection();
                    break;
                case Packet.Grid:
                    List<CarSelection> grid = new List<CarSelection>();
                    for (int count = reader.ReadByte(); count > 0; count--)
                    {
                        CarSelection selection = SelectionOf(reader.ReadByte());
                        if (selection != null)
                            grid.Add(selection);
                    }
                    ChampionshipManager.Grid = grid;
                    break;
                case Packet.Loaded:
                    if (session.IsHost)
                        Loaded(sender);
                    break;
                case Packet.Begin:
                    if (OnBeginRace != null)
                        OnBeginRace();
                    break;
                case Packet.State:
                    NetworkGamer owner = session.FindGamerById(reader.ReadByte());
                    NetworkCar car = owner == null ? null : NetworkGamerData.GetDataFor(owner).Car as NetworkCar;
                    Vector2 position = reader.ReadVector2();
                    float rotation = reader.ReadSingle();
                    Vector2 velocity = reader.ReadVector2();
                    float angularVelocity = reader.ReadSingle();
                    float relativeSpeed = reader.ReadSingle();
                    bool horning = reader.ReadBoolean(), skidding = reader.ReadBoolean();
                    float braking = reader.ReadSingle();
                    bool reverse = reader.ReadBoolean();
                    if (car != null)
                        car.SetState(position, rotation, velocity, angularVelocity, relativeSpeed, horning, skidding, braking, reverse);
                    break;
                case Packet.Results:
                    List<CarSelection> finished = new List<CarSelection>();
                    for (int count = reader.ReadByte(); count > 0; count--)
                        finished.Add(SelectionOf(reader.ReadByte()));
                    CarSelection best = SelectionOf(reader.ReadByte());
                    Car bestCar = null;
                    if (best != null)
                        bestCar = race != null ? race.Cars.Find(c => c.Selection == best) : new Car(best);
                    ChampionshipManager.RaceFinished(finished, bestCar);
                    ChampionshipManager.NextTrack = reader.ReadString();
                    break;
            }
        }

        /// <summary>
        /// A gamer's car and points: the first time the gamer joins the championship, later
        /// their new car replaces the old one.
        /// </summary>
        private static void ReceiveSelection()
        {
            NetworkGamer gamer = session.FindGamerById(reader.ReadByte());
            string carName = reader.ReadString();
            uint primary = reader.ReadUInt32(), secondary = reader.ReadUInt32();
            int pattern = reader.ReadInt32(), points = reader.ReadInt32();
            if (gamer == null || gamer.IsLocal)
                return;
            NetworkGamerData data = NetworkGamerData.GetDataFor(gamer);
            if (data.Selection == null)
            {
                data.Selection = new DummyCarSelection();
                ChampionshipManager.AddDriver(data.Selection, points);
            }
            data.Selection.CarName = carName;
            data.Selection.PrimaryColor = new Color { PackedValue = primary };
            data.Selection.SecondaryColor = new Color { PackedValue = secondary };
            data.Selection.Pattern = pattern;
        }

        /// <summary>Host: a machine has loaded the race; when all have, the race begins.</summary>
        private static void Loaded(NetworkGamer sender)
        {
            loaded.AddRange(sender.Machine.Gamers);
            BeginWhenLoaded();
        }

        private static void BeginWhenLoaded()
        {
            foreach (NetworkGamer gamer in racing)
                if (!loaded.Contains(gamer))
                    return;
            writer.Write((byte)Packet.Begin);
            SendToAll();
            if (OnBeginRace != null)
                OnBeginRace();
        }

        /// <summary>The selection of the gamer with that id, or null.</summary>
        private static CarSelection SelectionOf(byte id)
        {
            NetworkGamer gamer = id == NOBODY ? null : session.FindGamerById(id);
            return gamer != null ? NetworkGamerData.GetDataFor(gamer).Selection : null;
        }

        /// <summary>The gamer whose car that is.</summary>
        private static NetworkGamer GamerOf(CarSelection selection)
        {
            foreach (NetworkGamer gamer in session.AllGamers)
                if (NetworkGamerData.GetDataFor(gamer).Selection == selection)
                    return gamer;
            return null;
        }

        /// <summary>The gamertag of the player whose car that is.</summary>
        internal static string GamertagOf(CarSelection selection)
        {
            NetworkGamer gamer = session != null ? GamerOf(selection) : null;
            return gamer != null ? gamer.Gamertag : "";
        }

        #endregion
    }
}
