namespace LittleRacers.Logic
{
    /// <summary>A car has left the race.</summary>
    public delegate void CarRemoveHandler(Car car);

    /// <summary>A ghost car now replays other data.</summary>
    public delegate void GhostCarDataChangedHandler();

    /// <summary>A network event with no data.</summary>
    public delegate void NetworkEventHandler();
}
