// Stand-in for the Barrage engine: VertexPositionColorSize, the vertex of a particle.
using Microsoft.Xna.Framework;

namespace Barrage.Global.Vertex
{
    /// <summary>
    /// A particle vertex: position, colour and size.
    /// </summary>
    public struct VertexPositionColorSize
    {
        public Vector3 Position;
        public Color Color;
        public float Size;
    }
}
