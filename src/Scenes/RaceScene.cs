/*
 * Builds the scene for one race and tears it down again. The constructor adds sounds, the track, a
 * 2D camera limited to the track, one node per car, clouds, a flag and a lap-offset item for each
 * player car, an item for each ghost car, and the countdown items, then starts the jukebox. Along
 * the way it raises RaceLoader.LoadProgress from 45 to 75. The per-car elements are also kept in
 * lists, so that the race's OnRemoveCar and OnRemoveGhostCar events can find and dispose the
 * matching ones. Dispose releases everything and detaches those handlers.
 */
using System.Collections.Generic;
using Barrage.Elements.Cameras;
using LittleRacers.Logic;
using Microsoft.Xna.Framework;
using LittleRacers.Nodes;
using LittleRacers.Items;
using Barrage.Global;
using Barrage.Audios;

namespace LittleRacers.Scenes
{
    class RaceScene : Barrage.Scene
    {
        TrackNode trackNode;
        Race race;

        public TrackNode TrackNode
        {
            get { return trackNode; }
        }

        /// <summary>
        /// These lists hold the same elements that were added to the scene, so removal handlers can
        /// find an element by the car it belongs to.
        /// </summary>
        List<GhostCarItem> ghostCarItems = new List<GhostCarItem>();
        List<CarNode> carNodes = new List<CarNode>();
        List<CarFlagNode> flagNodes = new List<CarFlagNode>();
        List<CarLapOffsetItem> lapOffsetItems = new List<CarLapOffsetItem>();

        public RaceScene(Race race)
        {
            Add(new RaceSoundsItem(race));
            this.race = race;

            trackNode = new TrackNode(race);

            Add(trackNode);

            RaceLoader.LoadProgress = 45;

            Barrage.Elements.Cameras.BasicCamera2D cam = new BasicCamera2D();
            cam.MaxBound = race.Track.Size;
            cam.MinBound = Vector2.Zero;
            // The camera is bounded from the origin to the track size and starts at the track's
            // center.
            cam.Position = race.Track.Size / 2;

            Add(cam);
            Camera = cam;
            
            CarNode carNode;
            foreach (Car c in race.Cars)
            {
                carNode = new CarNode(c);
                Add(carNode);
                carNodes.Add(carNode);
                // The per-car shares add up to 15, so the loop ends near 60. With 3 cars it goes
                // 50, 55, 60. The next line sets exactly 60 in case the division leaves a float
                // rounding gap.
                RaceLoader.LoadProgress += 15f / race.Cars.Count;
            }

            race.OnRemoveCar += OnRemoveCar;

            RaceLoader.LoadProgress = 60;

            Add(new CloudsItem(race));

            CarFlagNode flagNode;
            CarLapOffsetItem carLapOffsetItem;
            foreach (Car c in race.Cars)
            {
                RaceLoader.LoadProgress += 5f / race.Cars.Count;
                // Only PlayerCar instances get a flag node and a lap-offset item, so removing
                // another car finds neither.
                if (c is PlayerCar)
                {
                    flagNode = new CarFlagNode(c);
                    flagNodes.Add(flagNode);
                    Add(flagNode);

                    carLapOffsetItem = new CarLapOffsetItem(c);
                    lapOffsetItems.Add(carLapOffsetItem);
                    Add(carLapOffsetItem);
                }
            }

            RaceLoader.LoadProgress = 65;

            GhostCarItem ghostCarItem;
            foreach (GhostCar g in race.GhostCars)
            {
                // The division runs only inside the loop, so with no ghost cars it is never done.
                RaceLoader.LoadProgress += 5f / race.GhostCars.Count;
                ghostCarItem = new GhostCarItem(g);
                ghostCarItems.Add(ghostCarItem);
                Add(ghostCarItem);
            }

            race.OnRemoveGhostCar += OnRemoveGhostCar;

            RaceLoader.LoadProgress = 70;

            Add(new CountDownItem(race));
            Add(new RaceFinishCountdownItem(race));

            RaceLoader.LoadProgress = 75;

            Jukebox.Instance.Start();
        }

        /// <summary>
        /// Each of the three lookups is independent and acts on the first element whose Car is the
        /// removed car. Each one is disposed, dropped from its list and removed from the scene. A
        /// car with no matching element is skipped.
        /// </summary>
        private void OnRemoveCar(Car car)
        {
            CarNode carNode = carNodes.Find(delegate(CarNode cn)
            {
                return cn.Car == car;
            });

            if (carNode != null)
            {
                carNode.Dispose();
                carNodes.Remove(carNode);
                Remove(carNode);
            }

            CarFlagNode flagNode = flagNodes.Find(delegate(CarFlagNode cfn)
            {
                return cfn.Car == car;
            });

            if (flagNode != null)
            {
                flagNode.Dispose();
                flagNodes.Remove(flagNode);
                Remove(flagNode);
            }

            CarLapOffsetItem carLapOffsetItem = lapOffsetItems.Find(delegate(CarLapOffsetItem cli)
            {
                return cli.Car == car;
            });

            if (carLapOffsetItem != null)
            {
                carLapOffsetItem.Dispose();
                lapOffsetItems.Remove(carLapOffsetItem);
                Remove(carLapOffsetItem);
            }
        }

        /// <summary>
        /// Same find, dispose and remove steps as OnRemoveCar, for the single item tied to the
        /// ghost car.
        /// </summary>
        private void OnRemoveGhostCar(GhostCar gc)
        {
            GhostCarItem ghostCarItem = ghostCarItems.Find(delegate(GhostCarItem ci)
            {
                return ci.GhostCar == gc;
            });

            if (ghostCarItem != null)
            {
                ghostCarItem.Dispose();
                ghostCarItems.Remove(ghostCarItem);
                Remove(ghostCarItem);
            }


        }

        public override void Update()
        {
            base.Update();
        }

        /// <summary>
        /// The null checks allow for Dispose running more than once, because every list and
        /// reference is set to null after release. The event handlers are removed so that a later
        /// removal event does not reach this scene.
        /// </summary>
        public override void Dispose()
        {
            Jukebox.Instance.Stop();

            if (trackNode != null)
            {
                trackNode.Dispose();
            }
            trackNode = null;

            if (carNodes != null)
            {
                foreach (CarNode carNode in carNodes)
                {
                    carNode.Dispose();
                }
                carNodes.Clear();
            }
            carNodes = null;

            if (flagNodes != null)
            {
                foreach (CarFlagNode flagNode in flagNodes)
                {
                    flagNode.Dispose();
                }
                flagNodes.Clear();
            }
            flagNodes = null;

            if (lapOffsetItems != null)
            {
                foreach (CarLapOffsetItem carLapOffsetItem in lapOffsetItems)
                {
                    carLapOffsetItem.Dispose();
                }
                lapOffsetItems.Clear();
            }
            lapOffsetItems = null;

            if (ghostCarItems != null)
            {
                foreach (GhostCarItem ghostCarItem in ghostCarItems)
                {
                    ghostCarItem.Dispose();
                }
                ghostCarItems.Clear();
            }
            ghostCarItems = null;

            if (race != null)
            {
                race.OnRemoveCar -= OnRemoveCar;
                race.OnRemoveGhostCar -= OnRemoveGhostCar;
            }
            race = null;

            base.Dispose();
        }
    }
}
