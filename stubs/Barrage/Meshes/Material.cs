// Stand-in for the Barrage engine: Material, the textures, colour and shader parameters of a mesh.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Barrage.Meshes
{
    /// <summary>
    /// Textures (slot 0 is Texture), diffuse colour and shader parameters of a mesh.
    /// </summary>
    public class Material
    {
        private readonly List<Texture> textures = new List<Texture> { null };

        /// <summary>Creates a white material with one empty texture slot.</summary>
        public Material()
        {
            Diffuse = Color.White;
        }

        /// <summary>The main texture: the same as Textures[0].</summary>
        public Texture Texture
        {
            get { return textures.Count > 0 ? textures[0] : null; }
            set
            {
                if (textures.Count == 0)
                    textures.Add(value);
                else
                    textures[0] = value;
            }
        }

        /// <summary>Texture slots; starts with one (slot 0, the main texture).</summary>
        public List<Texture> Textures
        {
            get { return textures; }
        }

        /// <summary>Float shader parameters; starts empty.</summary>
        public List<float> FloatParameters { get; } = new List<float>();

        /// <summary>Vector shader parameters; starts empty.</summary>
        public List<Vector4> Vector4Parameters { get; } = new List<Vector4>();

        /// <summary>Tint colour (white at first).</summary>
        public Color Diffuse { get; set; }
    }
}
