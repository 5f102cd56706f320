namespace LittleRacers.Logic
{
    /// <summary>
    /// A car model from the cars data file: its textures and attributes.
    /// </summary>
    public class CarData
    {
        public string Name { get; set; }
        /// <summary>Texture under Cars/Textures/.</summary>
        public string Texture { get; set; }
        /// <summary>Colour mask under Cars/Textures/.</summary>
        public string ColorTexture { get; set; }
        public CarAttributes Attributes { get; set; }
    }
}
