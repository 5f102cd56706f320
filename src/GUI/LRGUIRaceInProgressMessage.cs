/*
 * A GUI element with no state of its own, whose drawing is handed to the drawer after casting it
 * to ILRGUIElementDrawer.
 */
using Barrage.NewGUI;
using Barrage.NewGUI.Elements;


namespace LittleRacers.GUI
{
    class LRGUIRaceInProgressMessage : GUIElement
    {
        public LRGUIRaceInProgressMessage(GUILayout layout) : base(layout)
        {

        }

        public override void Draw(IGUIElementDrawer drawer)
        {
            ((ILRGUIElementDrawer)drawer).Draw(this);
        }
    }
}
