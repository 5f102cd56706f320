/*
 * Three GUI elements that each hand drawing to an ILRGUIElementDrawer by casting the generic
 * drawer, so any drawer passed to Draw must implement that interface. The score element builds a
 * new list on every read of Results, pairing each finished car with its best lap. The next-track
 * element reads the upcoming track from ChampionshipManager each time it is asked. The car select
 * instructions element holds no data of its own.
 */
namespace LittleRacers.GUI
{
    using System.Collections.Generic;

    using Barrage.Language;
    using Barrage.NewGUI;
    using LittleRacers.Logic;
    using Microsoft.Xna.Framework;


    /// <summary>
    /// Pairs a car with its best lap so the drawer has one row of the score table in a single
    /// value.
    /// </summary>
    internal struct CarResults
    {
        public Car Car;
        public LapData BestLap;

        public CarResults(Car car, LapData bestLap)
        {
            this.Car = car;
            this.BestLap = bestLap;
        }
    }

    /// <summary>
    /// GUI element that shows the latest score of each player
    /// </summary>
    internal class LRGUIScore : GUIElement
    {
        private Race race;

        public LRGUIScore(Race race, GUILayout layout)
            : base(layout)
        {
            this.race = race;
        }
        /// <summary>
        /// Built fresh on each get from race.FinishedCars, in that collection's order, so callers
        /// that read it several times per frame get a new list each time; it is empty when no car
        /// has finished.
        /// </summary>
        public List<CarResults> Results
        {
            get
            {
                List<CarResults> list = new List<CarResults>();
                foreach (Car car in this.race.FinishedCars)
                {
                    list.Add(new CarResults(car, car.RaceData.BestLap));
                }

                return list;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException for any other drawer type, and the static type of
        /// this selects the Draw overload for this element.
        /// </summary>
        public override void Draw(IGUIElementDrawer drawer)
        {
            ((ILRGUIElementDrawer)drawer).Draw(this);
        }
    }

    /// <summary>
    /// GUI element that shows the next track of a championship
    /// </summary>
    internal class LRGUIChampionshipNextTrack : GUIElement
    {
        public LRGUIChampionshipNextTrack(GUILayout layout)
            : base(layout)
        {
        }

        public override void Update()
        {
            base.Update();
        }

        public string CurrentTrack
        {
            get
            {
                return ChampionshipManager.NextTrack;
            }
        }

        public override void Draw(IGUIElementDrawer drawer)
        {
            ((ILRGUIElementDrawer)drawer).Draw(this);
        }
    }

    /// <summary>
    /// GUI element that shows instructions for the car select page
    /// </summary>
    internal class LRGUICarSelectInstructions: GUIElement
    {
        public LRGUICarSelectInstructions(GUILayout layout)
            : base(layout)
        {
        }

        public override void Draw(IGUIElementDrawer drawer)
        {
            ((ILRGUIElementDrawer)drawer).Draw(this);
        }
    }
}
