/*
 * Sets up an orbit camera for GUI screens with fixed starting values: a radius of 1.05, zero
 * heading and pitch, and a target slightly off the origin.
 */
using Barrage.Global;
using Barrage.Elements.Cameras;
using Barrage.Items._2D;
using Barrage.Input;
using Barrage;

namespace LittleRacers.Cameras
{
    internal class GUIOrbitCamera : OrbitCamera
    {
        #region Constructors

        public GUIOrbitCamera()
        {
            radius   = 1.05f;            

            // The target is a new Motion placed at (-0.04, -0.05, 0) rather than any scene item.
            Motion motion      = new Motion();
            motion.Translation = new Microsoft.Xna.Framework.Vector3(-0.04f, -0.05f, 0);
            Target             = motion;

            heading  = 0;
            pitch    = 0;
        }
        #endregion

        #region Override

        protected override void DoUpdate()
        {
            base.DoUpdate();
        }

        #endregion
    }
}
