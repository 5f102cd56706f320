namespace LittleRacers.Logic
{
    /// <summary>
    /// A car model from the cars data file: its textures and attributes.
    /// </summary>
    public class CarData
    {
        public string Name;
        /// <summary>Texture under Cars/Textures/.</summary>
        public string Texture;
        /// <summary>Colour mask under Cars/Textures/.</summary>
        public string ColorTexture;
        public CarAttributes Attributes;
    }
}
