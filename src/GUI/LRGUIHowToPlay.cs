/*
 * Holds three text strings and three texture names for the game-specific drawer, to which Draw
 * passes the element itself.
 */
using Barrage.NewGUI;

namespace LittleRacers.GUI
{
    class LRGUIHowToPlay : GUIElement
    {
        public LRGUIHowToPlay(GUILayout layout)
            : base(layout) { }

        public string[] Texts = new string[3];
        public string[] Textures = new string[3];

        public override void Draw(IGUIElementDrawer drawer)
        {
            (drawer as ILRGUIElementDrawer).Draw(this);
        }
    }
}
