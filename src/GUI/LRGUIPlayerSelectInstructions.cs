/*
 * A GUI element with no content of its own; all of its drawing is delegated to the drawer cast to
 * ILRGUIElementDrawer.
 */
using Barrage.NewGUI;

namespace LittleRacers.GUI
{
    class LRGUIPlayerSelectInstructions : GUIElement
    {
        public LRGUIPlayerSelectInstructions(GUILayout layout)
            : base(layout)
        {

        }

        public override void Draw(IGUIElementDrawer drawer)
        {
            ((ILRGUIElementDrawer)drawer).Draw(this);
        }
    }
}
