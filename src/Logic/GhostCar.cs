using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace LittleRacers.Logic
{
    /// <summary>
    /// The ghost of a player's car: it records each lap of the car and replays the car's best lap
    /// so far, alongside the car's current lap.
    /// </summary>
    public class GhostCar
    {
        /// <summary>Milliseconds between two recorded places.</summary>
        private const int SAMPLE_TIME = 50;

        private List<Vector3> recording = new List<Vector3>();
        private List<Vector3> replay;

        public GhostCar(Car associatedCar)
        {
            this.associatedCar = associatedCar;
            selection = associatedCar.Selection;
        }

        private Vector2 position;
        public Vector2 Position
        {
            get { return position; }
        }

        private float angle;
        public float Angle
        {
            get { return angle; }
        }

        private bool enabled;
        /// <summary>True while there is a lap to replay.</summary>
        public bool Enabled
        {
            get { return enabled; }
        }

        private Car associatedCar;
        public Car AssociatedCar
        {
            get { return associatedCar; }
        }

        private CarSelection selection;
        public CarSelection Selection
        {
            get { return selection; }
        }

        public Vector2 Size
        {
            get { return Car.Size; }
        }

        public event GhostCarDataChangedHandler DataChanged;

        /// <summary>
        /// Records the car at that time into its lap and moves the ghost to where the best lap
        /// was at that time.
        /// </summary>
        internal void Update(int lapTime)
        {
            if (lapTime >= recording.Count * SAMPLE_TIME)
                recording.Add(new Vector3(AssociatedCar.Position, AssociatedCar.Rotation));
            int sample = lapTime / SAMPLE_TIME;
            enabled = replay != null && sample + 1 < replay.Count;
            if (Enabled)
            {
                float t = (lapTime % SAMPLE_TIME) / (float)SAMPLE_TIME;
                Vector3 a = replay[sample], b = replay[sample + 1];
                position = Vector2.Lerp(new Vector2(a.X, a.Y), new Vector2(b.X, b.Y), t);
                angle = a.Z + MathHelper.WrapAngle(b.Z - a.Z) * t;
            }
        }

        /// <summary>
        /// A lap has ended: when it was the car's best, it becomes the lap replayed. A new lap is
        /// recorded either way.
        /// </summary>
        internal void LapCompleted(bool best)
        {
            if (best)
            {
                replay = recording;
                if (DataChanged != null)
                    DataChanged();
            }
            recording = new List<Vector3>();
        }
    }
}
