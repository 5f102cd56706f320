using Barrage.NewGUI;
using Barrage.Language;
using LittleRacers.Logic;
using Barrage;
using LittleRacers.Sections;

namespace LittleRacers.GUI
{
    class LRGUILobbyTimeLeft : LRGUITimeLeft
    {
        public LRGUILobbyTimeLeft(GUILayout layout):
            base(layout, LobbySection.READY_WAIT_TIME)
        {
        }

        public override void Update()
        {
            // The READY_WAIT_TIME countdown runs only while everyone in the session is ready.
            setActive(Multiplayer.EveryoneReady);
            base.Update();
        }
    }
}
