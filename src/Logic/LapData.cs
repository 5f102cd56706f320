namespace LittleRacers.Logic
{
    /// <summary>
    /// One lap's time, in milliseconds.
    /// </summary>
    public class LapData
    {
        public LapData(int time)
        {
            Time = time;
        }

        public int Time;

        /// <summary>Whole seconds of the lap.</summary>
        public int Seconds
        {
            get { return Time / 1000; }
        }

        /// <summary>Milliseconds past the whole seconds.</summary>
        public int Milliseconds
        {
            get { return Time % 1000; }
        }
    }
}
