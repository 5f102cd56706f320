using Microsoft.Xna.Framework;

namespace LittleRacers.Logic
{
    /// <summary>
    /// The car of a local player, on a pad.
    /// </summary>
    public class PlayerCarSelection : CarSelection
    {
        public PlayerCarSelection(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }

        private PlayerIndex playerIndex;
        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }
    }
}
