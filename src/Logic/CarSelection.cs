using Microsoft.Xna.Framework;

namespace LittleRacers.Logic
{
    /// <summary>
    /// The car someone races with: the model, its colours and pattern.
    /// </summary>
    public abstract class CarSelection
    {
        protected CarSelection()
        {
            PrimaryColor = Color.White;
            SecondaryColor = Color.White;
        }

        public string CarName;
        public Color PrimaryColor;
        public Color SecondaryColor;
        /// <summary>Index in RaceLoader.CarPatternsList.</summary>
        public int Pattern;
    }
}
