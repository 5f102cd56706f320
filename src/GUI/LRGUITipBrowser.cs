using Barrage.NewGUI;
using Barrage.Global;
using Barrage.Language;

namespace LittleRacers.GUI
{
    class LRGUITipBrowser : GUIElement
    {
        int currentTip;
        public LRGUITipBrowser(GUILayout layout)
            : base(layout)
        {
            FastRandom r = new FastRandom();
            // Tip keys run TIPS_0 to TIPS_51. The count 52 must match in both places.
            currentTip = r.Next(52);
        }

        public string Text 
        {
            get { return LanguageManager.Texts["TIPS_" + currentTip]; }
        }

        public void NextTip()
        {
            // Wraps from 51 back to 0.
            currentTip = (currentTip + 1) % 52;
        }

        public override void Draw(Barrage.NewGUI.IGUIElementDrawer drawer)
        {
            ((ILRGUIElementDrawer)drawer).Draw(this);
        }
    }
}
