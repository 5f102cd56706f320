/*
 * Draws the race track as two rectangles the size of the track: the track texture, then a
 * see-through skid layer whose texture is set from outside. Each update it fades the item's tint
 * toward sandy brown during the countdown or a slowdown, and back toward white otherwise.
 */
using Barrage;
using Barrage.Items;
using LittleRacers.Logic;
using Barrage.Textures;
using Barrage.Meshes;
using Barrage.Global;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace LittleRacers.Items
{
    class TrackItem : Item
    {
        private Race race;

        Sized2DRectangleMesh mesh;

        Sized2DRectangleMesh skidMesh;
        /// <summary>
        /// Write-only: the skid layer's texture can be swapped in at any time after construction.
        /// </summary>
        public Texture2D SkidTexture
        {
            set
            {
                skidMesh.FirstMaterial.Texture = value;
            }
        }

        

        public TrackItem(Race race)
        {
            this.race = race;
            mesh = new Sized2DRectangleMesh(race.Track.Size, TextureManager.LoadTexture("Tracks/Textures/" + race.Track.Texture));
            addMesh(mesh);

            skidMesh = new Sized2DRectangleMesh(race.Track.Size, null);
            // An alpha of 192 out of 255 lets the track texture below show through the skid layer.
            skidMesh.FirstMaterial.Diffuse = new Color(255, 255, 255, 192);
            addMesh(skidMesh);
        }

        protected override void DoUpdate()
        {
            // The tint applies during the countdown, or while racing with IsSlowedDown set; every
            // other state fades back to white.
            bool tinted = race.RaceState == RaceState.Countdown || (race.RaceState == RaceState.Racing && race.IsSlowedDown);
            Color diffuse = tinted ? Color.SandyBrown : Color.White;
            // Passes the current tint, the target, a 0.25 factor and the last frame's seconds to
            // GameMath.Damping, so the tint moves over several frames instead of jumping.
            Diffuse = new Color(GameMath.Damping(Diffuse.ToVector3(), diffuse.ToVector3(), 0.25f, Timer.DefaultTimer.LastIntervalSeconds));
            base.DoUpdate();
        }

        public override void Dispose()
        {
            mesh = null;
            skidMesh = null;
            race = null;
            base.Dispose();
        }
    }
}
