/*
 * Plays networked multiplayer against Remote, a second machine that the test updates after every
 * frame through Play.EachFrame. Remote hosts, joins, sends its car, states and results, and
 * records the byte values it receives. ToModeSelect turns trial mode off and gets through player
 * select to the multiplayer mode screen, and every test except the invite test starts from there.
 * The tests cover hosting a one-race championship to its end and its restart, finding and
 * quick-joining sessions, joining a game already in progress, accepting an invite, and the
 * messages shown when a machine is kicked or the host's session ends.
 */
using System.Linq;
using Barrage.Global;
using Barrage.Language;
using LittleRacers.Logic;
using LittleRacers.Logic.Network;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Xunit;

namespace LittleRacers.Tests
{
    /// <summary>
    /// Multiplayer, behind the trial check: the tests turn trial off, and a test plays the other
    /// machine through the network stand-in.
    /// </summary>
    public class MultiplayerTests
    {
        /// <summary>Past trial, signed in: main menu, LIVE, player select, to the mode screen.</summary>
        private static Play ToModeSelect(Remote remote)
        {
            Play play = new Play().ToMainMenu();
            // Trial mode is turned off only after the main menu shows. Remote.Update is hooked to
            // run after every frame so that the other machine keeps pace with the game.
            Guide.SimulateTrialMode(false);
            play.EachFrame = remote.Update;
            play.Press("MULTIPLAYER_BUTTON");
            play.Until("MultiplayerTypeSelectSection");
            play.Press("XBOX_LIVE_BUTTON");
            play.Until("PlayerSelectSection");
            // At player select, x signs in and the two a's carry on to the mode screen.
            play.Type("x", "a", "a");
            play.Until("MultiplayerModeSelectSection");
            return play;
        }

        [Fact]
        public void HostRacesTheOtherMachineAndRestartsTheChampionship()
        {
            using (Remote remote = new Remote("Remote"))
            using (Play play = ToModeSelect(remote))
            {
                play.Press("HOST_PUBLIC_BUTTON");
                play.Until("MultiplayerHostSection");
                // Choose steps each selector until its row reads as wanted: two players, one race,
                // one lap and the light class, which keeps the championship to one short race.
                play.Choose("PLAYER_NUMBER", "MAX PLAYERS: 2 >");
                play.Choose("RACE_NUMBER", "RACES: 1 >");
                play.Choose("LAP_NUMBER", "LAPS: 1 >");
                play.Choose("CLASS_SELECT", "CLASS: < Light >");
                play.Press("CONTINUE");
                play.Until("CarSelectSection");
                Assert.True(Multiplayer.IsHost);

                // The remote joins only once the host has reached car select. a then confirms the
                // host's car and opens the lobby.
                remote.Join();
                play.Type("a");
                play.Until("LobbySection");
                // The remote picks its car and marks itself ready. Five frames let lobby data flow
                // both ways, so both names show and the remote has received bytes 1 and 2.
                remote.SendCar("Pixie");
                remote.Gamer.IsReady = true;
                play.Frames(5);
                Assert.Contains("Player1", play.Texts);
                Assert.Contains("Remote", play.Texts);
                Assert.Contains((byte)1, remote.Received);
                Assert.Contains((byte)2, remote.Received);

                play.Type("a");
                // a starts the game, and the test waits up to eight seconds of game time for the
                // remote to see the start.
                play.Until(() => remote.GameStarted, 8000);
                Assert.Contains((byte)3, remote.Received);
                play.Until("RaceSection");
                // The race stays in Loaded until the remote reports that it has loaded, and only
                // then counts down.
                Race race = play.Race;
                Assert.Equal(RaceState.Loaded, race.RaceState);
                remote.SendLoaded();
                play.Until(() => race.RaceState == RaceState.Countdown, 2000);
                Assert.Contains((byte)5, remote.Received);
                // Exactly one car in the race is driven over the network, and it carries the
                // remote's name and chosen car.
                NetworkCar other = race.Cars.OfType<NetworkCar>().Single();
                Assert.Equal("Remote", other.PlayerName);
                Assert.Equal("Pixie", other.Selection.CarName);
                // A state sent by the remote moves its car on the host within two frames. This
                // state also shows the remote car horning.
                remote.SendState(new Vector2(300, 300), 1);
                play.Frames(2);
                Assert.Equal(new Vector2(300, 300), other.Position);
                Assert.True(other.IsHorning);
                Assert.Contains((byte)6, remote.Received);
                // The remote car crashes into the local one, and the crash runs out.
                play.Until(() => race.RaceState == RaceState.Racing, 6000);
                remote.SendState(race.Cars.OfType<PlayerCar>().Single().Position, 0, 1);
                play.Frames(2);
                Assert.Equal(CarState.Crashed, other.State);
                remote.SendState(new Vector2(300, 300), 1);
                play.Frames(40);
                Assert.Equal(CarState.Racing, other.State);

                // DriveUntil races pad one's car round the track until the lobby returns after the
                // race.
                play.DriveUntil("LobbySection");
                Assert.Contains((byte)7, remote.Received);
                play.Until(() => remote.GameEnded, 1000);
                // With a single race the championship is over, and the host's car ends with 11
                // points, which the lobby then shows.
                Assert.True(ChampionshipManager.IsOver);
                int points = ChampionshipManager.GetData(race.Cars.OfType<PlayerCar>().Single().Selection).CurrentPoints;
                Assert.Equal(11, points);
                play.Frames(5);
                Assert.Contains("11", play.Texts);

                // Received is cleared so that the later check sees only bytes sent after the
                // restart. Within 25 seconds of game time the championship resets to zero races.
                remote.Received.Clear();
                play.Until(() => !ChampionshipManager.IsOver, 25000);
                Assert.Equal(0, ChampionshipManager.ElapsedRaces);
                play.Frames(5);
                Assert.Contains((byte)1, remote.Received);
            }
        }
    
