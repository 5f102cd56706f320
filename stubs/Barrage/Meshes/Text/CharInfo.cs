// Stand-in for the Barrage engine: CharInfo, the size of one glyph of a bitmap font.
namespace Barrage.Meshes.Text
{
    /// <summary>
    /// Width and height of a glyph, in pixels.
    /// </summary>
    public class CharInfo
    {
        internal CharInfo(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>Glyph width in pixels.</summary>
        public int Width { get; private set; }

        /// <summary>Glyph height in pixels.</summary>
        public int Height { get; private set; }
    }
}
