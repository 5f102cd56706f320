// Stand-in for the Barrage engine: TextureManager, textures by content path (no art ships, so all are null).
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace Barrage.Textures
{
    /// <summary>
    /// Textures by content path. No art ships and there is no GPU, so every texture is null; the
    /// manager only records which names are loaded. Safe to use from several threads.
    /// </summary>
    public static class TextureManager
    {
        private static readonly HashSet<string> loaded = new HashSet<string>();
        private static readonly TextureTable textures = new TextureTable();

        /// <summary>The textures, indexed by path (always null here).</summary>
        public static TextureTable Textures
        {
            get { return textures; }
        }

        /// <summary>Loads a texture: records the name and returns null.</summary>
        public static Texture2D LoadTexture(string path)
        {
            lock (loaded)
                loaded.Add(path ?? "");
            return null;
        }

        /// <summary>Loads a texture: records the name and returns null.</summary>
        public static Texture2D LoadTexture(string path, bool flag)
        {
            return LoadTexture(path);
        }

        /// <summary>True, with a null texture, when the name has been loaded.</summary>
        public static bool TryGetValue(string path, out Texture2D texture)
        {
            texture = null;
            lock (loaded)
                return loaded.Contains(path ?? "");
        }

        /// <summary>Forgets a loaded name.</summary>
        public static void UnloadTexture(string path)
        {
            lock (loaded)
                loaded.Remove(path ?? "");
        }

        /// <summary>Textures indexed by path.</summary>
        public class TextureTable
        {
            internal TextureTable()
            {
            }

            /// <summary>The texture at this path: always null here.</summary>
            public Texture2D this[string path]
            {
                get { return null; }
            }
        }
    }
}
