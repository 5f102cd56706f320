using Microsoft.Xna.Framework.Net;

namespace LittleRacers.Logic
{
    /// <summary>The session ended for that reason.</summary>
    public delegate void SessionEndHandler(NetworkSessionEndReason reason);
}
