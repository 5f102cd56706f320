/*
 * Draws one player's slot on the player-select screen: a name line, a picture in a black frame,
 * and a ready icon, all placed relative to the node. Each update reads the LRGUIPlayerSelect set
 * through PlayerSelect. The pad's connection state dims the picture and frame and hides the name.
 * The picture and name come from PlayerCar by player index, and the ready flag shows the icon. The
 * node then moves itself along a row by player index.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Barrage.Elements;
using Barrage.Items._2D;
using Barrage.Global;
using Barrage.Global.Timer;
using Barrage.Meshes.Text;
using Barrage.Input;
using Barrage.Shaders;
using Barrage.Textures;
using LittleRacers.GUI;
using LittleRacers.Logic;

#endregion

namespace LittleRacers.Nodes
{
    class PlayerSelectNode : Node
    {
        private const float PLAYER_X = 0f;
        private const float PLAYER_Y = 85f;
        private const float PICTURE_X = 0f;
        private const float PICTURE_Y = 5f;
        private const float TITLE_SCALE = 0.7f;
        private const float TITLE_WIDTH = 300f;
        private const float TITLE_HEIGHT = 38f;
        private const float PICTURE_SIZE = 96f;
        private const float BORDER = 2f;
        private const float READY_X = 0f;
        private const float READY_Y = -90f;
        private const float READY_SCALE = 64f;
        private const string READY_TEXTURE = "GUI/Ready";

        /// <summary>
        /// Player index i sits at x = BaseX + OffsetX * i. Indices 0 to 3 land at -450, -150, 150
        /// and 450, all at height BaseY.
        /// </summary>
        private const float BaseX = -450f;
        private const float OffsetX = 300f;
        private const float BaseY = 100f;

        private BasicTextBox playerText;
        private Barrage.Items._2D.Rectangle pictureRectangle;
        private Barrage.Items._2D.Rectangle borderRectangle;
        private Barrage.Items._2D.Rectangle readyIcon;

        private LRGUIPlayerSelect playerSelect;

        public PlayerSelectNode()
            : base()
        {
            playerText = new BasicTextBox(
                BitmapFontManager.Fonts["GUI"],
                new TextBoxDrawProperties(HorizontalAlignment.Center,
                new Vector2(TITLE_WIDTH, TITLE_HEIGHT), TITLE_SCALE,
                VerticalAlignment.Center, Vector2.Zero));
            playerText.Motion.Translation = new Vector3(PLAYER_X, PLAYER_Y, 0f);
            playerText.Text = "";
            addElement(playerText);

            readyIcon = new Barrage.Items._2D.Rectangle(TextureManager.Textures[READY_TEXTURE],
                new Vector2(READY_SCALE));
            readyIcon.Motion.Translation = new Vector3(READY_X, READY_Y, 0f);
            // Hidden until the update sees the player marked ready.
            readyIcon.Visible = false;
            addElement(readyIcon);

            // The border is the picture plus BORDER on each side, so it shows a BORDER-wide frame
            // around it.
            borderRectangle = new Barrage.Items._2D.Rectangle(new Vector2(PICTURE_SIZE + BORDER * 2), Color.Black);
            borderRectangle.Motion.Translation = new Vector3(PICTURE_X, PICTURE_Y, 0f);
            borderRectangle.Diffuse = Color.Black;
            addElement(borderRectangle);

            // The texture starts null. The update replaces it every pass with the player's
            // picture.
            pictureRectangle = new Barrage.Items._2D.Rectangle(null,
                new Vector2(PICTURE_SIZE, PICTURE_SIZE));
            pictureRectangle.Motion.Translation = new Vector3(PICTURE_X, PICTURE_Y, 0f);
            addElement(pictureRectangle);
        }

        public LRGUIPlayerSelect PlayerSelect
        {
            set
            {
                playerSelect = value;
            }
            get { return playerSelect; }
        }

        /// <summary>
        /// PlayerSelect must be set before the first update, because every step here reads it
        /// without a null check.
        /// </summary>
        protected override void DoUpdate()
        {
            bool connected = Barrage.Input.Gamepad.Instance(playerSelect.PlayerIndex).Connected;
            // A disconnected pad draws the picture and frame at 30% opacity, so the slot stays in
            // place but looks inactive.
            float pictureOpacity = connected ? 1f : 0.3f;
            pictureRectangle.Diffuse = new Color(Color.White, pictureOpacity);
            borderRectangle.Diffuse = new Color(Color.Black, pictureOpacity);

            pictureRectangle.RectangleMesh.FirstMaterial.Texture = PlayerCar.GetPlayerPicture(playerSelect.PlayerIndex);
            playerText.Text = PlayerCar.GetPlayerName(playerSelect.PlayerIndex);
            // The name is hidden while the pad is disconnected, even though the dimmed picture
            // still shows.
            playerText.Visible = connected;

            readyIcon.Visible = PlayerSelect.Ready;

            UpdatePosition();

            base.DoUpdate();
        }

        private void UpdatePosition()
        {
            // PlayerIndex One to Four casts to 0 to 3, which is the slot's column.
            int idx = (int)playerSelect.PlayerIndex;

            motion.Translation = new Vector3(
                BaseX + OffsetX * idx,
                BaseY,
                0);
        }
    }
}
