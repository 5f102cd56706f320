/*
 * Identifier strings for the car select screen's car list and its select and back buttons.
 */
namespace LittleRacers.Sections
{
    static class CarSelectElements
    {
        public const string CarList = "CAR_LIST";
        public const string SelectButton = "SELECT";
        public const string BackButton = "BACK";
    }
}
