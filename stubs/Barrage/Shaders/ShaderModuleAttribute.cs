// Stand-in for the Barrage engine: ShaderModuleAttribute, which names an assembly's shader classes.
using System;

namespace Barrage.Shaders
{
    /// <summary>
    /// Marks a shader class an assembly provides.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ShaderModuleAttribute : Attribute
    {
        /// <summary>Names the shader class.</summary>
        public ShaderModuleAttribute(Type shaderType)
        {
        }
    }
}
