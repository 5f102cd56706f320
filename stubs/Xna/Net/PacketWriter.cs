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

        public void Write(Vector2 value)
        {
            Write(value.X);
            Write(value.Y);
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
