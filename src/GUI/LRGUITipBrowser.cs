/*
 * Shows one localised tip, starting from a random tip index and moving to the next tip when asked.
 * The text key is built from the index, so the index must stay below LRGUILoadingTip.TIPS_COUNT.
 */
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
            // Tip keys run TIPS_0 to TIPS_(TIPS_COUNT - 1), shared with LRGUILoadingTip.TIPS_COUNT.
            currentTip = r.Next(LRGUILoadingTip.TIPS_COUNT);
        }

        public string Text 
        {
            get { return LanguageManager.Texts["TIPS_" + currentTip]; }
        }

        public void NextTip()
        {
            // Wraps from the last tip back to 0.
            currentTip = (currentTip + 1) % LRGUILoadingTip.TIPS_COUNT;
        }

        public override void Draw(Barrage.NewGUI.IGUIElementDrawer drawer)
        {
            ((ILRGUIElementDrawer)drawer).Draw(this);
        }
    }
}