        [Fact]
        public void FindGamesListsJoinsSearchesAgainAndShowsWhyAJoinFailed()
        {
            using (Remote remote = new Remote("Remote"))
            using (Remote third = new Remote("Third"))
            using (Play play = ToModeSelect(remote))
            {
                play.Press("FIND_BUTTON");
                play.Until("MultiplayerFindGamesSection");
                // Before anyone hosts, the search shows the not-found text.
                play.Until(() => play.Texts.Contains(LanguageManager.Texts["NOT_FOUND"]), 2000);

                remote.Host(3, CarClass.Medium, 3, 2);
                // After the remote hosts, x searches again. The listed session shows the host's
                // name, 1/3 and a 2.
                play.Type("x");
                play.Until(() => play.Texts.Contains("Remote"), 2000);
                Assert.Contains("1/3", play.Texts);
                Assert.Contains("2", play.Texts);
                // Joining makes this machine a non-host and takes the class the host chose,
                // Medium.
                play.Type("a");
                play.Until("CarSelectSection");
                Assert.False(Multiplayer.IsHost);
                Assert.Equal(CarClass.Medium, ChampionshipManager.CarClass);
                Assert.Contains("CLASS Medium", play.Texts);
                play.Type("a");
                play.Until("LobbySection");
                Assert.Contains((byte)2, remote.Received);
                Assert.Equal(2, remote.Session.AllGamers.Count);

                // back leaves the session. After one update the remote's session holds only its
                // own gamer.
                play.Type("back");
                play.Until("MultiplayerModeSelectSection");
                Assert.False(Multiplayer.Active);
                remote.Update();
                Assert.Single(remote.Session.AllGamers);

                // Found while a place was free, full when joined.
                play.Press("FIND_BUTTON");
                play.Until(() => play.Texts.Contains("1/3"), 2000);
                // The session was listed while it had a free place, but the third and fourth
                // remotes fill it before a is pressed. The join therefore fails with the full
                // error and the find screen stays.
                third.Join();
                Remote fourth = new Remote("Fourth");
                fourth.Join();
                int shown = Screen.Messages.Count;
                play.Type("a");
                Assert.Contains(LanguageManager.Texts["JOIN_ERROR_FULL"], Screen.Messages.Skip(shown));
                Assert.Equal("MultiplayerFindGamesSection", play.Section);
                // fourth is not in a using block, so it is disposed here by hand.
                fourth.Dispose();
            }
        }

