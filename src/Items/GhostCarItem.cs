/*
 * Renders a ghost car with the GhostCar shader. Its material slots hold the car model's texture,
 * its colour texture and its pattern texture, plus the selection's primary and secondary colours.
 * It subscribes to the ghost's DataChanged event so ReloadCarData can swap those slots in place,
 * and it unsubscribes on Dispose. Each update it copies the ghost's position and angle and fades
 * it by the distance to the car it is linked to.
 */
using Barrage.Items._2D;
using Barrage.Meshes;
using LittleRacers.Logic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Barrage.Textures;
using Barrage.Shaders;
using Barrage.Meshes.Text;
using LittleRacers.Shaders;
using Microsoft.Xna.Framework.Audio;
using Barrage.Scenes;
using Barrage.Global;

namespace LittleRacers.Items
{
    class GhostCarItem : Barrage.Item
    {
        private GhostCar car;

        private Barrage.Meshes.Sized2DRectangleMesh mesh;

        public GhostCar GhostCar
        {
            get { return car; }
        }

        public GhostCarItem(GhostCar car)
        {
            this.car = car;

            car.DataChanged += new GhostCarDataChangedHandler(ReloadCarData);

            // Without a selection the textures are null and both colours white, but the same
            // number of slots is still added, so ReloadCarData can later write texture slots 1 and
            // 2 and colour slots 0 and 1.
            CarData data = (car.Selection == null) ? null : RaceLoader.CarsData[car.Selection.CarName];

            mesh = new Barrage.Meshes.Sized2DRectangleMesh(car.Size,
                (data == null) ? null : TextureManager.LoadTexture("Cars/Textures/" + data.Texture));
            mesh.FirstMaterial.Textures.Add((data == null) ? null :
                TextureManager.LoadTexture("Cars/Textures/" + data.ColorTexture));
            mesh.FirstMaterial.Textures.Add((data == null) ? null : TextureManager.LoadTexture("Cars/Patterns/" +
                RaceLoader.CarPatternsList[car.Selection.Pattern]));
            mesh.FirstMaterial.Vector4Parameters.Add((data == null) ? Vector4.One :
                car.Selection.PrimaryColor.ToVector4());
            mesh.FirstMaterial.Vector4Parameters.Add((data == null) ? Vector4.One :
                car.Selection.SecondaryColor.ToVector4());
            mesh.Shader = ShaderManager.Shaders["GhostCar"];

            this.addMesh(mesh);
        }

        /// <summary>
        /// Requires the ghost to have a selection now. It updates the main texture, the two added
        /// texture slots and both colour parameters rather than adding new ones.
        /// </summary>
        private void ReloadCarData()
        {
            CarData data = RaceLoader.CarsData[car.Selection.CarName];

            mesh.FirstMaterial.Texture = TextureManager.LoadTexture("Cars/Textures/" + data.Texture);
            mesh.FirstMaterial.Textures[1] = TextureManager.LoadTexture("Cars/Textures/" + data.ColorTexture);
            mesh.FirstMaterial.Textures[2] = TextureManager.LoadTexture("Cars/Patterns/" +
                RaceLoader.CarPatternsList[car.Selection.Pattern]);

            mesh.FirstMaterial.Vector4Parameters[0] = car.Selection.PrimaryColor.ToVector4();
            mesh.FirstMaterial.Vector4Parameters[1] = car.Selection.SecondaryColor.ToVector4();
        }

        protected override void DoUpdate()
        {
            Motion.Translation = new Vector3(car.Position, 0f);
            Motion.Rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, car.Angle);

            Visible = car.Enabled && car.AssociatedCar.State != CarState.EndFinished;
            // Alpha is (distance - 15) / 80, clamped to 0.2 to 0.7; at 55 units apart it is 40 /
            // 80 = 0.5, and below 31 units it stays at 0.2.
            Diffuse = new Color(1f, 1f, 1f, GameMath.Clamp(.2f, .7f,
                (Vector2.Distance(car.Position, car.AssociatedCar.Position) - 15f) / 80f));

            base.DoUpdate();
        }

        public override void Dispose()
        {
            if (car != null)
            {
                // A new delegate over the same method and target compares equal, so this removes
                // the handler added in the constructor.
                car.DataChanged -= new GhostCarDataChangedHandler(ReloadCarData);
            }

            car = null;
            mesh = null;

            base.Dispose();
        }
    }
}
