// Stand-in for the Barrage engine: Scene, an ordered list of items updated and rendered together.
using System;
using System.Collections.Generic;
using Barrage.Elements.Cameras;

namespace Barrage
{
    /// <summary>
    /// Items updated and rendered in the order they were added, seen through a camera.
    /// </summary>
    public class Scene : IDisposable
    {
        private readonly List<Item> items = new List<Item>();

        /// <summary>The camera the scene is seen through (kept, not used).</summary>
        public Camera Camera { get; set; }

        /// <summary>Adds an item at the end of the scene.</summary>
        public void Add(Item item)
        {
            lock (items)
                items.Add(item);
        }

        /// <summary>Removes an item from the scene.</summary>
        public void Remove(Item item)
        {
            lock (items)
                items.Remove(item);
        }

        /// <summary>Updates every item, in order.</summary>
        public virtual void Update()
        {
            foreach (Item item in Snapshot())
                item.Update();
        }

        /// <summary>Renders every item, in order.</summary>
        public void Render()
        {
            foreach (Item item in Snapshot())
                item.Render();
        }

        /// <summary>Disposes and drops every item; a second call does nothing more.</summary>
        public virtual void Dispose()
        {
            foreach (Item item in Snapshot())
                item.Dispose();
            lock (items)
                items.Clear();
            Camera = null;
        }

        /// <summary>A copy of the item list, so items may be added or removed meanwhile.</summary>
        private Item[] Snapshot()
        {
            lock (items)
                return items.ToArray();
        }
    }
}
