/*
 * GUI element that holds an error text and a visibility flag, and hands drawing to the game's own
 * drawer interface by casting the drawer it is given.
 */
namespace LittleRacers.GUI
{
    using Barrage.NewGUI;

    internal class LRGUIErrorMessage : GUIElement
    {
        public string Text;
        
        private bool visible = true;

        public LRGUIErrorMessage(GUILayout layout) : base(layout)
        {
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        public override void Draw(IGUIElementDrawer drawer)
        {
            ((ILRGUIElementDrawer)drawer).Draw(this);
        }
    }
}
