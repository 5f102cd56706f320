/*
 * Shows the championship standings after a race. While the championship is still running, it also
 * shows the upcoming track. The continue button leads to the main menu once ChampionshipManager
 * reports the championship over; otherwise it leads to loading. The section takes the race it is
 * given, hands it to the score panel, and disposes it itself.
 */
using Barrage.Input;
using Barrage.NewGUI;
using Barrage.NewGUI.Elements;
using LittleRacers.GUI;
using LittleRacers.Logic;
using Microsoft.Xna.Framework.GamerServices;

namespace LittleRacers.Sections
{
    class ChampionshipScoringSection : GUISection
    {
        Race race;

        public override int Id
        {
            get
            {
                return (int)GameState.ChampionshipScores;
            }
        }

        public ChampionshipScoringSection(Race race)
            : base("ChampionshipScoring")
        {
            this.race = race;

            RegisterButtonEvent("CONTINUE_BUTTON", new GUIButtonHandler(ContinueButtonClick));

            Layout.Add(new LRGUIChampionshipScore(race, Layout));
            // The next-track panel is added only while the championship continues, matching the
            // Loading branch in ContinueButtonClick.
            if (!ChampionshipManager.IsOver)
            {
                Layout.Add(new LRGUIChampionshipNextTrack(Layout));
            }
        }

        public void ContinueButtonClick(string buttonId, Microsoft.Xna.Framework.PlayerIndex whoPressed)
        {
            if (ChampionshipManager.IsOver)
            {
                Barrage.Global.Engine.Game.NextGameSectionId = (int)GameState.MainMenu;
            }
            else
            {
                Barrage.Global.Engine.Game.NextGameSectionId = (int)GameState.Loading;
            }
        }

        public override void Dispose()
        {
            UnRegisterButtonEvent("CONTINUE_BUTTON", new GUIButtonHandler(ContinueButtonClick));

            // The race is disposed here, so nothing may use it after this section is disposed.
            race.Dispose();
            race = null;

            base.Dispose();
        }

        public override void MainLoop()
        {
            // Presence is rewritten every frame for each signed-in gamer to mark them as at a
            // menu.
            foreach (SignedInGamer player in Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers)
            {
                player.Presence.PresenceMode = GamerPresenceMode.AtMenu;
            }

            base.MainLoop();
        }
    }
}
