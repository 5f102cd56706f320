// Stand-in for the Barrage engine: Node, an item holding child items placed relative to it.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Barrage.Elements
{
    /// <summary>
    /// An item with children: they are placed in its frame and updated, rendered and disposed
    /// with it.
    /// </summary>
    public class Node : Item
    {
        private readonly List<Item> children = new List<Item>();

        /// <summary>Creates an empty node.</summary>
        public Node()
        {
        }

        /// <summary>Adds a child item, placed relative to this node.</summary>
        protected void addElement(Item child)
        {
            if (child == null)
                return;
            children.Add(child);
            child.Motion.Parent = Motion.WorldMatrix;
        }

        /// <summary>Updates the children, in order, in this node's frame.</summary>
        protected override void DoUpdate()
        {
            foreach (Item child in PlacedChildren())
                child.Update();
        }

        /// <summary>Renders the node's own meshes, then the children, in order.</summary>
        protected override void DoRender()
        {
            base.DoRender();
            foreach (Item child in PlacedChildren())
                child.Render();
        }

        /// <summary>Disposes the children and then the node itself.</summary>
        public override void Dispose()
        {
            foreach (Item child in children.ToArray())
                child.Dispose();
            children.Clear();
            base.Dispose();
        }

        /// <summary>Gives every child this node's world matrix as parent; returns a copy.</summary>
        private Item[] PlacedChildren()
        {
            Matrix world = Motion.WorldMatrix;
            Item[] list = children.ToArray();
            foreach (Item child in list)
                child.Motion.Parent = world;
            return list;
        }
    }
}
