/*
 * A GUI element that holds a message text and a visibility flag. It hands its drawing to the
 * drawer, which must be an ILRGUIElementDrawer or the cast throws.
 */
using Barrage.NewGUI;

namespace LittleRacers.GUI
{
    class LRGUIMessage : GUIElement
    {
        bool visible = true;

        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
            }
        }

        public string Text;

        public LRGUIMessage(GUILayout layout)
            : base(layout)
        {

        }

        public override void Draw(IGUIElementDrawer drawer)
        {
            ((ILRGUIElementDrawer)drawer).Draw(this);
        }
    }
}
