using Barrage.NewGUI;
using Barrage.Language;
using LittleRacers.Logic;
using Barrage;

namespace LittleRacers.GUI
{
    class LRGUILobbyTimeLeft : LRGUITimeLeft
    {
        public LRGUILobbyTimeLeft(GUILayout layout):
            base(layout, 5000)
        {
        }

        public override void Update()
        {
            // The 5000 ms countdown runs only while everyone in the session is ready.
            setActive(Multiplayer.EveryoneReady);
            base.Update();
        }
    }
}
