/*
 * Shows the selected track's thumbnail on a 512 by 288 rectangle drawn with the "Wave" shader, and
 * cross-fades from the previous thumbnail to the new one. Each update reads the LRGUISelectedTrack
 * set through GUIItem and moves to the left or right spot. It then loads the track's thumbnail,
 * reusing it if TextureManager already holds it. Finally it gives the shader an old texture, a new
 * texture and a blend factor between them.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Barrage.Elements;
using Barrage.Global.Timer;
using Barrage.Items._2D;
using Barrage.Global;
using Barrage.Textures;
using LittleRacers.GUI;
using Barrage.Shaders;

#endregion

namespace LittleRacers.Items
{
    class SelectedTrackItem : Barrage.Items._2D.Rectangle
    {
        private LRGUISelectedTrack guiItem;
        public LRGUISelectedTrack GUIItem
        {
            set { guiItem = value; }
        }

        private Vector3 LeftPosition = new Vector3(-320, 80, 0);
        private Vector3 RightPosition = new Vector3(320, 0, 0);
        private float IconBlendTime = 500f;
        private long lastIconChange;

        public SelectedTrackItem()
            : base(null, new Vector2(512f, 288f))
        {
            motion.Translation = RightPosition;
            RectangleMesh.Shader = ShaderManager.Shaders["Wave"];

            // The update reads Textures[1] and writes FloatParameters[0] by index, so these slots
            // must exist before the first update.
            RectangleMesh.FirstMaterial.Textures.Add(null);
            RectangleMesh.FirstMaterial.FloatParameters.Add(0f);
        }

        protected override void DoUpdate()
        {
            // The item stays hidden until GUIItem has been set.
            Visible = guiItem != null;

            if (guiItem != null)
            {
                motion.Translation = guiItem.Position == SelectedTrackPosition.Right ? RightPosition : LeftPosition;
                string trackTexturePath = "Tracks/Thumbnails/" + guiItem.CurrentTrack;

                Texture oldTexture = RectangleMesh.FirstMaterial.Textures[1];

                Texture2D newTexture;
                if (!TextureManager.TryGetValue(trackTexturePath, out newTexture))
                    newTexture = TextureManager.LoadTexture(trackTexturePath, true);

                // On a track change, slot 0 keeps the outgoing thumbnail and the blend restarts
                // from 0. On the first load nothing was shown yet, so slot 0 also gets the new
                // texture.
                if (oldTexture != newTexture)
                {
                    RectangleMesh.FirstMaterial.Textures[0] = oldTexture != null ? oldTexture : newTexture;
                    lastIconChange = Timer.DefaultTimer.TotalTime;
                    RectangleMesh.FirstMaterial.FloatParameters[0] = 0f;
                }

                RectangleMesh.FirstMaterial.Textures[1] = newTexture;

                // Elapsed time over IconBlendTime: 250 time units after a change gives 0.5, and
                // 500 gives 1. Because IconBlendTime is a float, the division does not truncate to
                // whole steps.
                float blendFactor = GameMath.Interpolate(0, 1,
                        (Timer.DefaultTimer.TotalTime - lastIconChange) / IconBlendTime);

                RectangleMesh.FirstMaterial.FloatParameters[0] = blendFactor;
            }

            base.DoUpdate();
        }
    }
}
