/*
 * A GUI element with no state of its own; drawing is handed to the drawer cast to
 * ILRGUIElementDrawer, so any drawer given to it must implement that interface.
 */
using Barrage.NewGUI.Elements;
using Barrage.NewGUI;
using Barrage.Meshes.Text;
using Barrage.Language;
using Microsoft.Xna.Framework;
using Barrage;
using LittleRacers.Logic;

namespace LittleRacers.GUI
{
    class LRGUILobbyInstructions : GUIElement
    {
        public LRGUILobbyInstructions(GUILayout layout) : base(layout) { }

        public override void Draw(IGUIElementDrawer drawer)
        {
            ((ILRGUIElementDrawer)drawer).Draw(this);
        }
    }
}
