using Microsoft.Xna.Framework;

namespace LittleRacers.Logic
{
    /// <summary>A car touched something at that point.</summary>
    public delegate void CarCollisionHandler(Car car, Vector2 point);
}
