namespace LittleRacers.Logic
{
    /// <summary>
    /// Whether a hosted session is open to anyone or to invited players only.
    /// </summary>
    public enum HostMode
    {
        Public,
        Private,
    }
}
