/*
 * Custom race setup screen. The constructor registers the SELECT and BACK buttons, looks up six
 * selectors in the layout by element id, fills their options and restores each choice from
 * GameConfig.CustomRaceOptions. Select writes track, laps, class, handicap and AI cars into the
 * static RaceLoader, saves the raw selector values to the config and requests car select; Back
 * opens player select for the pressing player. The two Random choices resolve at different times:
 * the track is drawn once when the section is built, and the class is drawn when Select is
 * pressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
using LittleRacers.GUI;
using LittleRacers.Logic;
using LittleRacers.Config;
using Keyboard = Barrage.Input.Keyboard;

namespace LittleRacers.Sections
{
    class TrackSelectSection : GUISection
    {
        /// <summary>
        /// The layout owns these selectors; the fields only cache the lookups by element id.
        /// </summary>
        GUISelector trackSelector, lapSelector, classSelector, iaSelector, handicapSelector, iaDifficulty;

        /// <summary>
        /// Drawn once per section instance, so pressing Select more than once keeps the same random
        /// track; it is set even when a specific track ends up chosen.
        /// </summary>
        string randomTrack;

        public override int Id
        {
            get { return (int)GameState.TrackSelect; }
        }

        public TrackSelectSection()
            : base("TrackSelect")
        {
            RegisterButtonEvent("SELECT", SelectButtonClick);
            RegisterButtonEvent("BACK", BackButtonClick);

            FillTracks();
            FillLaps();
            FillCarClasses();
            FillIA();
            FillHandicap();

            // Added last so it receives the track selector after its options are filled.
            Layout.Add(new LRGUISelectedTrack(Layout, trackSelector));
        }

        private void FillCarClasses()
        {
            this.classSelector = (GUISelector)Layout.Elements["CLASS_SELECT"];
            // Option values are the CarClass enum values, so SelectButtonClick casts CurrentOption
            // straight back. UNKNOWN is labeled as any class, and RANDOM is resolved only on
            // Select.
            this.classSelector.addOption((int)CarClass.UNKNOWN, LanguageManager.Texts["CLASS_ANY"]);
            classSelector.addOption((int)CarClass.Light, CarClass.Light.ToString());
            classSelector.addOption((int)CarClass.Medium, CarClass.Medium.ToString());
            classSelector.addOption((int)CarClass.Heavy, CarClass.Heavy.ToString());
            classSelector.addOption((int)CarClass.BasicProto, CarClass.BasicProto.ToString());
            classSelector.addOption((int)CarClass.AdvancedProto, CarClass.AdvancedProto.ToString());
            classSelector.addOption((int)CarClass.Classic, CarClass.Classic.ToString());
            classSelector.addOption((int)CarClass.TruckRally, CarClass.TruckRally.ToString());
            classSelector.addOption((int)CarClass.Formula, CarClass.Formula.ToString());
            classSelector.addOption((int)CarClass.RANDOM, LanguageManager.Texts["RANDOM"]);
            classSelector.CurrentOption = GameConfig.CustomRaceOptions.carClass;
        }

        private void FillIA()
        {
            this.iaSelector = (GUISelector)Layout.Elements["IA_NUMBER"];
            // Offers 0 up to the free car slots; for example, if MAX_CARS were 8 with 2 players,
            // the options would be 0 to 6.
            for (int i = 0; i <= RaceLoader.MAX_CARS - RaceLoader.PlayerIndices.Count; i++)
            {
                iaSelector.addOption(i, i.ToString());
            }
            iaSelector.CurrentOption = GameConfig.CustomRaceOptions.iaNumber;

            this.iaDifficulty = (GUISelector)Layout.Elements["IA_DIFFICULTY"];
            // Values are the AIDifficulty enum values, which SelectButtonClick casts back.
            iaDifficulty.addOption((int)AIDifficulty.EASIEST, LanguageManager.Texts["DIFFICULTY_EASIEST"]);
            iaDifficulty.addOption((int)AIDifficulty.EASY, LanguageManager.Texts["DIFFICULTY_EASY"]);
            iaDifficulty.addOption((int)AIDifficulty.MEDIUM, LanguageManager.Texts["DIFFICULTY_MEDIUM"]);
            iaDifficulty.addOption((int)AIDifficulty.HARD, LanguageManager.Texts["DIFFICULTY_HARD"]);
            iaDifficulty.addOption((int)AIDifficulty.HARDEST, LanguageManager.Texts["DIFFICULTY_HARDEST"]);
            iaDifficulty.CurrentOption = GameConfig.CustomRaceOptions.iaDifficulty;
        }

        private void FillHandicap()
        {
            this.handicapSelector = (GUISelector)Layout.Elements["HANDICAP_SELECT"];
            // SelectButtonClick treats only option 1 as enabled.
            this.handicapSelector.addOption(0, LanguageManager.Texts["HANDICAP_OFF"]);
            this.handicapSelector.addOption(1, LanguageManager.Texts["HANDICAP_ON"]);
            this.handicapSelector.CurrentOption = GameConfig.CustomRaceOptions.handicap;
        }

        private void FillLaps()
        {
            this.lapSelector = (GUISelector)Layout.Elements["LAP_NUMBER"];
            // Each option value equals its lap count from 1 to 100, so CurrentOption is used
            // directly as LapNumber.
            for(int i=1; i<=100; i++){
                lapSelector.addOption(i, i.ToString());
            }
            lapSelector.CurrentOption = GameConfig.CustomRaceOptions.laps;
        }

        private void FillTracks()
        {
            this.trackSelector = (GUISelector)Layout.Elements["TRACK_LIST"];
            // Random uses value -1, and real tracks get 0-based values in the order
            // GetAvailableTracks returns them, so the saved track is a list position, not a name.
            trackSelector.addOption(-1, LanguageManager.Texts["RANDOM"]);
            int i = 0;
            List<string> availableTracks = RaceLoader.GetAvailableTracks();
            FastRandom rand = new FastRandom();
            randomTrack = availableTracks[rand.Next(availableTracks.Count)];
            foreach (string track in availableTracks)
            {
                trackSelector.addOption(i++, track);
            }
            trackSelector.CurrentOption = GameConfig.CustomRaceOptions.track;
        }

        public void BackButtonClick(string buttonId, PlayerIndex whoPressed){
            // Creates a new PlayerSelectSection for whoPressed instead of switching by id.
            Engine.Game.NextGameSection = new PlayerSelectSection(whoPressed);
        }

        public void SelectButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            // Race data is reset before any new setting is written, so values from an earlier
            // setup do not remain.
            RaceLoader.ResetData();
            if (trackSelector.CurrentOption == -1)
            {
                RaceLoader.SelectedTrack = randomTrack;
            }
            else
            {
                // Uses the track name string that FillTracks passed to addOption for this option.
                RaceLoader.SelectedTrack = trackSelector.CurrentOptionValue;
            }
            RaceLoader.LapNumber = lapSelector.CurrentOption;
            CarClass carClass;
            if (classSelector.CurrentOption == (int)CarClass.RANDOM)
            {
                carClass = RaceLoader.GetRandomCarClass();
            }
            else
            {
                carClass = (CarClass)classSelector.CurrentOption;
            }
            RaceLoader.SelectedClass = carClass;
            RaceLoader.HandicapEnabled = handicapSelector.CurrentOption == 1;
            RaceLoader.AddIA(iaSelector.CurrentOption, (AIDifficulty)iaDifficulty.CurrentOption);

            // Stores selector values, including -1 and RANDOM, rather than the resolved track or
            // class, so a Random choice is drawn again on the next visit.
            GameConfig.CustomRaceOptions = new TrackSelectOptions(trackSelector.CurrentOption, lapSelector.CurrentOption, classSelector.CurrentOption, iaSelector.CurrentOption, iaDifficulty.CurrentOption, handicapSelector.CurrentOption);
            GameConfig.SaveConfig();

            Engine.Game.NextGameSectionId = (int)GameState.CarSelect;
        }

        public override void MainLoop()
        {
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                gamer.Presence.PresenceMode = GamerPresenceMode.Stage;
            }
            // Stays PlayerIndex.One when Escape on the keyboard triggers the back action.
            PlayerIndex pressedBack = PlayerIndex.One;
            if (!Guide.IsVisible && (Gamepad.AnyButtonPressed(Buttons.Back, ref pressedBack) || Gamepad.AnyButtonReleased(Buttons.B, ref pressedBack) || Keyboard.Instance.KeyReleased(Keys.Escape)))
            {
                this.BackButtonClick("", pressedBack);
            }
            PlayerIndex pressedStart = PlayerIndex.One;
            // Start works as a shortcut for the SELECT button and passes along the pad that
            // pressed it.
            if (!Guide.IsVisible && Gamepad.AnyButtonPressed(Buttons.Start, ref pressedStart))
            {
                this.SelectButtonClick("", pressedStart);
            }
            base.MainLoop();
        }
    }
}
