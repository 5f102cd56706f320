/*
 * Stateless GUI element whose Draw casts the drawer to ILRGUIElementDrawer and passes itself to
 * the matching overload.
 */
using Barrage.NewGUI;

namespace LittleRacers.GUI
{
    class LRGUIFindInstructions : GUIElement
    {
        public LRGUIFindInstructions(GUILayout layout)
            : base(layout) { }

        public override void Draw(IGUIElementDrawer drawer)
        {
            (drawer as ILRGUIElementDrawer).Draw(this);
        }
    }
}
