/*
 * Runs the main menu. Named layout buttons are bound to handlers that set RaceLoader.GameMode and
 * choose the next section. The choice is made either by id or by building a PlayerSelectSection
 * for the controller that pressed. Handlers are registered in the constructor and unregistered in
 * Dispose by the same names and delegates. Each loop sets menu presence and removes the purchase
 * button once the game is out of trial mode. After ATTRACT_MODE_TIME of timer time since
 * construction, it sets up an attract-mode quick race and requests the loading section.
 */
namespace LittleRacers.Sections
{
    using System.Collections.Generic;
    using Barrage.Global;
    using Barrage.Meshes;
    using Barrage.Meshes.Text;
    using Barrage.Shaders;
    using Barrage.Textures;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Logic;
    using Barrage.Language;
    using Barrage.Items._2D;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.GamerServices;
    using Barrage.NewGUI;
    using Barrage.NewGUI.Elements;
    using Barrage.Input;

    class MainMenuSection : GUISection
    {
        /// <summary>
        /// Idle threshold measured from when the section was constructed, not from the last input.
        /// </summary>
        const long ATTRACT_MODE_TIME = 45000;

        long startTime;

        public override int Id { get { return (int)GameState.MainMenu; } }

        public MainMenuSection()
            : base("MainMenu")
        {
            RegisterButtonEvent("START_BUTTON", StartButtonClick);
            RegisterButtonEvent("HELP_OPTIONS_BUTTON", HelpOptionsButtonClick);
            RegisterButtonEvent("EXIT_BUTTON", ExitButtonClick);
            RegisterButtonEvent("PURCHASE_BUTTON", PurchaseButtonClick);
            RegisterButtonEvent("QUICK_RACE_BUTTON", QuickRaceButtonClick);
            RegisterButtonEvent("CHAMPIONSHIP_BUTTON", ChampionshipButtonClick);
            RegisterButtonEvent("MULTIPLAYER_BUTTON", MultiplayerButtonClick);

            // Both checks run once here so the first display is correct; CheckPurchaseButton runs
            // again on every loop.
            CheckExtendedButtons();
            CheckPurchaseButton();
            startTime = Timer.DefaultTimer.TotalTime;
        }

        void CheckExtendedButtons()
        {
            if (Guide.IsTrialMode)
            {
            }
        }

        /// <summary>
        /// Out of trial mode, removes the purchase button and its handler. Once the button is gone,
        /// TryGetValue fails, so later calls do nothing.
        /// </summary>
        void CheckPurchaseButton()
        {
            GUIElement btn;
            if (!Guide.IsTrialMode && Layout.Elements.TryGetValue("PURCHASE_BUTTON", out btn))
            {
                UnRegisterButtonEvent("PURCHASE_BUTTON", PurchaseButtonClick);
                Layout.Remove(btn);
            }
        }


        /// <summary>
        /// Race start, quick race and championship all go through player selection, passing along
        /// the controller that pressed.
        /// </summary>
        public void StartButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            RaceLoader.GameMode = Logic.GameMode.RaceStart;
            Engine.Game.NextGameSection = new PlayerSelectSection(whoPressed);
        }

        public void HelpOptionsButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            Engine.Game.NextGameSectionId = (int)GameState.HelpOptions;
        }

        public void QuickRaceButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            RaceLoader.GameMode = Logic.GameMode.QuickRace;
            Engine.Game.NextGameSection = new PlayerSelectSection(whoPressed);
        }

        /// <summary>
        /// In trial mode, multiplayer goes to the purchase section instead and leaves the game mode
        /// unchanged.
        /// </summary>
        public void MultiplayerButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            if (Guide.IsTrialMode)
            {
                PurchaseButtonClick(buttonId, whoPressed);
                return;
            }
            RaceLoader.GameMode = Logic.GameMode.Multiplayer;
            Engine.Game.NextGameSectionId = (int)GameState.MultiplayerTypeSelect;
        }

        public void ChampionshipButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            RaceLoader.GameMode = Logic.GameMode.Championship;
            Engine.Game.NextGameSection = new PlayerSelectSection(whoPressed);
        }

        /// <summary>
        /// Casts Engine.Game to the game's own class to reach FinishGame.
        /// </summary>
        public void ExitButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            ((LittleRacersGame)Engine.Game).FinishGame();
        }

        public void PurchaseButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            Engine.Game.NextGameSectionId = (int)GameState.Purchase;
        }

        protected override void initScenes()
        {
            base.initScenes();
        }

        protected override void initRenderProcesses()
        {
            base.initRenderProcesses();
        }

        public override void Dispose()
        {
            // Unregisters the same delegates used at registration, including the purchase handler,
            // which CheckPurchaseButton may already have removed.
            UnRegisterButtonEvent("START_BUTTON", StartButtonClick);
            UnRegisterButtonEvent("HELP_OPTIONS_BUTTON", HelpOptionsButtonClick);
            UnRegisterButtonEvent("EXIT_BUTTON", ExitButtonClick);
            UnRegisterButtonEvent("PURCHASE_BUTTON", PurchaseButtonClick);
            UnRegisterButtonEvent("QUICK_RACE_BUTTON", QuickRaceButtonClick);
            UnRegisterButtonEvent("CHAMPIONSHIP_BUTTON", ChampionshipButtonClick);
            UnRegisterButtonEvent("MULTIPLAYER_BUTTON", MultiplayerButtonClick);
            base.Dispose();
        }

        public override void MainLoop()
        {
            // For example, with a startTime of 10000 the switch is requested on the first loop
            // where TotalTime passes 55000. The rest of the loop still runs on that frame.
            if (Timer.DefaultTimer.TotalTime - startTime > ATTRACT_MODE_TIME)
            {
                RaceLoader.GameMode = Logic.GameMode.Attract;
                // The attract race is set up with an empty player index list.
                RaceLoader.PlayerIndices = new List<PlayerIndex>();
                RaceLoader.SetupQuickRace();
                Engine.Game.NextGameSectionId = (int)GameState.Loading;
            }

            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                gamer.Presence.PresenceMode = GamerPresenceMode.AtMenu;

            // Re-checks the trial state on every loop, so the purchase button disappears as soon
            // as the game is no longer in trial mode.
            CheckPurchaseButton();
            base.MainLoop();
        }
    }
}
