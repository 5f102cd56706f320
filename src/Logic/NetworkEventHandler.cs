namespace LittleRacers.Logic
{
    /// <summary>A network event with no data.</summary>
    public delegate void NetworkEventHandler();
}
