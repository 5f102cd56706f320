// Stand-in for the Barrage engine: Motion, the transform of an item.
using Microsoft.Xna.Framework;

namespace Barrage
{
    /// <summary>
    /// Scale, rotation and translation of an item, relative to a parent matrix.
    /// </summary>
    public class Motion
    {
        /// <summary>Creates an identity transform.</summary>
        public Motion()
        {
            Translation = Vector3.Zero;
            Rotation = Quaternion.Identity;
            Scale = Vector3.One;
            Parent = Matrix.Identity;
        }

        /// <summary>Position relative to the parent.</summary>
        public Vector3 Translation { get; set; }

        /// <summary>Rotation relative to the parent (identity at first).</summary>
        public Quaternion Rotation { get; set; }

        /// <summary>Scale (one at first).</summary>
        public Vector3 Scale { get; set; }

        /// <summary>The parent's world matrix (identity at first).</summary>
        public Matrix Parent { get; set; }

        /// <summary>Scale * Rotation * Translation * Parent.</summary>
        public Matrix WorldMatrix
        {
            get
            {
                return Matrix.CreateScale(Scale) * Matrix.CreateFromQuaternion(Rotation)
                    * Matrix.CreateTranslation(Translation) * Parent;
            }
        }

        /// <summary>The position in world space.</summary>
        public Vector3 WorldTranslation
        {
            get { return WorldMatrix.Translation; }
        }
    }
}
