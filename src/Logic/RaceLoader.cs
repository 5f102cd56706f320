using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Barrage.Global;
using Microsoft.Xna.Framework;

namespace LittleRacers.Logic
{
    /// <summary>
    /// Holds the race being set up (mode, players, track, laps, class, cars) and the car and track
    /// data, and builds the race from them.
    /// </summary>
    public static class RaceLoader
    {
        /// <summary>The most cars in a race.</summary>
        public const int MAX_CARS = 12;
        /// <summary>Laps of a race set up at random.</summary>
        private const int QUICK_RACE_LAPS = 3;

        private static readonly object sync = new object();
        private static Dictionary<string, CarData> carsData;
        private static Dictionary<CarClass, List<string>> availableCars;
        private static List<string> carPatternsList;
        private static readonly Random random = new Random();
        private static volatile float loadProgress;

        #region Race setup

        private static GameMode gameMode;
        public static GameMode GameMode
        {
            get { return gameMode; }
            set { gameMode = value; }
        }

        private static List<PlayerIndex> playerIndices = new List<PlayerIndex>();
        /// <summary>The pads of the local players, in slot order.</summary>
        public static List<PlayerIndex> PlayerIndices
        {
            get { return playerIndices; }
            set { playerIndices = value; }
        }

        private static string selectedTrack;
        /// <summary>The track's name, as GetAvailableTracks gives it.</summary>
        public static string SelectedTrack
        {
            get { return selectedTrack; }
            set { selectedTrack = value; }
        }

        private static int lapNumber;
        public static int LapNumber
        {
            get { return lapNumber; }
            set { lapNumber = value; }
        }

        private static CarClass selectedClass;
        /// <summary>UNKNOWN lets each player pick any class.</summary>
        public static CarClass SelectedClass
        {
            get { return selectedClass; }
            set { selectedClass = value; }
        }

        private static bool handicapEnabled;
        public static bool HandicapEnabled
        {
            get { return handicapEnabled; }
            set { handicapEnabled = value; }
        }

        private static List<CarSelection> selectedCars = new List<CarSelection>();
        /// <summary>The human players' cars; AI cars are added by AddIA.</summary>
        public static List<CarSelection> SelectedCars
        {
            get { return selectedCars; }
        }

        /// <summary>Percentage of the race loaded so far.</summary>
        public static float LoadProgress
        {
            get { return loadProgress; }
            set { loadProgress = value; }
        }

        /// <summary>
        /// Sets up a complete random race on its own: a random track and class, the default laps,
        /// and AI cars filling the grid.
        /// </summary>
        public static void SetupQuickRace()
        {
            ResetData();
            List<string> tracks = GetAvailableTracks();
            lock (random)
                SelectedTrack = tracks[random.Next(tracks.Count)];
            LapNumber = QUICK_RACE_LAPS;
            SelectedClass = GetRandomCarClass();
            AddIA(MAX_CARS - PlayerIndices.Count, AIDifficulty.MEDIUM);
        }

        /// <summary>Clears the race set up so far, keeping the mode and the players.</summary>
        public static void ResetData()
        {
            SelectedCars.Clear();
            SelectedTrack = null;
            LapNumber = 0;
            SelectedClass = CarClass.UNKNOWN;
            HandicapEnabled = false;
        }

        /// <summary>
        /// Adds AI cars of the selected class (any class when none is set), each with a random
        /// car, colours and pattern.
        /// </summary>
        public static void AddIA(int count, AIDifficulty difficulty)
        {
            List<string> cars = AvailableCars[SelectedClass == CarClass.UNKNOWN ? CarClass.RANDOM : SelectedClass];
            lock (random)
            {
                for (int i = 0; i < count; i++)
                {
                    AICarSelection selection = new AICarSelection();
                    selection.CarName = cars[random.Next(cars.Count)];
                    selection.PrimaryColor = CarColors.GetColor((float)random.NextDouble());
                    selection.SecondaryColor = CarColors.GetColor((float)random.NextDouble());
                    selection.Pattern = random.Next(CarPatternsList.Count);
                    selection.Difficulty = difficulty;
                    SelectedCars.Add(selection);
                }
            }
        }

