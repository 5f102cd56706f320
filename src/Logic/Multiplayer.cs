using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

namespace LittleRacers.Logic
{
    /// <summary>An invite was accepted by that gamer.</summary>
    public delegate void InviteAcceptedHandler(SignedInGamer gamer);

    /// <summary>The session ended for that reason.</summary>
    public delegate void SessionEndHandler(NetworkSessionEndReason reason);

    /// <summary>
    /// The network session: hosting, finding and joining games, the lobby and the synced races.
    /// </summary>
    public static class Multiplayer
    {
        private const string MULTIPLAYER_ISSUE = "Multiplayer: host, find, quick join, invites, lobby, synced races, kicks and session end";

        private static NetworkSession session;

        public static NetworkSessionType SessionType { get; set; }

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

        public static AvailableNetworkSessionCollection AvailableSessions { get; private set; }
        public static string JoinErrorCause { get; private set; }
        public static bool JoinedInProgress { get; private set; }

        public static IEnumerable<NetworkGamer> Gamers
        {
            get { throw new NotImplementedException(MULTIPLAYER_ISSUE); }
        }

        public static IEnumerable<LocalNetworkGamer> LocalGamers
        {
            get { throw new NotImplementedException(MULTIPLAYER_ISSUE); }
        }

        public static bool IsHost
        {
            get { throw new NotImplementedException(MULTIPLAYER_ISSUE); }
        }

        public static bool InLobby
        {
            get { throw new NotImplementedException(MULTIPLAYER_ISSUE); }
        }

        public static bool EveryoneReady
        {
            get { throw new NotImplementedException(MULTIPLAYER_ISSUE); }
        }

        public static bool SetupMultiplayer(HostMode mode, int maxPlayers, CarClass carClass, int races, int laps, GridPosition grid, bool handicap)
        {
            throw new NotImplementedException(MULTIPLAYER_ISSUE);
        }

        public static void Find()
        {
            throw new NotImplementedException(MULTIPLAYER_ISSUE);
        }

        public static bool TryJoin(AvailableNetworkSession available)
        {
            throw new NotImplementedException(MULTIPLAYER_ISSUE);
        }

        public static bool QuickJoin()
        {
            throw new NotImplementedException(MULTIPLAYER_ISSUE);
        }

        public static bool InvitationsSelected()
        {
            throw new NotImplementedException(MULTIPLAYER_ISSUE);
        }

        public static LocalNetworkGamer GetGamer(PlayerIndex index)
        {
            throw new NotImplementedException(MULTIPLAYER_ISSUE);
        }

        public static void TryKick(LocalNetworkGamer requester, NetworkGamer target)
        {
            throw new NotImplementedException(MULTIPLAYER_ISSUE);
        }

        public static void BeginLoad()
        {
            throw new NotImplementedException(MULTIPLAYER_ISSUE);
        }

        public static void SetSelectedCars()
        {
            throw new NotImplementedException(MULTIPLAYER_ISSUE);
        }

        public static void SendSelectedCars()
        {
            throw new NotImplementedException(MULTIPLAYER_ISSUE);
        }

        public static void SetRace(Race race)
        {
            throw new NotImplementedException(MULTIPLAYER_ISSUE);
        }

        public static void FillTags()
        {
            throw new NotImplementedException(MULTIPLAYER_ISSUE);
        }

        public static void SendRaceLoaded()
        {
            throw new NotImplementedException(MULTIPLAYER_ISSUE);
        }

        public static void RaceFinished()
        {
            throw new NotImplementedException(MULTIPLAYER_ISSUE);
        }

        public static void RestartChampionship()
        {
            throw new NotImplementedException(MULTIPLAYER_ISSUE);
        }

        public static void Update()
        {
            throw new NotImplementedException(MULTIPLAYER_ISSUE);
        }

        public static void Dispose()
        {
            throw new NotImplementedException(MULTIPLAYER_ISSUE);
        }
    }
}
