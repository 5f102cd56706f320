// Stand-in for the Barrage engine: Shader, the base of the shaders meshes are drawn with.
using System;

namespace Barrage.Shaders
{
    /// <summary>
    /// A named shader; a placeholder that draws nothing.
    /// </summary>
    public class Shader : IDisposable
    {
        /// <summary>A shader with the given name.</summary>
        public Shader(string name)
        {
        }

        /// <summary>Releases the shader (nothing to release here).</summary>
        public virtual void Dispose()
        {
        }
    }
}
