// Stand-in for the Barrage engine: Item, the updatable and drawable element of a scene.
using System;
using System.Collections.Generic;
using Barrage.Meshes;
using Microsoft.Xna.Framework;

namespace Barrage
{
    /// <summary>
    /// A scene element with a transform, meshes and sounds. Nothing is drawn here: rendering a
    /// visible item renders its meshes, and text meshes put their text on the screen.
    /// </summary>
    public class Item : IDisposable
    {
        /// <summary>The item's transform (the same object as Motion).</summary>
        protected Motion motion = new Motion();

        private readonly List<Mesh> meshes = new List<Mesh>();
        private readonly List<Audio> audios = new List<Audio>();
        private bool disposed;

        /// <summary>Creates an item with no mesh.</summary>
        public Item()
        {
            Visible = true;
            Diffuse = Color.White;
        }

        /// <summary>Creates an item drawing the given mesh.</summary>
        public Item(Mesh mesh)
            : this()
        {
            addMesh(mesh);
        }

        /// <summary>The item's transform.</summary>
        public Motion Motion
        {
            get { return motion; }
        }

        /// <summary>Whether Render draws the item (true at first).</summary>
        public bool Visible { get; set; }

        /// <summary>Tint of the item (white at first).</summary>
        public Color Diffuse { get; set; }

        /// <summary>The first mesh added, or null.</summary>
        public Mesh Mesh
        {
            get { return meshes.Count > 0 ? meshes[0] : null; }
        }

        /// <summary>Adds a mesh drawn with the item.</summary>
        protected void addMesh(Mesh mesh)
        {
            if (mesh != null)
                meshes.Add(mesh);
        }

        /// <summary>Adds a sound owned by the item (disposed with it).</summary>
        protected void addAudio(Audio audio)
        {
            if (audio != null)
                audios.Add(audio);
        }

        /// <summary>Runs the item's per-frame update (nothing once disposed).</summary>
        public void Update()
        {
            if (!disposed)
                DoUpdate();
        }

        /// <summary>Renders the item if it is visible (nothing once disposed).</summary>
        public void Render()
        {
            if (!disposed && Visible)
                DoRender();
        }

        /// <summary>Per-frame work of the item; the base does nothing.</summary>
        protected virtual void DoUpdate()
        {
        }

        /// <summary>Renders the item's meshes in the order they were added.</summary>
        protected virtual void DoRender()
        {
            foreach (Mesh mesh in meshes)
                mesh.Render();
        }

        /// <summary>Disposes the meshes and sounds; a second call does nothing more.</summary>
        public virtual void Dispose()
        {
            disposed = true;
            foreach (Mesh mesh in meshes)
                mesh.Dispose();
            meshes.Clear();
            foreach (Audio audio in audios)
                audio.Dispose();
            audios.Clear();
        }
    }
}
