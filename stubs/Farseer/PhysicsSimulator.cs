// Stand-in for the Farseer 2 physics library: a small simulator with only the members the game
// calls; bodies and their collisions are added with the races.
using System.Collections.Generic;

namespace FarseerGames.FarseerPhysics
{
    /// <summary>
    /// Holds the controllers (and later the bodies) and steps them.
    /// </summary>
    public class PhysicsSimulator
    {
        private readonly List<Controllers.Controller> controllers = new List<Controllers.Controller>();

        /// <summary>Stepped by the engine only while enabled.</summary>
        public bool Enabled { get; set; } = true;

        public void Add(Controllers.Controller controller)
        {
            controllers.Add(controller);
        }

        /// <summary>Removes everything that was added.</summary>
        public void Clear()
        {
            controllers.Clear();
        }

        /// <summary>Advances the simulation by dt seconds.</summary>
        public void Update(float dt)
        {
            foreach (Controllers.Controller controller in controllers)
                if (controller.Enabled)
                    controller.Update(dt);
        }
    }
}

namespace FarseerGames.FarseerPhysics.Controllers
{
    /// <summary>Something the simulator updates each step.</summary>
    public abstract class Controller
    {
        public bool Enabled { get; set; }

        public abstract void Update(float dt);
    }

    /// <summary>
    /// Deactivates bodies that moved less than ActivationDistance for longer than MaxIdleTime.
    /// </summary>
    public class InactivityController : Controller
    {
        public InactivityController(PhysicsSimulator simulator)
        {
        }

        public float ActivationDistance { get; set; }
        public float MaxIdleTime { get; set; }

        public override void Update(float dt)
        {
        }
    }
}

namespace FarseerGames.FarseerPhysics.Collisions
{
    /// <summary>Narrow-phase collider settings.</summary>
    public static class DistanceGrid
    {
        public static float GridCellSizeAABBFactor = 0.04f;
    }
}
