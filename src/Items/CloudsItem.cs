/*
 * Builds one cloud layer the size of the track, with random shader parameters. The constructor
 * creates a rectangle mesh of the track's size with the Cloud texture. It then adds five random
 * Vector4 parameters for the Clouds shader, picks a black or light grey diffuse colour, and
 * offsets the item by half the track size.
 */
using Barrage.Items;
using LittleRacers.Logic;
using Barrage.Meshes;
using Barrage.Textures;
using Barrage.Shaders;
using Barrage.Global;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LittleRacers.Items
{
    class CloudsItem : Item
    {
        public CloudsItem(Race race)
        {
            Sized2DRectangleMesh mesh = new Sized2DRectangleMesh(race.Track.Size, TextureManager.Textures["Cloud"]);

            FastRandom rand = new FastRandom();

            // Four parameter vectors, each with x in [0, 0.02), y in [0, 0.03), and z and w in
            // [0.8, 1.9); the Clouds shader decides what they mean.
            mesh.FirstMaterial.Vector4Parameters.Add(new Vector4(rand.NextFloat() * 0.02f, rand.NextFloat() * 0.03f, 0.8f + rand.NextFloat() * 1.1f, 0.8f + rand.NextFloat() * 1.1f));
            mesh.FirstMaterial.Vector4Parameters.Add(new Vector4(rand.NextFloat() * 0.02f, rand.NextFloat() * 0.03f, 0.8f + rand.NextFloat() * 1.1f, 0.8f + rand.NextFloat() * 1.1f));
            mesh.FirstMaterial.Vector4Parameters.Add(new Vector4(rand.NextFloat() * 0.02f, rand.NextFloat() * 0.03f, 0.8f + rand.NextFloat() * 1.1f, 0.8f + rand.NextFloat() * 1.1f));
            mesh.FirstMaterial.Vector4Parameters.Add(new Vector4(rand.NextFloat() * 0.02f, rand.NextFloat() * 0.03f, 0.8f + rand.NextFloat() * 1.1f, 0.8f + rand.NextFloat() * 1.1f));

            // numCentral is 0 to 4. The fifth vector gives that many leading components values in
            // [0.25, 0.45) and zeroes the rest; for example, 2 gives (a, b, 0, 0).
            int numCentral = rand.Next(5);
            mesh.FirstMaterial.Vector4Parameters.Add(new Vector4(numCentral > 0 ? 0.25f + rand.NextFloat() * 0.2f : 0f, numCentral > 1 ? 0.25f + rand.NextFloat() * 0.2f : 0f,
                numCentral > 2 ? 0.25f + rand.NextFloat() * 0.2f : 0f, numCentral > 3 ? 0.25f + rand.NextFloat() * 0.2f : 0));

            // Next(2) returns only 0 or 1, so one of the two cases always sets the diffuse colour.
            int blackOrWhite = rand.Next(2);
            switch (blackOrWhite)
            {
                case 0:
                    mesh.FirstMaterial.Diffuse = new Color(0, 0, 0);
                    break;
                case 1:
                    mesh.FirstMaterial.Diffuse = new Color(0.8f, 0.8f, 0.8f);
                    break;
            }

            mesh.Shader = ShaderManager.Shaders["Clouds"];

            addMesh(mesh);

            // Offsets the item by half the track size in x and y, with z at 0.
            motion.Translation = new Vector3(race.Track.Size / 2, 0);
        }
    }
}
