/*
 * A scene node holding the track item, which it moves by half the track size, and a tire item,
 * added only when the track has tires. SkidTexture passes straight through to the track item.
 */
using Barrage;
using Microsoft.Xna.Framework;
using Barrage.Meshes;
using LittleRacers.Shaders;
using LittleRacers.Logic;
using LittleRacers.Items;
using Barrage.Meshes.Text;
using Barrage.Shaders;
using Microsoft.Xna.Framework.Graphics;
using Barrage.Global;
using Barrage.Textures;

namespace LittleRacers.Nodes
{
    class TrackNode : Barrage.Elements.Node
    {
        private TrackItem item;

        public Texture2D SkidTexture
        {
            set { item.SkidTexture = value; }
        }

        public TrackNode(Race race)
        {
            item = new TrackItem(race);
            this.item.Motion.Translation = new Vector3(race.Track.Size / 2, 0f);
            addElement(item);

            if (race.Track.Tires.Count > 0)
            {
                this.addElement(new TireItem(race.Track));
            }
        }

        public override void Dispose()
        {
            item = null;
            base.Dispose();
        }
    }
}
