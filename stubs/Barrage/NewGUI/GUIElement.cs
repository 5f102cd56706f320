// Stand-in for the Barrage engine's GUI: the element base class and the drawer interfaces.
using Microsoft.Xna.Framework;
using Barrage.NewGUI.Elements;

namespace Barrage.NewGUI
{
    /// <summary>Runs when a GUI button is pressed.</summary>
    public delegate void GUIButtonHandler(string buttonId, PlayerIndex whoPressed);

    /// <summary>
    /// Draws the engine's own elements; the game's drawer extends it with its elements.
    /// </summary>
    public interface IGUIElementDrawer
    {
        void Draw(GUIButton button);
        void Draw(GUISelector selector);
        void Draw(GUITitle title);
        void Draw(GUIBackground background);
        void Draw(GUITagIcon tagIcon);
    }

    /// <summary>
    /// Draws a whole layout and is told when the player moves or presses.
    /// </summary>
    public interface IGUILayoutDrawer
    {
        string Name { get; }
        void Render(GUILayout layout);
        void InteractedWithItem(PlayerIndex whoPressed);
        void SelectedItemChanged();
    }

    /// <summary>
    /// The registered layout drawers; layouts are drawn with the last one added.
    /// </summary>
    public static class GUILayoutDrawersLibrary
    {
        internal static IGUILayoutDrawer Current { get; private set; }

        public static void AddTemplate(IGUILayoutDrawer drawer)
        {
            Current = drawer;
        }
    }

    /// <summary>
    /// An element of a layout: updated each frame and drawn by the layout's drawer.
    /// </summary>
    public abstract class GUIElement
    {
        protected GUIElement(GUILayout layout)
        {
            Layout = layout;
        }

        internal GUILayout Layout { get; private set; }

        /// <summary>The id the layout file gives it, or null.</summary>
        internal string Id { get; set; }

        public abstract void Draw(IGUIElementDrawer drawer);

        public virtual void Update()
        {
        }

        /// <summary>
        /// The engine keyboard, found before any imported Keyboard type.
        /// </summary>
        protected static class Keyboard
        {
            public static Barrage.Input.Keyboard Instance
            {
                get { return Barrage.Input.Keyboard.Instance; }
            }
        }
    }
}
