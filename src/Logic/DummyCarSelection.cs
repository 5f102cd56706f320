namespace LittleRacers.Logic
{
    /// <summary>
    /// A car nobody drives from a pad: a menu preview, a record's car or an AI car.
    /// </summary>
    public class DummyCarSelection : CarSelection
    {
    }
}
