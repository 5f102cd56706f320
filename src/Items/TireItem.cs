/*
 * Draws all of a track's tires as one particle mesh, with one particle per tire. The constructor
 * sizes the mesh to the tire count and gives each particle a random pale colour and a fixed size.
 * Every update then copies each tire's current position into its particle, in the order the track
 * lists the tires.
 */
using System;
using System.Linq;
using Barrage.Items;
using LittleRacers.Logic;
using Microsoft.Xna.Framework;
using Barrage.Meshes;
using Barrage.Global;
using Barrage.Textures;
using Barrage.Shaders;
using Barrage.Global.Vertex;

namespace LittleRacers.Items
{
    class TireItem : Item
    {
        /// <summary>
        /// Static, so all tire items draw their colours from one shared sequence.
        /// </summary>
        static FastRandom fastRandom = new FastRandom();

        Track track;
        ParticleMesh mesh;

        public TireItem(Track track)
        {
            this.track = track;

            //Creates the tire mesh
            mesh = new ParticleMesh(TextureManager.Textures["Tire"], track.Tires.Count, ShaderManager.Shaders["Tire"]);
            mesh.ParticleNumber = track.Tires.Count;

            UpdateData(true);

            addMesh(mesh);
        }

        private void UpdateData(bool initialize)
        {
            //Fills all tires with particle data
            int count = 0;
            foreach (Tire tire in track.Tires)
            {
                if (initialize)
                {
                    VertexPositionColorSize vertex = mesh.ParticleData[count];
                    // Random hue, saturation 0.1 to 0.2 and value 0.8 give pale tints.
                    vertex.Color = GameMath.HSVtoRGB(new Vector3(fastRandom.NextFloat(), 0.1f + fastRandom.NextFloat() * 0.1f, 0.8f));
                    vertex.Size = 12000;
                    mesh.ParticleData[count] = vertex;
                }

                // count is incremented only here, so particle i always matches the i-th tire. The
                // track must not hold more tires than the capacity set at construction.
                mesh.ParticleData[count++].Position = new Vector3(tire.Position, 0);
            }
        }

        /// <summary>
        /// Colours and sizes stay as they were set at construction; each frame only the positions
        /// are refreshed.
        /// </summary>
        protected override void DoUpdate()
        {
            UpdateData(false);

            base.DoUpdate();
        }

        public override void Dispose()
        {
            track = null;

            if (mesh != null)
                mesh.Dispose();
            mesh = null;

            base.Dispose();
        }
    }
}