        /// <summary>
        /// Builds the race that is set up: the track with its records, and the cars on the grid
        /// in the order they were selected (a player's car for each local pad, AI cars, and the
        /// cars of players on other machines), with a ghost for each player's car. The setup is kept, so a restart loads the
        /// same race.
        /// </summary>
        public static Race LoadRace()
        {
            LoadProgress = 0;
            Track track = new Track(SelectedTrack);
            track.Records = TrackRecords.LoadRecords(SelectedTrack);
            LoadProgress = 10;
            Race race = new Race(track, LapNumber, HandicapEnabled);
            foreach (CarSelection selection in SelectedCars)
            {
                PlayerCarSelection player = selection as PlayerCarSelection;
                Car car;
                if (player != null && PlayerIndices.Contains(player.PlayerIndex))
                {
                    car = new PlayerCar(selection, player.PlayerIndex);
                    if (GameMode != GameMode.Attract)
                        race.AddGhost(new GhostCar(car));
                }
                else if (selection is AICarSelection)
                {
                    // Each AI keeps its own distance beside the racing line.
                    car = new AICar((AICarSelection)selection, ((race.Cars.Count % 5) - 2) * track.RoadWidth / 8);
                }
                else
                {
                    car = new NetworkCar(selection, Multiplayer.GamertagOf(selection));
                }
                race.AddCar(car);
                LoadProgress += 30f / SelectedCars.Count;
            }
            foreach (Tire tire in track.Tires)
                tire.AddToPhysics();
            LoadProgress = 45;
            return race;
        }

        /// <summary>A car for the menus, in no race.</summary>
        public static Car LoadCar(CarSelection selection)
        {
            return new Car(selection);
        }

        #endregion

        #region Data

        /// <summary>Every car model, by name.</summary>
        public static Dictionary<string, CarData> CarsData
        {
            get
            {
                LoadCarsData();
                return carsData;
            }
        }

        /// <summary>The car names of each class, and of RANDOM: every car.</summary>
        public static Dictionary<CarClass, List<string>> AvailableCars
        {
            get
            {
                LoadCarsData();
                return availableCars;
            }
        }

        /// <summary>The colour patterns' texture names, by index.</summary>
        public static List<string> CarPatternsList
        {
            get
            {
                LoadCarsData();
                return carPatternsList;
            }
        }

        /// <summary>The names of the tracks in the track data files.</summary>
        public static List<string> GetAvailableTracks()
        {
            List<string> tracks = new List<string>();
            foreach (string file in Directory.GetFiles(Path.Combine(Engine.ContentManager.RootDirectory, "Tracks"), "*.xml"))
                tracks.Add(Path.GetFileNameWithoutExtension(file));
            tracks.Sort(StringComparer.Ordinal);
            return tracks;
        }

        /// <summary>One of the eight classes.</summary>
        public static CarClass GetRandomCarClass()
        {
            lock (random)
                return (CarClass)random.Next(8);
        }

        /// <summary>Reads the cars data file once, whichever thread asks first.</summary>
        private static void LoadCarsData()
        {
            lock (sync)
            {
                if (carsData != null)
                    return;
                Dictionary<string, CarData> cars = new Dictionary<string, CarData>();
                Dictionary<CarClass, List<string>> byClass = new Dictionary<CarClass, List<string>>();
                List<string> patterns = new List<string>();
                for (CarClass c = CarClass.RANDOM; c <= CarClass.Formula; c++)
                    if (c != CarClass.UNKNOWN)
                        byClass[c] = new List<string>();

                XmlDocument document = new XmlDocument();
                document.Load(Path.Combine(Engine.ContentManager.RootDirectory, "Cars", "Cars.xml"));
                foreach (XmlNode node in document.DocumentElement.ChildNodes)
                {
                    if (node.Name == "Pattern")
                    {
                        patterns.Add(XmlHelper.GetXMLAttribute(node, "name"));
                    }
                    else if (node.Name == "Car")
                    {
                        CarAttributes attributes = new CarAttributes();
                        attributes.Class = (CarClass)Enum.Parse(typeof(CarClass), XmlHelper.GetXMLAttribute(node, "class"));
                        attributes.Speed = XmlHelper.ParseXMLFloatAttribute(node, "speed", 0.5f);
                        attributes.Acceleration = XmlHelper.ParseXMLFloatAttribute(node, "acceleration", 0.5f);
                        attributes.Handling = XmlHelper.ParseXMLFloatAttribute(node, "handling", 0.5f);
                        attributes.Grip = XmlHelper.ParseXMLFloatAttribute(node, "grip", 0.5f);
                        attributes.Braking = XmlHelper.ParseXMLFloatAttribute(node, "braking", 0.5f);
                        CarData data = new CarData();
                        data.Name = XmlHelper.GetXMLAttribute(node, "name");
                        data.Texture = XmlHelper.GetXMLAttribute(node, "texture");
                        data.ColorTexture = XmlHelper.GetXMLAttribute(node, "colorTexture");
                        data.Attributes = attributes;
                        cars[data.Name] = data;
                        byClass[attributes.Class].Add(data.Name);
                        byClass[CarClass.RANDOM].Add(data.Name);
                    }
                }
                availableCars = byClass;
                carPatternsList = patterns;
                carsData = cars;
            }
        }

        #endregion
    }
}
