/*
 * Two layout elements for the player-select screens that only pass themselves to the game-specific
 * drawer. The drawer must implement ILRGUIElementDrawer, or the cast yields null and the call
 * throws. The first element carries a PlayerTypes value that can change after construction. The
 * second carries no state.
 */
using Barrage.NewGUI;

namespace LittleRacers.GUI
{
    class LRGUIPlayerSelectType : GUIElement
    {
        PlayerTypes playerType;

        public LRGUIPlayerSelectType(GUILayout layout, PlayerTypes playerType)
            : base(layout)
        {
            this.playerType = playerType;
        }

        public PlayerTypes PlayerType
        {
            get { return playerType; }
            set { playerType = value; }
        }

        public override void Draw(IGUIElementDrawer drawer)
        {
            (drawer as ILRGUIElementDrawer).Draw(this);
        }
    }

    class LRGUILobbyLIVEInstructions : GUIElement
    {
        public LRGUILobbyLIVEInstructions(GUILayout layout)
            : base(layout)
        {
        }

        public override void Draw(IGUIElementDrawer drawer)
        {
            (drawer as ILRGUIElementDrawer).Draw(this);
        }
    }
}
