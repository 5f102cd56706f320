// Stand-in for the Barrage engine: XNAShader, a shader made from an XNA effect (no effect is loaded).
namespace Barrage.Shaders
{
    /// <summary>
    /// A shader made from the named effect; the effect is not loaded here. Dispose is the
    /// inherited virtual one.
    /// </summary>
    public class XNAShader : Shader
    {
        /// <summary>A shader for the named effect.</summary>
        public XNAShader(string effectName)
            : base(effectName)
        {
        }
    }
}
