/*
 * Builds a championship standings list for the cars that finished a race, and passes itself to the
 * game-specific drawer. Each read of Results makes a new list from race.FinishedCars. Each entry
 * pairs a car with its best lap and its current championship points from ChampionshipManager. The
 * list is then ordered by points, highest first.
 */
using System;
using System.Collections.Generic;
using Barrage.Global.Timer;
using Barrage.NewGUI;
using LittleRacers.Logic;

namespace LittleRacers.GUI
{
    struct CarChampionshipResults
    {
        public Car Car;
        public int Score;
        public LapData BestLap;

        public CarChampionshipResults(Car car, LapData bestLap, int score)
        {
            Car = car;
            BestLap = bestLap;
            Score = score;
        }
    }

    class LRGUIChampionshipScore : GUIElement
    {
        Race race;

        public LRGUIChampionshipScore(Race race, GUILayout layout)
            : base(layout)
        {
            this.race = race;
        }

        public List<CarChampionshipResults> Results
        {
            get
            {
                List<CarChampionshipResults> results = new List<CarChampionshipResults>();

                foreach (Car finishedCar in race.FinishedCars)
                {
                    results.Add(new CarChampionshipResults(finishedCar, finishedCar.RaceData.BestLap, ChampionshipManager.GetData(finishedCar.Selection).CurrentPoints));
                }

                // Comparing c2 to c1 reverses the usual ascending order, so scores 12, 30 and 18
                // come out as 30, 18, 12. List.Sort is not stable, so cars with equal scores may
                // come out in any order.
                results.Sort(delegate(CarChampionshipResults c1, CarChampionshipResults c2) { return c2.Score.CompareTo(c1.Score); });

                return results;
            }
        }

        public override void Draw(IGUIElementDrawer drawer)
        {
            (drawer as ILRGUIElementDrawer).Draw(this);
        }
    }
}
