using Barrage.NewGUI;

namespace LittleRacers.GUI
{
    /// <summary>
    /// Carries the current profile rule from the section to its drawer.
    /// </summary>
    class LRGUIPlayerSelectType : GUIElement
    {
        PlayerTypes playerTypes;

        public LRGUIPlayerSelectType(GUILayout layout, PlayerTypes playerType)
            : base(layout)
        {
            playerTypes = playerType;
        }

        public PlayerTypes PlayerType
        {
            get { return playerTypes; }
            set { playerTypes = value; }
        }

        /// <summary>
        /// The drawer must implement ILRGUIElementDrawer. If it does not, the cast gives null and
        /// the call throws.
        /// </summary>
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
