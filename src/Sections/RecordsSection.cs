/*
 * Shows stored records filtered by track and car class. The constructor fetches the two selectors
 * from the layout by name, fills them, and only then creates the selected-track panel and the
 * records panel, which both receive the filled selectors. The Back button, Back, B or Escape go to
 * the help menu; the button handler registered in the constructor is removed in Dispose.
 */
using Barrage.Language;
using Barrage.NewGUI;
using Barrage.NewGUI.Elements;
using LittleRacers.GUI;
using LittleRacers.Logic;
using Microsoft.Xna.Framework;
using Barrage.Input;
using Microsoft.Xna.Framework.Input;
using Barrage.Global;
using Microsoft.Xna.Framework.GamerServices;

namespace LittleRacers.Sections
{
    class RecordsSection : GUISection
    {
        /// <summary>
        /// Both are taken from the layout, not created here, and stay null until the Fill methods
        /// run.
        /// </summary>
        GUISelector trackSelector;
        GUISelector classSelector;

        public override int Id { get { return (int)GameState.Records; } }

        public RecordsSection() :
            base("Records")
        {
            RegisterButtonEvent("BACK_BUTTON", BackButtonClick);

            // Must run before the panels below are built, because those take the selector fields.
            FillTracks();
            FillCarClasses();

            var selectedTrack = new LRGUISelectedTrack(Layout, trackSelector);
            selectedTrack.Position = SelectedTrackPosition.Left;
            Layout.Add(selectedTrack);
            Layout.Add(new LRGUIRecords(Layout, trackSelector, classSelector));
        }

        private void FillCarClasses()
        {
            // The cast throws if the element with this name is not a GUISelector.
            this.classSelector = (GUISelector)Layout.Elements["CLASS_SELECTOR"];
            // Option UNKNOWN stands for any class and is chosen by default, so it has to be added
            // before CurrentOption is set to UNKNOWN.
            classSelector.addOption((int)CarClass.UNKNOWN, LanguageManager.Texts["CLASS_ANY"]);
            // Option ids are the enum's int values, and labels are the enum names as written,
            // unlike the localized label for any class.
            classSelector.addOption((int)CarClass.Light, CarClass.Light.ToString());
            classSelector.addOption((int)CarClass.Medium, CarClass.Medium.ToString());
            classSelector.addOption((int)CarClass.Heavy, CarClass.Heavy.ToString());
            classSelector.addOption((int)CarClass.BasicProto, CarClass.BasicProto.ToString());
            classSelector.addOption((int)CarClass.AdvancedProto, CarClass.AdvancedProto.ToString());
            classSelector.addOption((int)CarClass.Classic, CarClass.Classic.ToString());
            classSelector.addOption((int)CarClass.TruckRally, CarClass.TruckRally.ToString());
            classSelector.addOption((int)CarClass.Formula, CarClass.Formula.ToString());
            classSelector.CurrentOption = (int)CarClass.UNKNOWN;
        }
                
        // Get the track list and add a selector option for each
        private void FillTracks()
        {
            trackSelector = (GUISelector)Layout.Elements["TRACK_SELECTOR"];
            // Option ids are positions in the returned list: the first track is 0, the second 1.
            int currentOption = 0;
            foreach (string trackName in RaceLoader.GetAvailableTracks())
                trackSelector.addOption(currentOption++, trackName);
        }

        public void BackButtonClick(string buttonId, PlayerIndex whoPressed)
        {
            Engine.Game.NextGameSectionId = (int)GameState.HelpOptions; // Go back to the help menu
        }

        public override void Dispose()
        {
            // Pairs with the registration in the constructor.
            UnRegisterButtonEvent("BACK_BUTTON", BackButtonClick);

            base.Dispose();
        }

        public override void MainLoop()
        {
            foreach (var gamer in SignedInGamer.SignedInGamers)
                gamer.Presence.PresenceMode = GamerPresenceMode.AtMenu;
            // BackButtonClick ignores both arguments, so whichever player index the calls leave
            // here does not change the result.
            var whoPressed = PlayerIndex.One;
            if (!Guide.IsVisible &&(
                Gamepad.AnyButtonPressed(Buttons.Back, out whoPressed)
                    || Gamepad.AnyButtonReleased(Buttons.B, out whoPressed)
                    || Keyboard.Instance.KeyReleased(Keys.Escape)))
            {
                BackButtonClick("", whoPressed);
            }
            base.MainLoop();
        }
    }
}
