/*
 * Shows the next championship track as a 400x225 thumbnail with a race counter title. The node is
 * visible only while a GUI item is assigned. On each update it finds the thumbnail texture from
 * the item's CurrentTrack and rebuilds the title from ChampionshipManager.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Barrage.Elements;
using Barrage.Items._2D;
using Barrage.Global;
using Barrage.Textures;
using Barrage.Meshes.Text;
using Barrage.Language;
using Rectangle = Barrage.Items._2D.Rectangle;

using LittleRacers.GUI;
using LittleRacers.Logic;

namespace LittleRacers.Nodes
{
	internal class ChampionshipNextTrackNode : Node
	{
		private const float TEXT_SCALE = 0.9f;
		private const float TEXT_Y = 120;
		
		/// <summary>
		/// A fixed node offset, applied once in the constructor.
		/// </summary>
		private Vector3 Position = new Vector3(320, -200, 0);
		
		private Rectangle trackRectangle;
		private BasicTextBox title;
		private LRGUIChampionshipNextTrack guiItem;
		
		public LRGUIChampionshipNextTrack GUIItem
		{
			set { this.guiItem = value; }
		}
		
		public ChampionshipNextTrackNode()
		{
			motion.Translation = Position;
			
			// Created without a texture; DoUpdate sets it.
			this.trackRectangle = new Rectangle(null, new Vector2(400, 225));
			
			this.title = new BasicTextBox(
				BitmapFontManager.Fonts["GUI"],
				new TextBoxDrawProperties(
		            HorizontalAlignment.Center,
		            new Vector2(400, 80),
					TEXT_SCALE,
					VerticalAlignment.Center,
		            Vector2.Zero
				)
			);
			
			this.title.Motion.Translation = new Vector3(0, TEXT_Y, 0);
			this.title.Text = "";
			
			addElement(this.trackRectangle);
			addElement(this.title);
		}
		
		protected override void DoUpdate()
		{
			this.Visible = this.guiItem != null;
			
			if (this.guiItem != null)
			{
				string textureName = "Tracks/Thumbnails/" + this.guiItem.CurrentTrack;
				Texture2D trackTexture;
				// Takes the texture from TextureManager when it is already there, and otherwise
				// loads it by name.
				if (!TextureManager.TryGetValue(textureName, out trackTexture))
				{
					trackTexture = TextureManager.LoadTexture(textureName, true);
				}
				this.trackRectangle.RectangleMesh.FirstMaterial.Texture = trackTexture;
				
				// The race number shown is ElapsedRaces plus one: with ElapsedRaces 2 and
				// ChampionshipRaces 4, the format gets 3 and 4.
				int currentRace = ChampionshipManager.ElapsedRaces + 1;
				this.title.Text = string.Format(
				                  	LanguageManager.Texts["RACE {0}/{1}"],
				                     currentRace,
				                     ChampionshipManager.ChampionshipRaces
				                 	);
			}
			
			base.DoUpdate();
		}
	}
}
