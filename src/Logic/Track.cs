using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Barrage.Global;
using Microsoft.Xna.Framework;

namespace LittleRacers.Logic
{
    /// <summary>
    /// A track, read from its data file: its size and texture, the racing line that laps,
    /// progress, wrong way and the AI follow, the road around it, the start grid and the tyres.
    /// </summary>
    public class Track
    {
        /// <summary>Grip and skid colour of the road and of the grass beside it.</summary>
        private static readonly TrackSurfaceData Road = new TrackSurfaceData(1f, new Color(40, 40, 40));
        private static readonly TrackSurfaceData Grass = new TrackSurfaceData(0.55f, new Color(70, 50, 20));

        private readonly List<Vector2> line = new List<Vector2>();
        /// <summary>Distance along the line at each point.</summary>
        private readonly List<float> distances = new List<float>();
        private readonly List<Vector2> gridPositions = new List<Vector2>();
        private readonly List<float> gridAngles = new List<float>();

        /// <summary>Reads Content/Tracks/name.xml.</summary>
        public Track(string name)
        {
            XmlDocument document = new XmlDocument();
            document.Load(Path.Combine(Engine.ContentManager.RootDirectory, "Tracks", name + ".xml"));
            XmlNode root = document.DocumentElement;
            this.name = name;
            texture = XmlHelper.GetXMLAttribute(root, "texture");
            size = new Vector2(XmlHelper.ParseXMLFloatAttribute(root, "width", 1280), XmlHelper.ParseXMLFloatAttribute(root, "height", 720));
            roadWidth = XmlHelper.ParseXMLFloatAttribute(root, "roadWidth", 90);
            tires = new List<Tire>();
            foreach (XmlNode node in root.ChildNodes)
            {
                Vector2 point = new Vector2(XmlHelper.ParseXMLFloatAttribute(node, "x", 0), XmlHelper.ParseXMLFloatAttribute(node, "y", 0));
                switch (node.Name)
                {
                    case "Point":
                        line.Add(point);
                        break;
                    case "Grid":
                        gridPositions.Add(point);
                        gridAngles.Add(XmlHelper.ParseXMLFloatAttribute(node, "angle", 0));
                        break;
                    case "Tire":
                        Tires.Add(new Tire(point));
                        break;
                }
            }
            float length = 0;
            for (int i = 0; i < line.Count; i++)
            {
                distances.Add(length);
                length += Vector2.Distance(line[i], line[(i + 1) % line.Count]);
            }
            this.length = length;
        }

        private string name;
        public string Name
        {
            get { return name; }
        }

        private Vector2 size;
        public Vector2 Size
        {
            get { return size; }
        }

        private string texture;
        /// <summary>Texture under Tracks/Textures/.</summary>
        public string Texture
        {
            get { return texture; }
        }

        private float roadWidth;
        public float RoadWidth
        {
            get { return roadWidth; }
        }

        private float length;
        /// <summary>Length of the racing line, once round.</summary>
        public float Length
        {
            get { return length; }
        }

        private List<Tire> tires;
        public List<Tire> Tires
        {
            get { return tires; }
        }

        private TrackRecords records;
        public TrackRecords Records
        {
            get { return records; }
            set { records = value; }
        }

        public Vector2 GridPosition(int place)
        {
            return gridPositions[place];
        }

        public float GridAngle(int place)
        {
            return gridAngles[place];
        }

        /// <summary>Road within half the road width of the racing line; grass beyond.</summary>
        public TrackSurfaceData GetSurfaceData(Vector2 position)
        {
            return DistanceFromLine(position) <= RoadWidth / 2 ? Road : Grass;
        }

        /// <summary>How far the point is from the racing line.</summary>
        public float DistanceFromLine(Vector2 position)
        {
            return Vector2.Distance(position, PointAt(Progress(position)));
        }

        /// <summary>
        /// The distance along the racing line, from the start line, of the line's point nearest
        /// to the given one (0 to Length).
        /// </summary>
        public float Progress(Vector2 position)
        {
            float best = float.MaxValue, progress = 0;
            for (int i = 0; i < line.Count; i++)
            {
                Vector2 a = line[i], b = line[(i + 1) % line.Count];
                Vector2 segment = b - a;
                float t = MathHelper.Clamp(Vector2.Dot(position - a, segment) / segment.LengthSquared(), 0, 1);
                float distance = Vector2.DistanceSquared(position, a + segment * t);
                if (distance < best)
                {
                    best = distance;
                    progress = distances[i] + segment.Length() * t;
                }
            }
            return progress;
        }

        /// <summary>The point of the racing line at that distance along it (any distance).</summary>
        public Vector2 PointAt(float progress)
        {
            int i = Segment(ref progress);
            Vector2 a = line[i], b = line[(i + 1) % line.Count];
            return a + (b - a) * (progress / Vector2.Distance(a, b));
        }

        /// <summary>The direction of the racing line at that distance along it.</summary>
        public Vector2 DirectionAt(float progress)
        {
            int i = Segment(ref progress);
            return Vector2.Normalize(line[(i + 1) % line.Count] - line[i]);
        }

        /// <summary>The segment holding that distance; leaves the distance into the segment.</summary>
        private int Segment(ref float progress)
        {
            progress = ((progress % Length) + Length) % Length;
            int i = distances.BinarySearch(progress);
            if (i < 0)
                i = ~i - 1;
            progress -= distances[i];
            return i;
        }
    }
}
