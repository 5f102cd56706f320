// Stand-in for XNA's Microsoft.Xna.Framework.Net.PacketReader: a BinaryReader over the packet
// that ReceiveData put in it.
using System.IO;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// Reads a received packet.
    /// </summary>
    public class PacketReader : BinaryReader
    {
        public PacketReader()
            : base(new MemoryStream())
        {
        }

        /// <summary>Bytes in the packet.</summary>
        public int Length
        {
            get { return (int)BaseStream.Length; }
        }

        /// <summary>Where the next read comes from.</summary>
        public int Position
        {
            get { return (int)BaseStream.Position; }
            set { BaseStream.Position = value; }
        }

        public Vector2 ReadVector2()
        {
            float x = ReadSingle();
            float y = ReadSingle();
            return new Vector2(x, y);
        }

        public Vector4 ReadVector4()
        {
            float x = ReadSingle();
            float y = ReadSingle();
            float z = ReadSingle();
            float w = ReadSingle();
            return new Vector4(x, y, z, w);
        }

        /// <summary>Replaces the content with a received packet, read from its start.</summary>
        internal void Load(byte[] data)
        {
            MemoryStream stream = (MemoryStream)BaseStream;
            stream.SetLength(0);
            stream.Write(data, 0, data.Length);
            stream.Position = 0;
        }
    }
}
