/*
 * Draws a car as a shaded rectangle and, outside dashboard mode, turns the car's live state into
 * sound. The constructor builds the mesh from the car's data and selection, loads the looping
 * sounds through LoadAudio and subscribes to the car's collision event. DoUpdate then eases each
 * sound's pitch and volume and the car's opacity toward targets taken from speed, skidding,
 * horning and collision state. Dispose removes the handler so the car no longer references this
 * item, then stops the looping sounds.
 */
using Barrage.Global;
using LittleRacers.Logic;
using Barrage.Meshes;
using Barrage.Items;
using Microsoft.Xna.Framework.Graphics;
using Barrage.Audios;
using Barrage.Input;
using Barrage.Shaders;
using Barrage.Textures;
using Microsoft.Xna.Framework.Audio;

namespace LittleRacers.Items
{
    class CarItem :Item
    {
        /// <summary>
        /// The car whose state drives the sounds and the opacity; Dispose sets it to null.
        /// </summary>
        Car car;

        Sized2DRectangleMesh mesh;
        
        SimpleAudio engineAudio;
        SimpleAudio skidAudio;
        SimpleAudio hornAudio;
        SimpleAudio collisionAudio;

        /// <summary>
        /// When true only the mesh is built: no sounds are loaded, DoUpdate leaves the opacity at
        /// its initial 1, and Dispose skips the audio teardown.
        /// </summary>
        bool dashboardMode;
        
        // Local and network cars aren't mute
        bool isLocal;
        /// <summary>
        /// Only player and network cars load a horn; full engine and skid volume is kept for player
        /// cars alone, and every other car is scaled to 0.175.
        /// </summary>
        bool isNetwork;

        public CarItem(Car car, bool dashboardMode)
        {
            this.car = car;
            this.dashboardMode = dashboardMode;
            isLocal = car is PlayerCar;
            isNetwork = car is NetworkCar;

            // The car's texture, colour mask and pattern, tinted with its two colours; the float
            // parameter is the opacity that DoUpdate eases.
            mesh = new Sized2DRectangleMesh(Car.Size, TextureManager.LoadTexture("Cars/Textures/" + car.Data.Texture));
            mesh.FirstMaterial.Textures.Add(TextureManager.LoadTexture("Cars/Textures/" + car.Data.ColorTexture));
            mesh.FirstMaterial.Textures.Add(TextureManager.LoadTexture("Cars/Patterns/" +
                RaceLoader.CarPatternsList[car.Selection.Pattern]));
            mesh.FirstMaterial.Vector4Parameters.Add(car.Selection.PrimaryColor.ToVector4());
            mesh.FirstMaterial.Vector4Parameters.Add(car.Selection.SecondaryColor.ToVector4());
            mesh.FirstMaterial.FloatParameters.Add(1);
            mesh.Shader = ShaderManager.Shaders["CAR"];
            addMesh(mesh);

            if (!dashboardMode)
            {
                engineAudio = LoadAudio("Sounds/Engine");
                skidAudio = LoadAudio("Sounds/Skid");
                // hornAudio stays null for other cars, which is why every later use of it is
                // guarded by the same test.
                if (isLocal || isNetwork)
                    hornAudio = LoadAudio("Sounds/Horn");
                collisionAudio = new SimpleAudio(Engine.ContentManager.Load<SoundEffect>("Sounds/Crash"));
                addAudio(collisionAudio);
                car.OnCollision += OnCarCollision;
            }
        }

        /// <summary>Loads a looping car sound and starts it silent.</summary>
        private SimpleAudio LoadAudio(string name)
        {
            SimpleAudio audio = new SimpleAudio(Engine.ContentManager.Load<SoundEffect>(name));
            audio.Volume = 0;
            audio.Start();
            addAudio(audio);
            return audio;
        }

        protected override void DoUpdate()
        {
            if (!dashboardMode)
            {
                float speed = car.RelativeSpeed;

                // A stunned player car takes its engine pitch from the right trigger instead of
                // speed, so revving can still be heard; other cars and unstunned players use
                // speed. Target pitch is 0.8 + 1.2 × value, e.g. 0.8 at 0 and 2.0 at 1.
                if (!isLocal || car.State != CarState.Stunned)
                    engineAudio.Speed = GameMath.Damping(engineAudio.Speed, 0.8f + 1.2f * speed, 0.95f);
                else
                {
                    PlayerCar p = car as PlayerCar;
                    float triggerPosition = Gamepad.Instance(p.Owner).TriggerPosition(Trigger.Right);
                    engineAudio.Speed = GameMath.Damping(engineAudio.Speed, 0.8f + 1.2f * triggerPosition, 0.95f);
                }

                skidAudio.Speed = GameMath.Damping(skidAudio.Speed, 0f + 0.8f * speed, 0.925f);
                // Skid sound targets 0.5 + 0.5 × speed only while skidding above speed 0.25, else
                // 0; at speed 0.6 that is 0.8, scaled to 0.14 for a non-player car. A disabled car
                // drops to 0 at once rather than easing.
                skidAudio.Volume = (isLocal ? 1 : 0.175f) * (car.Enabled ? GameMath.Damping(skidAudio.Volume,
                            speed > 0.25f && car.IsSkidding ? 0.5f + 0.5f * speed : 0, 0.8f) : 0);
                // Engine targets 0.5 + 0.4 × speed (0.9 at speed 1), scaled by 0.175 for
                // non-player cars; the eased result is multiplied by zero for a disabled car,
                // silencing it instantly.
                engineAudio.Volume = GameMath.Damping(engineAudio.Volume, (isLocal ? 1 : 0.175f) * (0.5f + speed * 0.4f), 0.95f) * (car.Enabled ? 1 : 0);
                
                // The horn is switched on or off rather than eased: volume 1 for a player car,
                // 0.75 for a network car.
                if (isLocal || isNetwork)
                    hornAudio.Volume = car.IsHorning ? (isLocal ? 1 : 0.75f) : 0;
                // Opacity eases toward 1 while the car accepts car collisions and toward 0.4
                // otherwise, so such a car is drawn faded.
                mesh.FirstMaterial.FloatParameters[0] = GameMath.Damping(mesh.FirstMaterial.FloatParameters[0], car.AcceptCarCollisions ? 1 : 0.4f, 0.9f);
            }
            base.DoUpdate();
        }

        private void OnCarCollision(Car c, Microsoft.Xna.Framework.Vector2 point)
        {
            // The check keeps a burst of collisions from restarting the crash sound; pitch is 1 +
            // the reported car's relative speed, e.g. 1.5 at 0.5.
            if (!collisionAudio.Playing)
            {
                collisionAudio.Speed = 1f + c.RelativeSpeed;
                collisionAudio.Start();
            }
        }

        public override void Dispose()
        {
            if (car != null)
                car.OnCollision -= OnCarCollision;
            car = null;

            if (!dashboardMode)
            {
                if (skidAudio != null)
                    skidAudio.Stop();
                skidAudio = null;
                // The horn is only stopped for the car kinds that loaded one; collisionAudio is
                // only released, not stopped.
                if (isLocal || isNetwork)
                    if (hornAudio != null)
                        hornAudio.Stop();
                hornAudio = null;
                if (engineAudio != null)
                    engineAudio.Stop();
                engineAudio = null;
                collisionAudio = null;
            }

            base.Dispose();
        }
    }
}
