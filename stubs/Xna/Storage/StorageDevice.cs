// Stand-in for the XNA 3.1 storage device: there is no storage unit here, so the device is a
// folder, XNA_STORAGE_ROOT if set, else one under the user's local application data.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    /// <summary>
    /// A storage device backed by a folder.
    /// </summary>
    public class StorageDevice
    {
        private readonly string root;

        public StorageDevice()
        {
            root = Environment.GetEnvironmentVariable("XNA_STORAGE_ROOT");
            if (string.IsNullOrEmpty(root))
                root = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "XnaStorage");
        }

        /// <summary>The folder is the device, so it is always there.</summary>
        public bool IsConnected
        {
            get { return true; }
        }

        /// <summary>Opens (creating it if needed) the container of that name, a subfolder.</summary>
        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(System.IO.Path.Combine(root, titleName));
        }
    }

    /// <summary>
    /// A container: a subfolder of the device's folder.
    /// </summary>
    public class StorageContainer : IDisposable
    {
        public StorageContainer(string path)
        {
            Path = path;
            Directory.CreateDirectory(path);
        }

        /// <summary>The container's folder.</summary>
        public string Path { get; private set; }

        public void Dispose()
        {
        }
    }
}
