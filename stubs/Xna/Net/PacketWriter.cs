// Stand-in for XNA's Microsoft.Xna.Framework.Net.PacketWriter: a BinaryWriter into memory that
// SendData empties once the packet is sent.
using System.IO;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// Writes a packet to send.
    /// </summary>
    public class PacketWriter : BinaryWriter
    {
        public PacketWriter()
            : base(new MemoryStream())
        {
        }

        /// <summary>Bytes written so far.</summary>
        public int Length
        {
            get { return (int)BaseStream.Length; }
        }

        /// <summary>Where the next write goes.</summary>
        public int Position
        {
            get { return (int)BaseStream.Position; }
            set { BaseStream.Position = value; }
        }

        public void Write(Vector2 value)
        {
            Write(value.X);
            Write(value.Y);
        }

        public void Write(Vector4 value)
        {
            Write(value.X);
            Write(value.Y);
            Write(value.Z);
            Write(value.W);
        }

        /// <summary>Takes the packet out, leaving the writer empty.</summary>
        internal byte[] TakeData()
        {
            Flush();
            MemoryStream stream = (MemoryStream)BaseStream;
            byte[] data = stream.ToArray();
            stream.SetLength(0);
            return data;
        }
    }
}
