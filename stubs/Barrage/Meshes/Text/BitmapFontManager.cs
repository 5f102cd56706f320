// Stand-in for the Barrage engine: BitmapFontManager, the fonts by name (blank placeholders here).
using System.Collections.Concurrent;

namespace Barrage.Meshes.Text
{
    /// <summary>
    /// The fonts by name. No font ships, so any name gives a placeholder font (the same one each
    /// time for the same name).
    /// </summary>
    public static class BitmapFontManager
    {
        private static readonly FontTable fonts = new FontTable();

        /// <summary>The fonts, indexed by name.</summary>
        public static FontTable Fonts
        {
            get { return fonts; }
        }

        /// <summary>Fonts indexed by name.</summary>
        public class FontTable
        {
            private readonly ConcurrentDictionary<string, BitmapFont> fonts =
                new ConcurrentDictionary<string, BitmapFont>();

            internal FontTable()
            {
            }

            /// <summary>The font with this name (a placeholder made on first use).</summary>
            public BitmapFont this[string name]
            {
                get { return fonts.GetOrAdd(name ?? "", key => new BitmapFont()); }
            }
        }
    }
}
