/*
 * Championship setup menu. It fills layout selectors for laps, races, car class, grid order,
 * handicap, AI car count and AI difficulty, and preselects the values stored in
 * GameConfig.ChampionshipOptions. Continue resolves a random class, sets up the championship,
 * saves the choices and moves to car selection. Back, the gamepad Back or B button, or Escape
 * returns to player selection.
 */
using Barrage.NewGUI;
using Barrage.NewGUI.Elements;
using Microsoft.Xna.Framework;
using Barrage.Global;
using Barrage;
using Barrage.Language;
using LittleRacers.Logic;
using Microsoft.Xna.Framework.Input;
using LittleRacers.Config;
using Barrage.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace LittleRacers.Sections
{
    class StartChampionshipSection : GUISection
    {
        /// <summary>
        /// Each selector is looked up in the layout by element id during construction, and every
        /// cast requires that id to name a GUISelector.
        /// </summary>
        GUISelector lapSelector;
        GUISelector raceSelector;
        GUISelector classSelector;
        GUISelector gridSelector;
        GUISelector handicapSelector;
        GUISelector iaSelector;
        GUISelector iaDifficulty;

        public override int Id
        {
            get { return (int)GameState.StartChampionship; }
        }

        public StartChampionshipSection()
            : base("StartChampionship")
        {
            // Both handlers are unregistered in Dispose under the same ids.
            RegisterButtonEvent("CONTINUE", ContinueButtonClick);
            RegisterButtonEvent("BACK", BackButtonClick);

            FillLaps();
            FillRaces();
            FillCarClasses();
            FillGrid();
            FillHandicap();
            FillIA();
        }

        private void FillIA()
        {
            iaSelector = (GUISelector)Layout.Elements["IA_NUMBER"];
			// The AI count runs from 0 up to the free slots: with MAX_CARS = 8 and two joined
			// players, the options are 0 to 6.
			for (int i = 0; i <= RaceLoader.MAX_CARS - RaceLoader.PlayerIndices.Count; i++)
			{
				iaSelector.addOption(i, i.ToString());
			}
			// Unlike the other selectors, the AI count is not restored from the saved options and
			// always starts at zero.
			iaSelector.CurrentOption = 0;

            iaDifficulty = (GUISelector)Layout.Elements["IA_DIFFICULTY"];
            iaDifficulty.addOption((int)AIDifficulty.EASIEST, LanguageManager.Texts["DIFFICULTY_EASIEST"]);
            iaDifficulty.addOption((int)AIDifficulty.EASY, LanguageManager.Texts["DIFFICULTY_EASY"]);
            iaDifficulty.addOption((int)AIDifficulty.MEDIUM, LanguageManager.Texts["DIFFICULTY_MEDIUM"]);
            iaDifficulty.addOption((int)AIDifficulty.HARD, LanguageManager.Texts["DIFFICULTY_HARD"]);
            iaDifficulty.addOption((int)AIDifficulty.HARDEST, LanguageManager.Texts["DIFFICULTY_HARDEST"]);
            // Option values are the AIDifficulty enum values, so the saved int selects the
            // matching option, and ContinueButtonClick casts it straight back.
            iaDifficulty.CurrentOption = GameConfig.ChampionshipOptions.iaDifficulty;
        }

        private void FillHandicap()
        {
            handicapSelector = (GUISelector) Layout.Elements["HANDICAP_SELECT"];
            handicapSelector.addOption(0, LanguageManager.Texts["HANDICAP_OFF"]);
            // Handicap is kept as 0 or 1 and turned into a bool only when the championship is set
            // up.
            handicapSelector.addOption(1, LanguageManager.Texts["HANDICAP_ON"]);
            handicapSelector.CurrentOption = GameConfig.ChampionshipOptions.handicap;
        }

        private void FillGrid()
        {
            gridSelector = (GUISelector)Layout.Elements["GRID_SELECT"];
            gridSelector.addOption((int)GridPosition.Random, LanguageManager.Texts["GRID_RANDOM"]);
            gridSelector.addOption((int)GridPosition.Score, LanguageManager.Texts["GRID_SCORE"]);
            gridSelector.addOption((int)GridPosition.InvScore, LanguageManager.Texts["GRID_INVSCORE"]);
            gridSelector.CurrentOption = GameConfig.ChampionshipOptions.grid;
        }

        private void FillCarClasses()
        {
            classSelector = (GUISelector)Layout.Elements["CLASS_SELECT"];
            // UNKNOWN serves as the any-class option, and RANDOM is a placeholder resolved to a
            // real class on Continue.
            classSelector.addOption((int)CarClass.UNKNOWN, LanguageManager.Texts["CLASS_ANY"]);
            classSelector.addOption((int)CarClass.Light, CarClass.Light.ToString());
            classSelector.addOption((int)CarClass.Medium, CarClass.Medium.ToString());
            classSelector.addOption((int)CarClass.Heavy, CarClass.Heavy.ToString());
            classSelector.addOption((int)CarClass.BasicProto, CarClass.BasicProto.ToString());
            classSelector.addOption((int)CarClass.AdvancedProto, CarClass.AdvancedProto.ToString());
            classSelector.addOption((int)CarClass.Classic, CarClass.Classic.ToString());
            classSelector.addOption((int)CarClass.TruckRally, CarClass.TruckRally.ToString());
            classSelector.addOption((int)CarClass.Formula, CarClass.Formula.ToString());
            classSelector.addOption((int)CarClass.RANDOM, LanguageManager.Texts["RANDOM"]);
            classSelector.CurrentOption = GameConfig.ChampionshipOptions.carClass;
        }

        private void FillLaps()
        {
            lapSelector = (GUISelector)Layout.Elements["LAP_NUMBER"];
            // Option values equal the number shown, 1 to 100, so CurrentOption is the lap count
            // itself; races use the same scheme.
            for (int i = 1; i <= 100; i++)
            {
                lapSelector.addOption(i, i.ToString());
            }
            lapSelector.CurrentOption = GameConfig.ChampionshipOptions.laps;
        }

        private void FillRaces()
        {
            raceSelector = (GUISelector)Layout.Elements["RACE_NUMBER"];
            for (int i = 1; i <= 100; i++)
            {
                raceSelector.addOption(i, i.ToString());
            }
            raceSelector.CurrentOption = GameConfig.ChampionshipOptions.races;
        }

        public void BackButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            Engine.Game.NextGameSection = new PlayerSelectSection(whoPressed);
        }

        public void ContinueButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            CarClass carClass;
            // RANDOM is replaced here by a class from RaceLoader, so the championship gets a
            // concrete class while the saved options keep RANDOM for the next visit.
            if (classSelector.CurrentOption == (int)CarClass.RANDOM)
            {
                carClass = RaceLoader.GetRandomCarClass();
            }
            else
            {
                carClass = (CarClass)classSelector.CurrentOption;
            }

            ChampionshipManager.SetupChampionship(carClass, raceSelector.CurrentOption, 
                lapSelector.CurrentOption, (GridPosition)gridSelector.CurrentOption,
                handicapSelector.CurrentOption == 1, iaSelector.CurrentOption, 
                (AIDifficulty)iaDifficulty.CurrentOption);

			// The constructor takes races, grid, laps, class, AI count, difficulty and handicap,
			// an order that differs from SetupChampionship's; mixing them up would store values in
			// the wrong fields.
			GameConfig.ChampionshipOptions = new ChampionshipOptions(
				raceSelector.CurrentOption, gridSelector.CurrentOption,
				lapSelector.CurrentOption, classSelector.CurrentOption,
				iaSelector.CurrentOption, iaDifficulty.CurrentOption,
				handicapSelector.CurrentOption);
			// Saved before switching section, so the choices are preselected the next time this
			// menu opens.
			GameConfig.SaveConfig();
            Engine.Game.NextGameSectionId = (int)GameState.CarSelect;
        }

        public override void MainLoop()
        {
            // Every frame, the presence of all signed-in gamers is set to at-menu.
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                gamer.Presence.PresenceMode = GamerPresenceMode.AtMenu;
            }

            PlayerIndex whoPressed = PlayerIndex.One;
            // Back input is ignored while the Guide is visible. Back counts on press but B only on
            // release. whoPressed starts as PlayerIndex.One, which stays in use when no gamepad
            // call sets it, as with Escape.
            if (!Guide.IsVisible &&
                (Gamepad.AnyButtonPressed(Buttons.Back, ref whoPressed) ||
                Gamepad.AnyButtonReleased(Buttons.B, ref whoPressed) ||
                Barrage.Input.Keyboard.Instance.KeyReleased(Keys.Escape)))
            {
                BackButtonClick("", whoPressed);
            }
           
            base.MainLoop();
        }

        #region Dispose
        /// <summary>
        /// Unregisters the same handler and id pairs registered in the constructor before the base
        /// section is disposed.
        /// </summary>
        public override void Dispose()
        {
            UnRegisterButtonEvent("CONTINUE", ContinueButtonClick);
            UnRegisterButtonEvent("BACK", BackButtonClick);

            base.Dispose();
        }
        #endregion
    }
}
