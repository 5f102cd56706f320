/*
 * Floats a pulsing status icon above a car and picks at most one status each update. The first
 * matching branch wins, in this order: finished, race not started or no race data, recently
 * restored, wrong way, just set the best lap, and final lap. The first three shown statuses draw
 * the player's gamer picture faded to alpha 160. If no branch matches, the icon is hidden. While
 * visible, the icon follows the car at a fixed offset, and its size oscillates over time.
 */
using System;
using Barrage.Elements;
using Barrage.Global;
using Barrage.Items._2D;
using Barrage.Textures;
using LittleRacers.Logic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Rectangle = Barrage.Items._2D.Rectangle;

namespace LittleRacers.Nodes
{
    class CarFlagNode : Node
    {
        private const float BASE_X = 0;
        private const float BASE_Y = 40;

        private const string WRONGWAY_TEXTURE = "HUD/WrongWay";
        private const string FINALLAP_TEXTURE = "HUD/FinalLap";
        private const string FINISHED_TEXTURE = "HUD/Finished";
        private const string BESTLAP_TEXTURE = "HUD/BestLap";

        /// <summary>
        /// Windows in the same units as the timer and lap times. The final-lap and best-lap icons
        /// show only while the current lap time is below these, and the restore window is measured
        /// from the car's LastRestoreTime.
        /// </summary>
        private const long FINALLAP_TIME = 4000;
        private const long BESTLAP_TIME = 2500;
        private const long RESTORE_TIME = 3000;

        /// <summary>
        /// Base edge length of the square icon and the amplitude its size swings by on either side.
        /// </summary>
        private const float ICON_SIZE = 32;
        private const float ICON_SIZE_VARIATION = 4;

        private Rectangle rectangle;
        private Car car;
        private Texture2D gamerPicture;

        public Car Car
        {
            get
            {
                return car;
            }
        }

        public CarFlagNode(Car car)
        {
            rectangle = new Rectangle(null, new Vector2(ICON_SIZE));
            addElement(rectangle);

            Motion.Translation = new Vector3(BASE_X, BASE_Y, 0f);
            Visible = false;

            this.car = car;

            Texture2D t = TextureManager.Textures[FINISHED_TEXTURE];
            t = TextureManager.Textures[WRONGWAY_TEXTURE];
            t = TextureManager.Textures[FINALLAP_TEXTURE];
            t = TextureManager.Textures[BESTLAP_TEXTURE];
            // The car must be a PlayerCar; otherwise the as-cast yields null and reading Owner
            // throws.
            gamerPicture = PlayerCar.GetPlayerPicture((car as PlayerCar).Owner);
        }

        protected override void DoUpdate()
        {
            // Diffuse and visibility are reset every update, so an icon shows only while some
            // branch below still matches.
            rectangle.Diffuse = Color.White;
            Visible = false;

            if (car.RaceData != null && car.RaceData.Finished)
            {
                Visible = true;
                rectangle.RectangleMesh.FirstMaterial.Texture =
                    TextureManager.Textures[FINISHED_TEXTURE];
            }
            else if ((car.RaceData != null && car.RaceData.ElapsedLaps == -1) ||
                car.RaceData == null)
            {
                Visible = true;
                rectangle.RectangleMesh.FirstMaterial.Texture = gamerPicture;
                rectangle.Diffuse = new Color(255, 255, 255, 160);
            }
            else if (Timer.DefaultTimer.TotalTime - car.LastRestoreTime <= RESTORE_TIME)
            {
                Visible = true;
                rectangle.RectangleMesh.FirstMaterial.Texture = gamerPicture;
                rectangle.Diffuse = new Color(255, 255, 255, 160);
            }
            else if (car.WrongWay)
            {
                Visible = true;
                rectangle.RectangleMesh.FirstMaterial.Texture =
                    TextureManager.Textures[WRONGWAY_TEXTURE];
            }
            else if (car.RaceData != null
                && car.Race != null && car.RaceData.LastLap != null
                && car.RaceData.LastLap.Time == car.Race.Track.Records.BestLap(car.Attributes.Class)
                && car.RaceData.CurrentLap.Time < BESTLAP_TIME)
            {
                Visible = true;
                rectangle.RectangleMesh.FirstMaterial.Texture =
                    TextureManager.Textures[BESTLAP_TEXTURE];
            }
            else if (car.RaceData != null
                && car.Race != null
                && car.RaceData.ElapsedLaps == car.Race.TargetLaps - 1
                && car.RaceData.CurrentLap.Time < FINALLAP_TIME)
            {
                Visible = true;
                rectangle.RectangleMesh.FirstMaterial.Texture =
                    TextureManager.Textures[FINALLAP_TEXTURE];
            }

            if (Visible)
            {
                // Sin stays in [-1,1], so the edge ranges from 28 to 36. At 6 radians per second,
                // one pulse takes about 1.05 seconds.
                float diff = ((float)Math.Sin(Timer.DefaultTimer.TotalTimeSeconds * 6.0f)) * ICON_SIZE_VARIATION;
                rectangle.RectangleMesh.Size = new Vector2(ICON_SIZE + diff);
                // Position is only refreshed while visible; a hidden icon keeps its last
                // translation.
                Motion.Translation = new Vector3(car.Position.X + BASE_X, car.Position.Y + BASE_Y, 0);
            }

            base.DoUpdate();
        }

        public override void Dispose()
        {
            rectangle = null;
            car = null;
            gamerPicture = null;
            base.Dispose();
        }
    }
}
