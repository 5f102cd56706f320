/*
 * Runs the car selection screen: one selector per player index that RaceLoader reports, an
 * instruction line, and a timer watching those selectors. Each MainLoop call sets presence and
 * sends the Back button to the screen the current game mode came from. Once the timer reports
 * Finished, it turns every selector's choice into a PlayerCarSelection, stores it, saves colours,
 * and chooses loading or the multiplayer lobby. If Back and the timeout land in the same call, the
 * timeout's assignment to NextGameSectionId comes later and wins.
 */
using System.Collections.Generic;
using Barrage.Elements;
using Barrage.Global;
using Barrage.Items;
using Barrage.NewGUI;
using LittleRacers.GUI;
using LittleRacers.Items;
using LittleRacers.Nodes;
using Microsoft.Xna.Framework;
using Barrage.Input;
using Microsoft.Xna.Framework.Input;
using Barrage.Meshes;
using LittleRacers.Logic;
using LittleRacers.Config;
using Microsoft.Xna.Framework.GamerServices;

namespace LittleRacers.Sections
{
    class CarSelectSection : GUISection
    {
        /// <summary>
        /// The same list the timer receives, so the timer and the timeout loop see the same
        /// selectors.
        /// </summary>
        List<LRGUICarSelect> carSelect;
        LRGUITimeLeft timeLeft;

        public override int Id { get { return (int)GameState.CarSelect; } }

        public CarSelectSection() :
            base("CarSelect")
        {
            // Create car select gui for each player
            carSelect = new List<LRGUICarSelect>();
            LRGUICarSelect cs;
            foreach (PlayerIndex player in RaceLoader.PlayerIndices)
            {
                cs = new LRGUICarSelect(Layout, player);
                carSelect.Add(cs);
                Layout.Add(cs);
            }

            // Add instruction line
            Layout.Add(new LRGUICarSelectInstructions(Layout));

            // Add timer
            timeLeft = new LRGUICarSelectTimeLeft(Layout, carSelect);
            Layout.Add(timeLeft);
        }

        public override void MainLoop()
        {
            foreach (var gamer in SignedInGamer.SignedInGamers)
                gamer.Presence.PresenceMode = GamerPresenceMode.SettingUpMatch;
            
            // Back to the race setup
            if (!Guide.IsVisible && Gamepad.AnyButtonPressed(Buttons.Back))
            {
                // Each mode returns to the screen it came from; leaving multiplayer ends any
                // active session first.
                switch (RaceLoader.GameMode)
                {
                    case GameMode.Championship:
                        Engine.Game.NextGameSectionId = (int)GameState.StartChampionship;
                        break;

                    case GameMode.Multiplayer:
                        if (Multiplayer.Active)
                            Multiplayer.Dispose();
                        Engine.Game.NextGameSectionId = (int)GameState.MultiplayerModeSelect;
                        break;
                    default:
                        Engine.Game.NextGameSectionId = (int)GameState.TrackSelect;
                        break;
                }
            }

            // Selection timeout
            if (timeLeft.Finished)
            {
                // Create a PlayerCarSelection for each player.
                // Cars are all ready
                foreach (LRGUICarSelect c in carSelect)
                {
                    // Built from the selector's final values; the timer has finished, so each
                    // player's current choice is taken as final.
                    PlayerCarSelection carSelection = new PlayerCarSelection(c.PlayerIndex)
                    {
                        CarName = c.CarName,
                        PrimaryColor = c.PrimaryColor,
                        SecondaryColor = c.SecondaryColor,
                        Pattern = c.Pattern
                    };

                    // Add it
                    if (RaceLoader.GameMode == GameMode.Championship || RaceLoader.GameMode == GameMode.Multiplayer)
                        ChampionshipManager.SetPlayerSelection(carSelection);
                    else
                        RaceLoader.SelectedCars.Add(carSelection);

                    // Save the config.
                    CarColors.SetColor(c.PlayerIndex, c.ColorConfiguration);

                }
                // Saved once, after every player's colours are set.
                GameConfig.SaveConfig();

                // Move on to the race.
                if (RaceLoader.GameMode != GameMode.Multiplayer)
                    Engine.Game.NextGameSectionId = (int)GameState.Loading;
                else
                {
                    // Called only after the loop has stored each player's selection, and sent
                    // before switching to the lobby.
                    Multiplayer.SetSelectedCars();
                    Multiplayer.SendSelectedCars();
                    Engine.Game.NextGameSectionId = (int)GameState.Lobby; // Go to multiplayer lobby.
                }
            }

            base.MainLoop();
        }
    }
}
