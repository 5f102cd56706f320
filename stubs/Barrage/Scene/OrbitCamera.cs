// Stand-in for the Barrage engine: OrbitCamera, a camera turning around a target.
namespace Barrage.Elements.Cameras
{
    /// <summary>
    /// A camera at a distance, heading and pitch around a target (state only).
    /// </summary>
    public class OrbitCamera : Camera
    {
        /// <summary>Distance from the target.</summary>
        protected float radius;
        /// <summary>Angle around the target, in radians.</summary>
        protected float heading;
        /// <summary>Angle above the target, in radians.</summary>
        protected float pitch;

        /// <summary>The transform the camera turns around.</summary>
        public Motion Target { get; set; }
    }
}
