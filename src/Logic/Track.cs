using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace LittleRacers.Logic
{
    /// <summary>
    /// A track, read from its data file.
    /// </summary>
    public class Track
    {
        private const string RACES_ISSUE = "Races: quick race, start race and attract mode, with cars, AI, laps and scoring";

        public string Name { get; private set; }
        public Vector2 Size { get; private set; }
        public string Texture { get; private set; }
        public List<Tire> Tires { get; private set; }
        public TrackRecords Records { get; private set; }

        public TrackSurfaceData GetSurfaceData(Vector2 position)
        {
            throw new NotImplementedException(RACES_ISSUE);
        }
    }
}
