/*
 * Picks one localized loading tip when the element is built, using the key "TIPS_" plus a random
 * number bounded by TIPS_COUNT, and passes drawing to the game drawer.
 */
using Barrage.NewGUI;
using Barrage.Global;
using Barrage.Language;

namespace LittleRacers.GUI
{
	internal class LRGUILoadingTip : GUIElement
	{
		public const int TIPS_COUNT = 52;
		public string Text;
		
		public LRGUILoadingTip(GUILayout layout) : base (layout)
		{
			FastRandom rand = new FastRandom();
			int tipId = rand.Next(TIPS_COUNT);
			Text = LanguageManager.Texts["TIPS_" + tipId];
		}
		
		public override void Draw(IGUIElementDrawer drawer)
		{
			((ILRGUIElementDrawer) drawer).Draw(this);
		}
	}
}
