/*
 * Extends the Barrage GUI drawer interface with one Draw overload per game-specific GUI element
 * type, so an implementing drawer renders each element through overload resolution on its static
 * type. Adding a new element type means adding an overload here and implementing it in every class
 * that implements this interface.
 */
using Barrage.NewGUI;
namespace LittleRacers.GUI
{
    interface ILRGUIElementDrawer : IGUIElementDrawer
    {
        void Draw(LRGUICarSelect carSelect);
        void Draw(LRGUICarSelectInstructions instructions);
        void Draw(LRGUISignedPlayers signedPlayers);
        void Draw(LRGUISelectedTrack selectedTrack);
        void Draw(LRGUITimeLeft timeLeft);
        void Draw(LRGUIHowToPlay howToPlay);
        void Draw(LRGUICredits credits);
        void Draw(LRGUIScore score);
        void Draw(LRGUIChampionshipScore score);
        void Draw(LRGUIMessage message);
        void Draw(LRGUIErrorMessage message);
        void Draw(LRGUIRecords records);
        void Draw(LRGUIChampionshipNextTrack nextTrack);
        void Draw(LRGUIPlayerSelect playerSelect);
        void Draw(LRGUIPlayerSelectInstructions instructions);
        void Draw(LRGUILoadingTip tip);
        void Draw(LRGUILobby lobby);
        void Draw(LRGUILobbyChampionshipTimeLeft championshipTimeLeft);
        void Draw(LRGUILobbyInstructions instructions);
        void Draw(LRGUILobbyHostInstructions instructions);
        void Draw(LRGUILobbyLIVEInstructions instructions);
        void Draw(LRGUIRaceInProgressMessage raceInProgress);
        void Draw(LRGUIFindGames findGames);
        void Draw(LRGUIFindInstructions findInstructions);
        void Draw(LRGUIPlayerSelectType playerSelectType);
        void Draw(LRGUITipBrowser tipBrowser);
    }
}
