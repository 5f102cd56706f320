/*
 * Holds the credits for a GUI element as a list of CreditsStruct entries, each pairing a section
 * title with its names, and passes drawing to the game-specific drawer.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Barrage.Global;
using Barrage.Language;
using Barrage.NewGUI;
using LittleRacers.Config;

namespace LittleRacers.GUI
{
	public struct CreditsStruct
	{
		public string Title;
		public List<string> People;
		
		/// <summary>
		/// This constructor creates the empty People list; a default CreditsStruct has People null.
		/// </summary>
		public CreditsStruct(string title)
		{
			Title = title;
			People = new List<string>();
		}
	}
	
	internal class LRGUICredits : GUIElement
	{
		public List<CreditsStruct> Credits = new List<CreditsStruct>();

		public LRGUICredits(GUILayout layout) : base(layout)
		{
		}
		
		public override void Draw(IGUIElementDrawer drawer)
		{
			((ILRGUIElementDrawer) drawer).Draw(this);
		}
	}
}
