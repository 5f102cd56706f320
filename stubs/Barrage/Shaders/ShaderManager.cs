// Stand-in for the Barrage engine: ShaderManager, the shaders by name (placeholders here).
using System.Collections.Concurrent;

namespace Barrage.Shaders
{
    /// <summary>
    /// The shaders by name. Any name gives a placeholder shader, the same one each time.
    /// </summary>
    public static class ShaderManager
    {
        private static readonly ShaderTable shaders = new ShaderTable();

        /// <summary>The shaders, indexed by name.</summary>
        public static ShaderTable Shaders
        {
            get { return shaders; }
        }

        /// <summary>Shaders indexed by name.</summary>
        public class ShaderTable
        {
            private readonly ConcurrentDictionary<string, Shader> shaders =
                new ConcurrentDictionary<string, Shader>();

            internal ShaderTable()
            {
            }

            /// <summary>The shader with this name (a placeholder made on first use).</summary>
            public Shader this[string name]
            {
                get { return shaders.GetOrAdd(name ?? "", key => new Shader(key)); }
            }
        }
    }
}
