/*
 * Adds a skid node and a crash item for every car in the race, viewed through a 2D camera bounded
 * to the track and starting at its center. It subscribes to the race's OnRemoveCar so that a
 * leaving car's effects are disposed and taken out of the scene. Dispose unsubscribes and releases
 * whatever effects remain.
 */
using Barrage;
using Barrage.Elements;
using Barrage.Elements.Cameras;
using LittleRacers.Logic;
using Microsoft.Xna.Framework;
using LittleRacers.Nodes;
using LittleRacers.Items;
using System.Collections.Generic;

namespace LittleRacers.Scenes
{
    class RaceSkidScene : Scene
    {
        Race race;

        /// <summary>
        /// These lists let effects be found by car on removal and disposed with the scene; they
        /// become null after Dispose.
        /// </summary>
        List<CarSkidNode> skidNodes = new List<CarSkidNode>();
        List<CarCrashItem> crashItems = new List<CarCrashItem>();

        public RaceSkidScene(Race race)
        {
            this.race = race;

            BasicCamera2D camera = new BasicCamera2D();
            camera.MaxBound = race.Track.Size;
            camera.MinBound = Vector2.Zero;
            // Starts at the track center; for example, a 2000x1000 track puts the camera at (1000,
            // 500).
            camera.Position = race.Track.Size / 2;
            Add(camera);
            Camera = camera;

            foreach (Car car in race.Cars)
            {
                // Add skidding effect
                CarSkidNode skidNode = new CarSkidNode(car);
                skidNodes.Add(skidNode);
                Add(skidNode);

                // Add crashing effect
                CarCrashItem crashItem = new CarCrashItem(car);
                crashItems.Add(crashItem);
                Add(crashItem);
            }

            race.OnRemoveCar += new CarRemoveHandler(OnRemoveCar);
        }

        private void OnRemoveCar(Car car)
        {
            // Either lookup may find nothing, for example for a car never added here, and that
            // effect is then skipped.
            CarSkidNode skidNode = skidNodes.Find((CarSkidNode node) => { return node.Car == car; });
            if (skidNode != null)
            {
                skidNode.Dispose();
                skidNodes.Remove(skidNode);
                Remove(skidNode);
            }
            CarCrashItem crashItem = crashItems.Find((CarCrashItem item) => { return item.Car == car; });
            if (crashItem != null)
            {
                crashItem.Dispose();
                crashItems.Remove(crashItem);
                Remove(crashItem);
            }
        }
        #region Update
        public override void Update()
        {
            base.Update();
        }
        #endregion

        #region Dispose
        public override void Dispose()
        {
            if (race != null)
            {
                // A new delegate instance still unsubscribes, because delegate equality compares
                // target and method and so matches the handler added in the constructor.
                race.OnRemoveCar -= new CarRemoveHandler(OnRemoveCar);
            }
            // Clearing the reference keeps a repeated Dispose from unsubscribing again.
            race = null;

            if (skidNodes != null)
            {
                foreach (CarSkidNode skidNode in skidNodes)
                {
                    skidNode.Dispose();
                }
                skidNodes.Clear();
                skidNodes = null;
            }

            if (crashItems != null)
            {
                foreach (CarCrashItem crashItem in crashItems)
                {
                    crashItem.Dispose();
                }
                crashItems.Clear();
                crashItems = null;
            }

            base.Dispose();
        }
        #endregion
    }
}