        [Fact]
        public void QuickJoinJoinsAGameOrHostsOne()
        {
            using (Remote remote = new Remote("Remote"))
            using (Play play = ToModeSelect(remote))
            {
                play.Press("QUICKJOIN_BUTTON");
                // Nothing found: it hosts, shows so for two seconds, then goes on.
                play.Until(() => play.Texts.Contains(LanguageManager.Texts["NOT_FOUND_CREATE"]), 5000);
                Assert.True(Multiplayer.IsHost);
                // The test sleeps 2.1 seconds of wall-clock time before it expects car select.
                System.Threading.Thread.Sleep(2100);
                play.Until("CarSelectSection", 5000);
                play.Type("back");
                play.Until("MultiplayerModeSelectSection");

                // With the remote hosting, quick join joins that session instead of hosting. The
                // remote counts two gamers after one update.
                remote.Host(4, CarClass.Heavy, 2, 2);
                play.Press("QUICKJOIN_BUTTON");
                play.Until("CarSelectSection", 5000);
                Assert.False(Multiplayer.IsHost);
                remote.Update();
                Assert.Equal(2, remote.Session.AllGamers.Count);
                play.Type("back");
                play.Until("MultiplayerModeSelectSection");

                // Joined while the host races: the host's results count here as there.
                remote.Dispose();
                remote.Host(4, CarClass.Heavy, 2, 1);
                remote.Session.AllowJoinInProgress = true;
                remote.Session.StartGame();
                play.Press("QUICKJOIN_BUTTON");
                play.Until("CarSelectSection", 5000);
                Assert.True(Multiplayer.JoinedInProgress);
                // While joined in progress, the remote sends its car and its results for the Oval
                // and ends the game. Two frames later the joiner counts one finished race and the
                // championship as over.
                remote.SendCar("Pixie");
                remote.SendResults("Oval");
                remote.Session.EndGame();
                play.Frames(2);
                Assert.Equal(1, ChampionshipManager.ElapsedRaces);
                Assert.True(ChampionshipManager.IsOver);
                // Exactly one gamer has a selection, and that gamer is the host, whose sent
                // results give it 11 points here as well.
                CarSelection host = Multiplayer.Gamers.Select(g => NetworkGamerData.GetDataFor(g).Selection).Single(s => s != null);
                Assert.Equal(11, ChampionshipManager.GetData(host).CurrentPoints);
            }
        }

        [Fact]
        public void AnAcceptedInviteJoinsThroughPlayerSelect()
        {
            using (Remote remote = new Remote("Remote"))
            using (Play play = new Play().ToMainMenu())
            {
                // This test starts from the main menu instead of ToModeSelect: accepting an invite
                // to the remote's session leads straight to player select.
                Guide.SimulateTrialMode(false);
                play.EachFrame = remote.Update;
                Guide.ShowSignIn(1, true);
                remote.Host(4, CarClass.UNKNOWN, 2, 3);
                NetworkSession.SimulateInviteAccepted(Gamer.SignedInGamers[PlayerIndex.One], remote.Session);
                play.Until("PlayerSelectSection");
                // Two a's get past player select and join the session, which then holds two
                // gamers.
                play.Type("a", "a");
                play.Until("CarSelectSection", 5000);
                Assert.Equal(2, remote.Session.AllGamers.Count);
                play.Type("a");
                play.Until("LobbySection");
                Assert.Contains("Remote", play.Texts);
            }
        }

        [Fact]
        public void TheHostKicksAKickedMachineLeavesAndAHostLeavingEndsTheSession()
        {
            using (Remote remote = new Remote("Remote"))
            using (Play play = ToModeSelect(remote))
            {
                play.Press("HOST_PUBLIC_BUTTON");
                play.Until("MultiplayerHostSection");
                play.Press("CONTINUE");
                play.Until("CarSelectSection");
                remote.Join();
                play.Type("a");
                play.Until("LobbySection");
                // The list goes by points, then name: the remote gamer is second.
                play.Type("down", "hold lb", "rb", "release lb");
                // Moving down selects the remote gamer, and rb pressed while lb is held removes
                // it. After one update the remote's session has ended because the host removed it,
                // and two frames later its name is gone from the lobby.
                remote.Update();
                Assert.Equal(NetworkSessionEndReason.RemovedByHost, remote.EndReason);
                play.Frames(2);
                Assert.DoesNotContain("Remote", play.Texts);
                play.Type("back");
                play.Until("MultiplayerModeSelectSection");
            }

            using (Remote remote = new Remote("Remote"))
            using (Play play = ToModeSelect(remote))
            {
                // Second half: the remote hosts and this machine joins it by quick join.
                remote.Host(4, CarClass.UNKNOWN, 2, 3);
                play.Press("QUICKJOIN_BUTTON");
                play.Until("CarSelectSection", 5000);
                int shown = Screen.Messages.Count;
                remote.Gamer.IsReady = true;
                // The remote removes every machine other than its own from the session, so the
                // local game goes back to the mode screen with the kicked message.
                foreach (NetworkGamer gamer in remote.Session.AllGamers.Where(g => !g.IsLocal))
                    gamer.Machine.RemoveFromSession();
                play.Until("MultiplayerModeSelectSection");
                Assert.Contains(LanguageManager.Texts["KICKED_MESSAGE"], Screen.Messages.Skip(shown));

                play.Press("QUICKJOIN_BUTTON");
                play.Until("CarSelectSection", 5000);
                shown = Screen.Messages.Count;
                // Disposing the remote's session ends it for the joiner, which shows the
                // session-ended message and is no longer in multiplayer.
                remote.Session.Dispose();
                play.Until("MultiplayerModeSelectSection");
                Assert.Contains(LanguageManager.Texts["SESSION_ENDED_MESSAGE"], Screen.Messages.Skip(shown));
                Assert.False(Multiplayer.Active);
            }
        }
    }
}
