/*
 * A GUI element with no state of its own that hands drawing to the game's drawer and otherwise
 * runs only the base update.
 */
using Barrage.NewGUI;

namespace LittleRacers.GUI
{
    class LRGUISignedPlayers : GUIElement
    {
        public LRGUISignedPlayers(GUILayout layout)
            : base(layout)
        {
        }

        public override void Draw(Barrage.NewGUI.IGUIElementDrawer drawer)
        {
            ((ILRGUIElementDrawer)drawer).Draw(this);
        }

        public override void Update()
        {
            base.Update();
        }
    }
}
