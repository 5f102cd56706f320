namespace LittleRacers.Logic
{
    /// <summary>A ghost car has left the race.</summary>
    public delegate void GhostCarRemoveHandler(GhostCar ghost);
}
