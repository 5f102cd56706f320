/*
 * Scene node that renders one car with its effects: skid particle children, a colored trail, a
 * star emitter, the car body item and two brake light quads. The constructor builds these children
 * and subscribes to the car's collision event, which Dispose removes again. Each DoUpdate hides
 * the node while the race is only loaded, copies the car's position and rotation onto the node
 * unless it is in dashboard mode, eases the brake lights toward a target opacity and color, and
 * sets the trail and star birth rates from speed and race position. It does all this before
 * calling the base update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Barrage.Global;
using Barrage.Textures;
using Barrage.Elements;
using Barrage.Items;
using Barrage.Items._2D;
using Barrage.Shaders;
using LittleRacers.Logic;
using LittleRacers.Items;
using Rectangle = Barrage.Items._2D.Rectangle;

namespace LittleRacers.Nodes
{
    partial class CarNode : Node
    {
        const float BRAKE_SIZE_X = 24;
        const float BRAKE_SIZE_Y = 24;
        
        const int CRASH_INTERVAL = 300;
        const int CRASH_DUST_INTERVAL = 600;
        const int PIECES_INTERVAL = 300;

        CarItem item;

        ParticleEmitter crashEmitter, crashDustEmitter, piecesEmitter, trailEmitter, starEmitter;

        Rectangle brake1, brake2;
        float brakeOpacity;

        long lastCrashTime;
        long lastCrashDustTime;
        long lastPiecesTime;

        public Car Car
        {
            get { return car; }
        }

        /// <summary>
        /// One skid child per index 0 to 3; the list stays empty in dashboard mode.
        /// </summary>
        List<CarSkidParticles> emitters = new List<CarSkidParticles>();

        static string BRAKE_LIGHT = "Brakes";

        

        Car car;
        FastRandom random = new FastRandom();

        /// <summary>
        /// When true, the node keeps its own transform instead of following the car and has no skid
        /// children.
        /// </summary>
        bool dashboardMode;
        public bool DashboardMode
        {
            get { return dashboardMode; }
        }

        public CarNode(Car car)
            : this(car, false)
        {
        }

        public CarNode(Car car, bool dashboardMode)
        {
            this.dashboardMode = dashboardMode;

            this.car = car;

            if (!dashboardMode)
            {
                for (int i = 0; i < 4; ++i)
                {
                    CarSkidParticles node = new CarSkidParticles(car, i);
                    this.addElement(node);

                    emitters.Add(node);
                }
            }

            InitTrail();

            item = new CarItem(car, dashboardMode);
            this.addElement(item);

            InitParticles();

            brake1 = new Rectangle(TextureManager.LoadTexture("Cars/Effects/" + BRAKE_LIGHT), new Vector2(BRAKE_SIZE_X, BRAKE_SIZE_Y));
            // Both lights sit at x = -(Size.X / 2 + 4) and at y = +Size.Y/4 and -Size.Y/4, so they
            // mirror each other across the car's x axis.
            brake1.Motion.Translation = new Vector3(-LittleRacers.Logic.Car.Size.X * 0.5f -4, LittleRacers.Logic.Car.Size.Y/4, 0);
            
            brake2 = new Rectangle(TextureManager.LoadTexture("Cars/Effects/" + BRAKE_LIGHT), new Vector2(BRAKE_SIZE_X, BRAKE_SIZE_Y));
            brake2.Motion.Translation = new Vector3(-LittleRacers.Logic.Car.Size.X * 0.5f - 4, -LittleRacers.Logic.Car.Size.Y / 4, 0);
            addElement(brake1);
            addElement(brake2);

            // Paired with the removal in Dispose; without it the car's event would keep
            // referencing this node after disposal.
            car.OnCollision += OnCarCollision;
        }

        /// <summary>
        /// Both emitters start with birthRate 0 and only emit once DoUpdate raises it. Trail
        /// particles have no speed or gravity and a lifespan of 0.1, so they form a short streak in
        /// the car's primary color that follows the moving emitter.
        /// </summary>
        private void InitTrail()
        {
            trailEmitter = new ParticleEmitter(TextureManager.LoadTexture("Cars/Effects/Skid"), 250);
            trailEmitter.birthRate = 0;
            trailEmitter.baseSpeed = new Vector3(0, 0, 0);
            trailEmitter.gravity = new Vector3(0, 0, 0);
            trailEmitter.lifespan = 0.1f;
            trailEmitter.baseColor = car.Selection.PrimaryColor.ToVector3();
            trailEmitter.colorVariation = Vector3.Zero;
            trailEmitter.randomColor = Vector3.Zero;
            trailEmitter.randomSpeed = new Vector3(0, 0, 0);
            trailEmitter.randomOrigin = Vector3.Zero;
            trailEmitter.randomSize = 0;
            trailEmitter.baseSize = 6000;
            trailEmitter.linearSizeVariation = 0f;
            trailEmitter.WorldTransform = true;
            trailEmitter.Mesh.Shader = ShaderManager.Shaders["Trail"];
            trailEmitter.Motion.Translation = new Vector3(-LittleRacers.Logic.Car.Size.X * 0.4f, 0, 0);

            trailEmitter.MovingEmitter = true;

            addElement(trailEmitter);

            starEmitter = new ParticleEmitter(TextureManager.LoadTexture("Cars/Effects/Star"), 50);
            starEmitter.birthRate = 0;
            starEmitter.baseSpeed = new Vector3(0, 0, 0);
            starEmitter.gravity = new Vector3(0, 0, 0);
            starEmitter.lifespan = 0.65f;
            // Stars start at twice the primary color and fade through a colorVariation of -3.4 per
            // channel, drifting up to 50 units randomly in x and y.
            starEmitter.baseColor = car.Selection.PrimaryColor.ToVector3() * 2f;
            starEmitter.colorVariation = new Vector3(-3.4f, -3.4f, -3.4f);
            starEmitter.randomColor = new Vector3(0,0,0);
            starEmitter.randomSpeed = new Vector3(50, 50, 0);
            starEmitter.randomOrigin = Vector3.Zero;
            starEmitter.randomSize = 500;
            starEmitter.baseSize = 4000;
            starEmitter.linearSizeVariation = 0f;
            starEmitter.WorldTransform = true;
            starEmitter.Mesh.Shader = ShaderManager.Shaders["Star"];
            starEmitter.Motion.Translation = new Vector3(-LittleRacers.Logic.Car.Size.X * 0.4f, 0, 0);

            addElement(starEmitter);
        }

        protected override void DoUpdate()
        {
            // A car with no race is always shown; inside a race it is hidden only while the race
            // state is Loaded.
            if (car.Race != null)
            {
                Visible = !(car.Race.RaceState == RaceState.Loaded);
            }else{
                Visible = true;
            }

            if (!dashboardMode)
            {
                motion.Rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, car.Rotation);
                motion.Translation = new Vector3(car.Position, 0);
            }
            Color brakeColor;
            float opacity;
            // Reversing targets full-opacity white. Otherwise the target opacity is Braking × 0.7,
            // with red whose alpha is the previous frame's brakeOpacity.
            if (car.Reverse)
            {
                opacity = 1;
                brakeColor = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                opacity = car.Braking * 0.7f;
                brakeColor = new Color(1f, 0f, 0f, brakeOpacity);
            }
            // Eases brakeOpacity toward the target with factor 0.3. The lights are hidden once it
            // is 0.001 or less, and the color moves 30% toward its target each update, so a change
            // between white and red fades instead of snapping.
            brakeOpacity = GameMath.Damping(brakeOpacity, opacity, 0.3f);
            brake1.Visible = (brakeOpacity > 0.001f);
            brake2.Visible = (brakeOpacity > 0.001f);
            brakeColor = Color.Lerp(brake1.Diffuse, brakeColor, 0.3f);
            brake1.Diffuse = brakeColor;
            brake2.Diffuse = brakeColor;

            // Emission starts above 0.25 relative speed and grows linearly: at 0.75 it is 200 ×
            // 0.5 = 100, and at 1.0 it is 150.
            trailEmitter.birthRate = car.RelativeSpeed > 0.25f ? 200 * (car.RelativeSpeed - 0.25f) : 0;

            // Stars appear only for the leader (RacePosition 0) of a race with more than one car,
            // and only when the car has race data and is not crashed.
            if (car.RaceData == null || car.State == CarState.Crashed || car.Race == null || car.Race.Cars.Count == 1)
            {
                starEmitter.birthRate = 0;
            }
            else
            {
                starEmitter.birthRate = car.RaceData.RacePosition == 0 ? 30 : 0;
            }

            base.DoUpdate();
        }

        /// <summary>
        /// Unsubscribes from the collision event first, disposes the car item and the skid
        /// children, and then drops every reference before the base dispose runs.
        /// </summary>
        public override void Dispose()
        {
            if (car != null)
            {
                car.OnCollision -= OnCarCollision;
            }

            car = null;
            if (item != null)
            {
                item.Dispose();
            }
            item = null;
            if (emitters != null)
            {
                foreach (CarSkidParticles emitter in emitters)
                {
                    emitter.Dispose();
                }
            }
            trailEmitter = null;
            emitters = null;
            crashEmitter = null;
            crashDustEmitter = null;
            piecesEmitter = null;
            starEmitter = null;

            brake1 = null;
            brake2 = null;

            random = null;

            base.Dispose();
        }
    }
}
