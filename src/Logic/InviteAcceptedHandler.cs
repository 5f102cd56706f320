using Microsoft.Xna.Framework.GamerServices;

namespace LittleRacers.Logic
{
    /// <summary>An invite was accepted by that gamer.</summary>
    public delegate void InviteAcceptedHandler(SignedInGamer gamer);
}
