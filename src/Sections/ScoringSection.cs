/*
 * Shows the score screen for a race handed in by the caller. Continue goes to the main menu and
 * Restart to loading; both are button events registered in the constructor and removed in Dispose.
 * The section owns the race: Dispose disposes it, so nothing may use it afterwards.
 */
using Barrage.NewGUI;
using Barrage.NewGUI.Elements;
using Microsoft.Xna.Framework;
using LittleRacers.GUI;
using LittleRacers.Logic;
using Barrage;
using Barrage.Global;
using Microsoft.Xna.Framework.GamerServices;
using Barrage.Input;

namespace LittleRacers.Sections
{
    class ScoringSection : GUISection
    {
        /// <summary>
        /// Passed to LRGUIScore and disposed together with this section.
        /// </summary>
        Race race;

        public override int Id { get { return (int)GameState.Scores; } }

        public ScoringSection(Race race)
            : base("Scoring")
        {
            this.race = race;

            RegisterButtonEvent("CONTINUE_BUTTON", ContinueButtonClick);
            RegisterButtonEvent("RESTART_BUTTON", RestartButtonClick);

            Layout.Add(new LRGUIScore(race, Layout));
        }

        // Called when the user clicks the Continue button
        public void ContinueButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            Engine.Game.NextGameSectionId = (int)GameState.MainMenu;
        }

        // Called when the user clicks the Restart button
        public void RestartButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            Engine.Game.NextGameSectionId = (int)GameState.Loading;
        }

        public override void Dispose()
        {
            UnRegisterButtonEvent("CONTINUE_BUTTON", ContinueButtonClick);
            UnRegisterButtonEvent("RESTART_BUTTON", RestartButtonClick);
            // Runs whichever button was pressed, Restart included.
            race.Dispose();
            race = null;

            base.Dispose();
        }

        public override void MainLoop()
        {
            foreach (var gamer in SignedInGamer.SignedInGamers)
                gamer.Presence.PresenceMode = GamerPresenceMode.GameOver;
            base.MainLoop();
        }
    }
}
