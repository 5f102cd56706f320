// Stand-in for XNA's Microsoft.Xna.Framework.Net.LocalNetworkGamer: a gamer of this machine in an
// in-process network session, who sets its ready flag and sends and receives packets.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// A network gamer playing on this machine.
    /// </summary>
    public sealed class LocalNetworkGamer : NetworkGamer
    {
        private readonly Queue<KeyValuePair<byte[], NetworkGamer>> received = new Queue<KeyValuePair<byte[], NetworkGamer>>();

        internal LocalNetworkGamer(NetworkSession session, GamerRecord record, NetworkMachine machine)
            : base(session, record, machine)
        {
        }

        /// <summary>The profile this gamer plays as.</summary>
        public SignedInGamer SignedInGamer
        {
            get { return Record.Profile; }
        }

        /// <summary>Whether this gamer is ready; other machines see a change in their next Update.</summary>
        public new bool IsReady
        {
            get { return ReadyFlag; }
            set
            {
                ReadyFlag = value;
                Session.SetReady(this, value);
            }
        }

        /// <summary>True when a received packet is waiting.</summary>
        public bool IsDataAvailable
        {
            get { return received.Count > 0; }
        }

        /// <summary>
        /// Sends the packet to every other gamer in the session (arriving in their machines' next
        /// Update), and empties the writer.
        /// </summary>
        public void SendData(PacketWriter data, SendDataOptions options)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            Session.Send(this, data.TakeData(), -1);
        }

        /// <summary>Sends the packet to one gamer, and empties the writer.</summary>
        public void SendData(PacketWriter data, SendDataOptions options, NetworkGamer recipient)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            if (recipient == null)
                throw new ArgumentNullException("recipient");
            Session.Send(this, data.TakeData(), recipient.Id);
        }

        /// <summary>
        /// Puts the oldest received packet in the reader and gives its sender (null if the sender
        /// is no longer known); returns its length, 0 when nothing was waiting.
        /// </summary>
        public int ReceiveData(PacketReader data, out NetworkGamer sender)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            if (received.Count == 0)
            {
                data.Load(new byte[0]);
                sender = null;
                return 0;
            }
            KeyValuePair<byte[], NetworkGamer> packet = received.Dequeue();
            data.Load(packet.Key);
            sender = packet.Value;
            return packet.Key.Length;
        }

        /// <summary>A packet for this gamer arrived in Update.</summary>
        internal void Deliver(byte[] data, NetworkGamer sender)
        {
            received.Enqueue(new KeyValuePair<byte[], NetworkGamer>(data, sender));
        }
    }
}
