/*
 * Splash screen that gives the base splash section the texture stored under GUI/Lorrevia and
 * requests SplashScreen2 once the base calls GoToNextSection. Dispose asks TextureManager to
 * unload Textures/GUI/Lorrevia before the base disposal.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Barrage.Global;
using Barrage;
using Barrage.Input;
using Barrage.NewGUI;
using Barrage.NewGUI.Elements;
using Barrage.Language;
using Barrage.Textures;
using Barrage.Items;
using Barrage.Sections;
using LittleRacers.GUI;

namespace LittleRacers.Sections
{
    class LorreviaSplashSection : SplashScreenSection
    {
        private const string ALTARIX_TEXTURE = "GUI/Lorrevia";

        public override int Id
        {
            get
            {
                return (int)GameState.SplashScreen1;
            }
        }

        public LorreviaSplashSection()
            : base(TextureManager.Textures[ALTARIX_TEXTURE])
        {
        }

        public override void MainLoop()
        {
            base.MainLoop();
        }

        /// <summary>
        /// Only sets the next section id; the switch itself is left to the game.
        /// </summary>
        protected override void GoToNextSection()
        {
            Engine.Game.NextGameSectionId = (int)GameState.SplashScreen2;
        }

        public override void Dispose()
        {
            TextureManager.UnloadTexture("Textures/GUI/Lorrevia");
            base.Dispose();
        }
    }
}
