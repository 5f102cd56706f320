/*
 * Keeps one lazily created instance of the shader loaded under the name Skid. Disposing that
 * instance clears the static reference, so the next Instance access builds a new shader instead of
 * returning the disposed one.
 */
using Barrage.Shaders;

namespace LittleRacers.Shaders
{
    public class SkidShader : XNAShader
    {
        #region Singleton pattern

        private static SkidShader instance;

        public static SkidShader Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SkidShader();
                }

                return instance;
            }
        }
        #endregion Singleton pattern

        private SkidShader()
            : base("Skid")
        {
        }

        public override void Dispose()
        {
            if (instance == this)
            {
                instance = null;
            }

            base.Dispose();
        }
    }
}
