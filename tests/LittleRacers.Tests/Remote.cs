/*
 * Acts as a second machine in network tests: it makes a test profile, hosts or joins a PlayerMatch
 * session, records the session's events in public fields and gathers the first byte of each packet
 * it receives into Received. Host or Join must come before Update or any Send method, since Gamer
 * reads Session.LocalGamers. Each Send method writes one packet with the shared writer and sends
 * it from that local gamer, so the field order must match what the game reads.
 */
using System;
using System.Collections.Generic;
using LittleRacers.Logic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

namespace LittleRacers.Tests
{
    /// <summary>
    /// The other machine, played by a test through the network stand-in, speaking the game's
    /// packets (the first byte: 1 setup, 2 car, 3 grid, 4 loaded, 5 begin, 6 car state, 7 results).
    /// </summary>
    sealed class Remote : IDisposable
    {
        public readonly SignedInGamer Profile;
        public NetworkSession Session;
        /// <summary>
        /// Only each packet's type byte is kept here; the rest of the packet is not read.
        /// </summary>
        public readonly List<byte> Received = new List<byte>();
        /// <summary>
        /// Set when the session ends; from then on Update does nothing.
        /// </summary>
        public NetworkSessionEndReason? EndReason;
        public bool GameStarted, GameEnded;
        private readonly PacketWriter writer = new PacketWriter();
        private readonly PacketReader reader = new PacketReader();

        public Remote(string gamertag)
        {
            Profile = SignedInGamer.CreateForTest(gamertag, PlayerIndex.One);
        }

        public LocalNetworkGamer Gamer
        {
            // Throws while Session is null, before Host or Join.
            get { return Session.LocalGamers[0]; }
        }

        /// <summary>Hosts a session with the game's published settings.</summary>
        public void Host(int maxGamers, CarClass carClass, int laps, int races)
        {
            NetworkSessionProperties properties = new NetworkSessionProperties();
            // Keyed by GameProperty values so the game can read the class, laps, races and player
            // count from the session it finds.
            properties[(int)GameProperty.Car_Class] = (int)carClass;
            properties[(int)GameProperty.LapsPerRace] = laps;
            properties[(int)GameProperty.RaceNumber] = races;
            properties[(int)GameProperty.MaxPlayers] = maxGamers;
            Hook(NetworkSession.Create(NetworkSessionType.PlayerMatch, new[] { Profile }, maxGamers, 0, properties));
        }

        /// <summary>Joins the first session found.</summary>
        public void Join()
        {
            // Null search properties take any PlayerMatch session; if none is found the [0] index
            // fails.
            Hook(NetworkSession.Join(NetworkSession.Find(NetworkSessionType.PlayerMatch, new[] { Profile }, null)[0]));
        }

        private void Hook(NetworkSession session)
        {
            Session = session;
            // These handlers run from Session.Update, called in Update below.
            Session.GameStarted += (s, e) => GameStarted = true;
            Session.GameEnded += (s, e) => GameEnded = true;
            Session.SessionEnded += (s, e) => EndReason = e.EndReason;
        }

        /// <summary>Takes in the session's events and packets; the game's frames call it.</summary>
        public void Update()
        {
            // Nothing happens before Host or Join, after disposal, or once the session has ended.
            if (Session == null || Session.IsDisposed || EndReason != null)
                return;
            Session.Update();
            // EndReason is checked on each pass so reading stops once the session has ended.
            while (EndReason == null && Gamer.IsDataAvailable)
            {
                NetworkGamer sender;
                Gamer.ReceiveData(reader, out sender);
                Received.Add(reader.ReadByte());
            }
        }

        public void SendCar(string carName)
        {
            writer.Write((byte)2);
            // The sender's Id comes first so receivers know whose car this is, then the name, two
            // packed colors and two zero ints.
            writer.Write(Gamer.Id);
            writer.Write(carName);
            writer.Write(Color.Red.PackedValue);
            writer.Write(Color.Blue.PackedValue);
            writer.Write(0);
            writer.Write(0);
            Gamer.SendData(writer, SendDataOptions.ReliableInOrder);
        }

        public void SendLoaded()
        {
            writer.Write((byte)4);
            // The loaded packet goes to the host alone; the others go to the whole session.
            Gamer.SendData(writer, SendDataOptions.ReliableInOrder, Session.Host);
        }

        public void SendState(Vector2 position, float rotation, float relativeSpeed = 0)
        {
            writer.Write((byte)6);
            writer.Write(Gamer.Id);
            writer.Write(position);
            writer.Write(rotation);
            writer.Write(Vector2.Zero);
            writer.Write(0f);
            writer.Write(relativeSpeed);
            writer.Write(true);
            writer.Write(false);
            writer.Write(0f);
            writer.Write(false);
            // SendDataOptions.None makes this packet unreliable and unordered, unlike the other
            // packets sent here.
            Gamer.SendData(writer, SendDataOptions.None);
        }

        /// <summary>The host's results: this gamer first with the best lap, then the next track.</summary>
        public void SendResults(string nextTrack)
        {
            writer.Write((byte)7);
            // One entry, with this gamer's Id in both slots, followed by the next track's name.
            writer.Write((byte)1);
            writer.Write(Gamer.Id);
            writer.Write(Gamer.Id);
            writer.Write(nextTrack);
            Gamer.SendData(writer, SendDataOptions.ReliableInOrder);
        }

        public void Dispose()
        {
            // Only a session from Host or Join is disposed; with none, nothing happens.
            if (Session != null)
                Session.Dispose();
        }
    }
}
