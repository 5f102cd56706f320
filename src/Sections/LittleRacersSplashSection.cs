/*
 * A splash screen that passes its texture to SplashScreenSection, reports the SplashScreen2 id,
 * and sends the game to the main menu when the base class moves on.
 */
using Barrage.Global;
using Barrage.Sections;
using Barrage.Textures;

namespace LittleRacers.Sections
{
    class LittleRacersSplashSection : SplashScreenSection
    {
        const string LITTLERACERS_TEXTURE = "GUI/LR_Splash";

        public override int Id
        {
            get
            {
                return (int)GameState.SplashScreen2;
            }
        }

        public LittleRacersSplashSection()
            : base(TextureManager.Textures[LITTLERACERS_TEXTURE])
        {
        }


        public override void MainLoop()
        {
            base.MainLoop();
        }

        /// <summary>
        /// Only chooses the next section id; the change itself is left to Engine.Game.
        /// </summary>
        protected override void GoToNextSection()
        {
            Engine.Game.NextGameSectionId = (int)GameState.MainMenu;
        }

        public override void Dispose()
        {
            TextureManager.UnloadTexture("Textures/GUI/LR_Splash");
            base.Dispose();
        }
    }
}
