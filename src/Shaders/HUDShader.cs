/*
 * Provides one shared HUDShader, an XNAShader built with the name "HUD", created on first access
 * to Instance. The constructor is private, so Instance is the only way to obtain one.
 */
using Microsoft.Xna.Framework.Graphics;

using Barrage.Shaders;

using LittleRacers.Shaders;

[assembly: ShaderModule(typeof(HUDShader))]

namespace LittleRacers.Shaders
{
    public class HUDShader : XNAShader
    {
        private static HUDShader instance;
        public static HUDShader Instance
        {
            get
            {
                if (instance == null)
                    instance = new HUDShader();
                return instance;
            }
        }

        private HUDShader() : base("HUD")
        {         
        }

        public override void Dispose()
        {
            // Clears the static reference only when this object is the current instance, so the
            // next Instance access builds a new shader instead of returning the disposed one.
            if (instance == this)
                instance = null;

            base.Dispose();
        }
    }
}
