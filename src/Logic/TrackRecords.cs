using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;
using Barrage.Global;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;

namespace LittleRacers.Logic
{
    /// <summary>
    /// The best laps on a track, the fastest few of each class, kept in a file per track in the
    /// game's storage container.
    /// </summary>
    public class TrackRecords
    {
        /// <summary>How many laps of each class are kept.</summary>
        public const int RECORDS_PER_CLASS = 12;

        private readonly List<RecordEntry> entries = new List<RecordEntry>();

        private TrackRecords(string trackName)
        {
            this.trackName = trackName;
        }

        private string trackName;
        public string TrackName
        {
            get { return trackName; }
        }

        /// <summary>
        /// Reads the track's records; an empty table when there is no storage, no file, or the file
        /// cannot be read.
        /// </summary>
        public static TrackRecords LoadRecords(string trackName)
        {
            TrackRecords records = new TrackRecords(trackName);
            string file = FileName(trackName);
            if (file == null || !File.Exists(file))
                return records;
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(file);
                foreach (XmlNode node in document.DocumentElement.ChildNodes)
                {
                    if (node.Name != "Record")
                        continue;
                    DummyCarSelection car = new DummyCarSelection();
                    car.CarName = XmlHelper.GetXMLAttribute(node, "car");
                    car.PrimaryColor = new Color { PackedValue = Convert.ToUInt32(XmlHelper.GetXMLAttribute(node, "primary"), 16) };
                    car.SecondaryColor = new Color { PackedValue = Convert.ToUInt32(XmlHelper.GetXMLAttribute(node, "secondary"), 16) };
                    car.Pattern = XmlHelper.ParseXMLIntAttribute(node, "pattern", 0);
                    RecordEntry entry = new RecordEntry();
                    entry.ProfileName = XmlHelper.GetXMLAttribute(node, "name");
                    entry.LapTime = XmlHelper.ParseXMLIntAttribute(node, "time", int.MaxValue);
                    entry.Class = (CarClass)Enum.Parse(typeof(CarClass), XmlHelper.GetXMLAttribute(node, "class"));
                    entry.Car = car;
                    records.entries.Add(entry);
                }
            }
            catch (Exception)
            {
                records.entries.Clear();
            }
            return records;
        }

        /// <summary>The laps of that class, fastest first; UNKNOWN gives every class.</summary>
        public ReadOnlyCollection<RecordEntry> GetRecords(CarClass carClass)
        {
            List<RecordEntry> list = entries.FindAll(e => carClass == CarClass.UNKNOWN || e.Class == carClass);
            list.Sort((a, b) => a.LapTime.CompareTo(b.LapTime));
            return list.AsReadOnly();
        }

        /// <summary>The best time of that class, or int.MaxValue when there is none.</summary>
        public int BestLap(CarClass carClass)
        {
            ReadOnlyCollection<RecordEntry> list = GetRecords(carClass);
            return list.Count > 0 ? list[0].LapTime : int.MaxValue;
        }

        /// <summary>
        /// Offers a lap: it is kept when it is among the fastest of its class, and the file is
        /// saved. True when it was kept.
        /// </summary>
        public bool AddLap(RecordEntry entry)
        {
            ReadOnlyCollection<RecordEntry> list = GetRecords(entry.Class);
            if (list.Count >= RECORDS_PER_CLASS && entry.LapTime >= list[RECORDS_PER_CLASS - 1].LapTime)
                return false;
            entries.Add(entry);
            list = GetRecords(entry.Class);
            for (int i = RECORDS_PER_CLASS; i < list.Count; i++)
                entries.Remove(list[i]);
            Save();
            return true;
        }

        private void Save()
        {
            string file = FileName(TrackName);
            if (file == null)
                return;
            try
            {
                XmlDocument document = new XmlDocument();
                XmlNode root = document.CreateElement("Records");
                XmlHelper.SetXMLAttribute(root, "track", TrackName, document);
                document.AppendChild(root);
                foreach (RecordEntry entry in entries)
                {
                    XmlNode node = document.CreateElement("Record");
                    XmlHelper.SetXMLAttribute(node, "name", entry.ProfileName, document);
                    XmlHelper.SetXMLIntAttribute(node, "time", entry.LapTime, document);
                    XmlHelper.SetXMLAttribute(node, "class", entry.Class.ToString(), document);
                    XmlHelper.SetXMLAttribute(node, "car", entry.Car.CarName, document);
                    XmlHelper.SetXMLAttribute(node, "primary", entry.Car.PrimaryColor.PackedValue.ToString("X8"), document);
                    XmlHelper.SetXMLAttribute(node, "secondary", entry.Car.SecondaryColor.PackedValue.ToString("X8"), document);
                    XmlHelper.SetXMLIntAttribute(node, "pattern", entry.Car.Pattern, document);
                    root.AppendChild(node);
                }
                document.Save(file);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>The track's records file in the game's container, or null with no storage.</summary>
        private static string FileName(string trackName)
        {
            StorageDevice device = Engine.GlobalStorageDevice;
            if (device == null || !device.IsConnected)
                return null;
            StorageContainer container = device.OpenContainer("LittleRacers");
            string file = Path.Combine(container.Path, "Records_" + trackName + ".xml");
            container.Dispose();
            return file;
        }
    }
}
