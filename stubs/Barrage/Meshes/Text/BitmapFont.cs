// Stand-in for the Barrage engine: BitmapFont, a font of fixed-size glyphs (placeholder metrics).
namespace Barrage.Meshes.Text
{
    /// <summary>
    /// A placeholder font: every character has the same plausible size.
    /// </summary>
    public class BitmapFont
    {
        private static readonly CharInfoTable charInfo = new CharInfoTable();

        internal BitmapFont()
        {
        }

        /// <summary>Glyph metrics, indexed by character.</summary>
        public CharInfoTable CharInfo
        {
            get { return charInfo; }
        }

        /// <summary>Glyph metrics indexed by character.</summary>
        public class CharInfoTable
        {
            private static readonly Barrage.Meshes.Text.CharInfo glyph = new Barrage.Meshes.Text.CharInfo(24, 32);

            internal CharInfoTable()
            {
            }

            /// <summary>The metrics of a character (the same for all here).</summary>
            public Barrage.Meshes.Text.CharInfo this[char c]
            {
                get { return glyph; }
            }
        }
    }
}
