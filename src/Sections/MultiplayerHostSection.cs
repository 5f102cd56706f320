/*
 * Host setup screen for a multiplayer session. The constructor locates six selectors in the layout
 * by id and fills them with options. Each selector is preselected from the saved
 * MultiplayerOptions. Continue copies the chosen values back into GameConfig and saves them, then
 * asks Multiplayer to set up the session with the stored host mode. The screen moves on to car
 * select only if setup returns true. The back button, pad Back, B or Escape return to mode
 * selection.
 */
using System;
using Barrage.Global;
using Barrage.Input;
using Barrage.Language;
using Barrage.NewGUI;
using Barrage.NewGUI.Elements;
using LittleRacers.Config;
using LittleRacers.GUI;
using LittleRacers.Logic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace LittleRacers.Sections
{
    class MultiplayerHostSection : GUISection
    {
        public override int Id
        {
            get
            {
                return (int)GameState.MultiplayerHost;
            }
        }

        /// <summary>
        /// These fields are assigned by the Fill methods during construction and read back in
        /// ContinueButtonClick.
        /// </summary>
        GUISelector lapSelector;
        GUISelector raceSelector;
        GUISelector classSelector;
        GUISelector gridSelector;
        GUISelector playerSelector;
        GUISelector handicapSelector;

        /// <summary>
        /// Passed unchanged to Multiplayer.SetupMultiplayer when continuing.
        /// </summary>
        HostMode hostMode;

        public MultiplayerHostSection(HostMode hostMode)
            : base("MultiplayerHost")
        {
            this.hostMode = hostMode;

            // The same ids are unregistered in Dispose.
            RegisterButtonEvent("CONTINUE", new GUIButtonHandler(ContinueButtonClick));
            RegisterButtonEvent("BACK", new GUIButtonHandler(BackButtonClick));
            FillPlayers();
            FillLaps();
            FillRaces();
            FillCarClasses();
            FillGrid();
            FillHandicap();
        }

        private void FillPlayers()
        {
            playerSelector = ((GUISelector)Layout.Elements["PLAYER_NUMBER"]);
            // Options start one above the number of local players; for example, with 2 local
            // players the choices are 3 to 12.
            for (int i = RaceLoader.PlayerIndices.Count + 1; i <= 12; ++i)
            {
                playerSelector.addOption(i, i.ToString());
            }

            playerSelector.CurrentOption = GameConfig.MultiplayerOptions.players;
        }

        private void FillHandicap()
        {
            handicapSelector = ((GUISelector)Layout.Elements["HANDICAP_SELECT"]);
            // Option 1 stands for handicap on; ContinueButtonClick compares against 1 to produce
            // the bool.
            handicapSelector.addOption(0, LanguageManager.Texts["HANDICAP_OFF"]);
            handicapSelector.addOption(1, LanguageManager.Texts["HANDICAP_ON"]);
            handicapSelector.CurrentOption = GameConfig.MultiplayerOptions.handicap;
        }

        private void FillGrid()
        {
            gridSelector = ((GUISelector)Layout.Elements["GRID_SELECT"]);
            // Enum values serve as option values so the chosen option can be cast straight back to
            // GridPosition.
            gridSelector.addOption((int)GridPosition.Random, LanguageManager.Texts["GRID_RANDOM"]);
            gridSelector.addOption((int)GridPosition.Score, LanguageManager.Texts["GRID_SCORE"]);
            gridSelector.addOption((int)GridPosition.InvScore, LanguageManager.Texts["GRID_INVSCORE"]);
            gridSelector.CurrentOption = GameConfig.MultiplayerOptions.grid;
        }

        private void FillCarClasses()
        {
            classSelector = ((GUISelector)Layout.Elements["CLASS_SELECT"]);
            // UNKNOWN stands for any class and is passed on as-is when cast to CarClass in
            // ContinueButtonClick.
            classSelector.addOption((int)CarClass.UNKNOWN, LanguageManager.Texts["CLASS_ANY"]);
            classSelector.addOption((int)CarClass.Light, CarClass.Light.ToString());
            classSelector.addOption((int)CarClass.Medium, CarClass.Medium.ToString());
            classSelector.addOption((int)CarClass.Heavy, CarClass.Heavy.ToString());
            classSelector.addOption((int)CarClass.BasicProto, CarClass.BasicProto.ToString());
            classSelector.addOption((int)CarClass.AdvancedProto, CarClass.AdvancedProto.ToString());
            classSelector.addOption((int)CarClass.Classic, CarClass.Classic.ToString());
            classSelector.addOption((int)CarClass.TruckRally, CarClass.TruckRally.ToString());
            classSelector.addOption((int)CarClass.Formula, CarClass.Formula.ToString());
            classSelector.CurrentOption = GameConfig.MultiplayerOptions.carClass;
        }

        private void FillLaps()
        {
            lapSelector = ((GUISelector)Layout.Elements["LAP_NUMBER"]);
            // Laps and race counts each offer 1 to 100.
            for (int i = 1; i <= 100; ++i)
            {
                lapSelector.addOption(i, i.ToString());
            }

            lapSelector.CurrentOption = GameConfig.MultiplayerOptions.laps;
        }

        private void FillRaces()
        {
            raceSelector = ((GUISelector)Layout.Elements["RACE_NUMBER"]);
            for (int i = 1; i <= 100; ++i)
            {
                raceSelector.addOption(i, i.ToString());
            }

            raceSelector.CurrentOption = GameConfig.MultiplayerOptions.races;
        }

        public void BackButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            Engine.Game.NextGameSectionId = (int)GameState.MultiplayerModeSelect;
        }

        public void ContinueButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            // The selected option value is the enum's integer, so the cast recovers the class,
            // including UNKNOWN for any.
            CarClass carClass = (CarClass)classSelector.CurrentOption;

            // The MultiplayerOptions constructor takes races, grid, laps, class, players and
            // handicap in that order, unlike the argument order of SetupMultiplayer below.
            GameConfig.MultiplayerOptions = new MultiplayerOptions(raceSelector.CurrentOption,
                gridSelector.CurrentOption,
                lapSelector.CurrentOption,
                classSelector.CurrentOption,
                playerSelector.CurrentOption,
                handicapSelector.CurrentOption);

            // Settings are saved before setup is attempted, so they persist even when setup fails
            // and the section stays put.
            GameConfig.SaveConfig();

            // Handicap option 1 means on; the section only moves to car select when setup
            // reports success.
            if (Multiplayer.SetupMultiplayer(hostMode, playerSelector.CurrentOption, carClass, raceSelector.CurrentOption, lapSelector.CurrentOption, (GridPosition)gridSelector.CurrentOption, handicapSelector.CurrentOption == 1))
            {
                Engine.Game.NextGameSectionId = (int)GameState.CarSelect;
            }
        }

        public override void Dispose()
        {
            UnRegisterButtonEvent("BACK", new GUIButtonHandler(BackButtonClick));
            UnRegisterButtonEvent("CONTINUE", new GUIButtonHandler(ContinueButtonClick));
            base.Dispose();
        }

        public override void MainLoop()
        {
            foreach (SignedInGamer player in Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers)
            {
                // Presence mode is set every frame for each signed-in gamer.
                player.Presence.PresenceMode = GamerPresenceMode.SettingUpMatch;
            }

            // pi starts as PlayerIndex.One and is passed by ref to the pad checks. If only the
            // Escape key fires, it stays One.
            PlayerIndex pi = PlayerIndex.One;
            if (!Guide.IsVisible)
            {
                // This screen reads no forward input here; continuing happens only through the
                // registered CONTINUE button.
                if (Gamepad.AnyButtonPressed(Buttons.Back, ref pi) ||
                    Gamepad.AnyButtonReleased(Buttons.B, ref pi) ||
                    Keyboard.Instance.KeyReleased(Keys.Escape))
                {
                    BackButtonClick("", pi);
                }
            }

            base.MainLoop();
        }
    }
}
