namespace LittleRacers.Logic
{
    /// <summary>A car has left the race.</summary>
    public delegate void CarRemoveHandler(Car car);
}
