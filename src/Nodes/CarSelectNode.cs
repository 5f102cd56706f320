/*
 * Shows one player's car selection panel: a title, the car class, the car name, the primary and
 * secondary color swatches, a preview of the car drawn with the "CAR" shader, five attribute bars
 * with icons, and a ready icon. The constructor only builds and places these elements with empty
 * or zero content. Each DoUpdate then reads the assigned CarSelect and, in order, places the panel
 * in its screen quadrant and fills in the texts, car preview, bars and ready state. CarSelect must
 * be set before the first update, because every update step dereferences it.
 */
using Barrage;
using Barrage.Elements;
using Microsoft.Xna.Framework.Graphics;
using Barrage.Meshes;
using Barrage.Items._2D;
using Barrage.Textures;
using Barrage.Shaders;
using Microsoft.Xna.Framework;
using Barrage.Meshes.Text;
using Barrage.Global;
using Barrage.Language;
using LittleRacers.Logic;
using LittleRacers.GUI;
using Rectangle = Barrage.Items._2D.Rectangle;

namespace LittleRacers.Nodes
{
    class CarSelectNode : Node
    {
        const float CLASS_X = -215;
        const float CLASS_Y = 57;

        const float CAR_NAME_X = -215;
        const float CAR_NAME_Y = 20;

        const float TITLE_X = 0;
        const float TITLE_Y = 88;
        const float TITLE_SCALE = 1;
        const float TITLE_WIDTH = 470;
        const float TITLE_HEIGHT = 38;

        const float COLOR_SIZE = 32;

        const float PRIMARY_COLOR_X = -195;
        const float PRIMARY_COLOR_Y = -40;

        const float SECONDARY_COLOR_X = -195;
        const float SECONDARY_COLOR_Y = -85;

        const string COLOR_TEXTURE = "GUI/Color";

        const float CAR_X = -85;
        const float CAR_Y = -65;
        const float CAR_SCALE = 2.5f;

        const float ATTRIB_BASE_X = 25;
        const float ATTRIB_BASE_Y = -100;
        const float ATTRIB_SCALE = 32;
        const float ATTRIB_INC = 32;
        const float ATTRIB_BAR_BASE_X = 25;
        const float ATTRIB_BAR_BASE_Y = -84;
        const float ATTRIB_MAX_HEIGHT = 150;
        const float ATTRIB_MIN_HEIGHT = 32;
        const float ATTRIB_BAR_WIDTH = 32;
        const float ATTRIB_DAMPING = 0.1f;

        /// <summary>
        /// Border widths passed to each BorderedRectangle bar, in the order that BorderedRectangle
        /// expects.
        /// </summary>
        float[] ATTRIB_BAR_BORDERS = new float[] { 13, 13, 15, 15 };

        const string ATTRIB_BAR_TEXTURE = "GUI/AttributesBar";
        const string ATTRIB_SPEED_TEXTURE = "GUI/Attributes/Speed";
        const string ATTRIB_ACCEL_TEXTURE = "GUI/Attributes/Acceleration";
        const string ATTRIB_HANDLING_TEXTURE = "GUI/Attributes/Handling";
        const string ATTRIB_GRIP_TEXTURE = "GUI/Attributes/Grip";
        const string ATTRIB_BRAKE_TEXTURE = "GUI/Attributes/Brake";

        const float READY_X = 205;
        const float READY_Y = 0;
        const float READY_SCALE = 64;
        const string READY_TEXTURE = "GUI/Ready";

        const float Width = 470;
        const float Height = 230;

        const float OffsetX = 50;
        const float OffsetY = 0;

        BasicTextBox titleText;
        BasicText classText;
        BasicText carText;

        Rectangle primaryColorRectangle;
        Rectangle secondaryColorRectangle;

        Rectangle carImageRectangle;

        Rectangle readyIcon;

        Rectangle[] attributesIcons;
        Item[] attributesBars;
        /// <summary>
        /// Smoothed bar values, four rows of five. A row is chosen by CarSelect.PlayerIndex cast to
        /// int, and the column is the attribute index.
        /// </summary>
        float[][] attributesDamping;

        LRGUICarSelect carSelect;

        public CarSelectNode()
        {
            titleText = new BasicTextBox(BitmapFontManager.Fonts["GUI"],
                new TextBoxDrawProperties(HorizontalAlignment.Center, new Vector2(TITLE_WIDTH, TITLE_HEIGHT), TITLE_SCALE, VerticalAlignment.Center, Vector2.Zero));
            titleText.Motion.Translation = new Vector3(TITLE_X, TITLE_Y, 0);
            titleText.Text = "";
            addElement(titleText);

            classText = new BasicText(BitmapFontManager.Fonts["GUI"]);
            classText.Motion.Translation = new Vector3(CLASS_X, CLASS_Y, 0);
            classText.Text = "";
            addElement(classText);

            carText = new BasicText(BitmapFontManager.Fonts["GUI"]);
            carText.Motion.Translation = new Vector3(CAR_NAME_X, CAR_NAME_Y, 0);
            carText.Text = "";
            addElement(carText);

            readyIcon = new Rectangle(TextureManager.Textures[READY_TEXTURE], new Vector2(READY_SCALE));
            readyIcon.Motion.Translation = new Vector3(READY_X, READY_Y, 0);
            readyIcon.Visible = false;

            addElement(readyIcon);

            primaryColorRectangle = new Rectangle(TextureManager.Textures[COLOR_TEXTURE], new Vector2(COLOR_SIZE));
            primaryColorRectangle.Motion.Translation = new Vector3(PRIMARY_COLOR_X, PRIMARY_COLOR_Y, 0);
            addElement(primaryColorRectangle);

            secondaryColorRectangle = new Rectangle(TextureManager.Textures[COLOR_TEXTURE], new Vector2(COLOR_SIZE));
            secondaryColorRectangle.Motion.Translation = new Vector3(SECONDARY_COLOR_X, SECONDARY_COLOR_Y, 0);
            addElement(secondaryColorRectangle);

            // Starts with no texture and zero size; UpdateCar sets both once a car exists.
            carImageRectangle = new Rectangle(null, new Vector2(0, 0));
            carImageRectangle.RectangleMesh.Shader = ShaderManager.Shaders["CAR"];
            carImageRectangle.Motion.Translation = new Vector3(CAR_X, CAR_Y, 0);
            carImageRectangle.Motion.Scale = new Vector3(CAR_SCALE, CAR_SCALE, 1);
            // Three shader vectors are added in order. UpdateCar overwrites entries 0 and 1 with
            // the primary and secondary colors, and entry 2 keeps this value.
            carImageRectangle.RectangleMesh.FirstMaterial.Vector4Parameters.Add(Color.White.ToVector4());
            carImageRectangle.RectangleMesh.FirstMaterial.Vector4Parameters.Add(Color.White.ToVector4());
            carImageRectangle.RectangleMesh.FirstMaterial.Vector4Parameters.Add(new Vector4(-0.25f, -0.25f, 0, 1));
            // Appends two slots so that the Textures[1] and Textures[2] writes in UpdateCar have
            // an entry to replace.
            carImageRectangle.RectangleMesh.FirstMaterial.Textures.Add(null);
            carImageRectangle.RectangleMesh.FirstMaterial.Textures.Add(null);
            addElement(carImageRectangle);

            attributesBars = new Item[5];
            attributesIcons = new Rectangle[5];

            attributesDamping = new float[4][];
            for (int a = 0; a < 4; a++)
            {
                attributesDamping[a] = new float[5];
                for (int b = 0; b < 5; b++)
                {
                    attributesDamping[a][b] = 0;
                }
            }

            // Bars and icons share the column x = 25 + 32 × a, so a = 4 sits at 153. Bars grow
            // from y = -84, and icons sit at y = -100.
            for (int a = 0; a < 5; a++)
            {
                BorderedRectangle br = new BorderedRectangle(TextureManager.Textures[ATTRIB_BAR_TEXTURE], Vector2.Zero, ATTRIB_BAR_BORDERS);
                Item item = new Item(br);
                item.Motion.Translation = new Vector3(ATTRIB_BAR_BASE_X + (ATTRIB_INC * a), ATTRIB_BAR_BASE_Y, 0);
                addElement(item);
                attributesBars[a] = item;

                string icon;
                // The order speed, acceleration, handling, grip, brake here must match the indices
                // that UpdateCar passes to SetAttributeBarScale. Any index past 3 gets the brake
                // icon.
                switch (a)
                {
                    case 0:
                        icon = ATTRIB_SPEED_TEXTURE;
                        break;
                    case 1:
                        icon = ATTRIB_ACCEL_TEXTURE;
                        break;
                    case 2:
                        icon = ATTRIB_HANDLING_TEXTURE;
                        break;
                    case 3:
                        icon = ATTRIB_GRIP_TEXTURE;
                        break;
                    default:
                        icon = ATTRIB_BRAKE_TEXTURE;
                        break;
                }

                Rectangle r = new Rectangle(TextureManager.Textures[icon], new Vector2(ATTRIB_SCALE, ATTRIB_SCALE));
                r.Motion.Translation = new Vector3(ATTRIB_BASE_X + (ATTRIB_INC * a), ATTRIB_BASE_Y, 0);
                addElement(r);
                attributesIcons[a] = r;
            }
        }

        public LRGUICarSelect CarSelect
        {
            get { return carSelect; }
            set { carSelect = value; }
        }

        /// <summary>
        /// Throws if CarSelect has not been assigned.
        /// </summary>
        private Car Car
        {
            get { return carSelect.Car; }
        }

        /// <summary>
        /// Returns the texture already held by TextureManager under "Cars/Textures/&lt;name&gt;",
        /// and loads it only when it is missing. Repeated calls every frame therefore do not reload
        /// it.
        /// </summary>
        protected Texture2D GetCarTexture(string name)
        {
            Texture2D t;
            string texturepath = "Cars/Textures/" + name;
            if (!TextureManager.TryGetValue(texturepath, out t))
            {
                t = TextureManager.LoadTexture(texturepath, true);
            }

            return t;
        }

        /// <summary>
        /// Same lookup-then-load as GetCarTexture, under "Cars/Patterns/".
        /// </summary>
        protected Texture2D GetCarPattern(string name)
        {
            Texture2D t;
            string texturepath = "Cars/Patterns/" + name;
            if (!TextureManager.TryGetValue(texturepath, out t))
            {
                t = TextureManager.LoadTexture(texturepath, true);
            }

            return t;
        }

        /// <summary>
        /// Runs every frame. It reassigns the textures, colors, name, rotation and bar targets, so
        /// changes in CarSelect show up on the next update.
        /// </summary>
        protected void UpdateCar()
        {
            carImageRectangle.Visible = Car != null;
            if (Car != null)
            {
                carImageRectangle.RectangleMesh.FirstMaterial.Texture = GetCarTexture(Car.Data.Texture);
                carImageRectangle.RectangleMesh.FirstMaterial.Textures[1] = GetCarTexture(Car.Data.ColorTexture);
                // CarSelect.Pattern is used as an index into RaceLoader.CarPatternsList.
                carImageRectangle.RectangleMesh.FirstMaterial.Textures[2] = GetCarPattern(RaceLoader.CarPatternsList[CarSelect.Pattern]);
                carImageRectangle.RectangleMesh.Size = Logic.Car.Size;
                carImageRectangle.RectangleMesh.FirstMaterial.Vector4Parameters[0] = CarSelect.PrimaryColor.ToVector4();
                carImageRectangle.RectangleMesh.FirstMaterial.Vector4Parameters[1] = CarSelect.SecondaryColor.ToVector4();
                primaryColorRectangle.Diffuse = CarSelect.PrimaryColor;
                secondaryColorRectangle.Diffuse = CarSelect.SecondaryColor;
                carText.Text = Car.Selection.CarName;
                carImageRectangle.Motion.Rotation = Microsoft.Xna.Framework.Quaternion.CreateFromAxisAngle(Microsoft.Xna.Framework.Vector3.UnitZ, CarSelect.CarRotation);

                SetAttributeBarScale(0, Car.Attributes.Speed);
                SetAttributeBarScale(1, Car.Attributes.Acceleration);
                SetAttributeBarScale(2, Car.Attributes.Handling);
                SetAttributeBarScale(3, Car.Attributes.Grip);
                SetAttributeBarScale(4, Car.Attributes.Braking);
            }
            else
            {
                // With no car, the preview is hidden and every bar eases toward zero instead of
                // snapping to it.
                for (int a = 0; a < 5; a++)
                {
                    SetAttributeBarScale(a, 0);
                }
            }
        }

        /// <summary>
        /// Moves the stored value for this player's row toward the target with GameMath.Damping,
        /// then draws the bar from the smoothed value. The color goes from red toward lime green as
        /// the value rises. The height v is interpolated between 32 and 150.
        /// </summary>
        private void SetAttributeBarScale(int index, float value)
        {
            attributesDamping[(int)CarSelect.PlayerIndex][index] = GameMath.Damping(attributesDamping[(int)CarSelect.PlayerIndex][index], value, ATTRIB_DAMPING, Timer.DefaultTimer.LastIntervalSeconds);
            value = attributesDamping[(int)CarSelect.PlayerIndex][index];

            attributesBars[index].Diffuse = Color.Lerp(Color.Red, Color.LimeGreen, value);
            float v = GameMath.Interpolate(ATTRIB_MIN_HEIGHT, ATTRIB_MAX_HEIGHT, value);
            // The bar's center goes v/2 above the base, so a centered bar keeps its lower edge at
            // -84. For example, v = 32 puts the center at -68, and v = 150 puts it at -9.
            attributesBars[index].Motion.Translation = new Vector3(attributesBars[index].Motion.Translation.X, ATTRIB_BAR_BASE_Y + (v / 2), 0);
            ((BorderedRectangle)attributesBars[index].Mesh).Size = new Vector2(ATTRIB_BAR_WIDTH, v);
        }

        /// <summary>
        /// All five steps read CarSelect, so it must be non-null here.
        /// </summary>
        protected override void DoUpdate()
        {
            UpdatePosition();
            UpdateName();
            UpdateClass();
            UpdateCar();
            UpdateReady();
            base.DoUpdate();
        }

        private void UpdateReady()
        {
            readyIcon.Visible = CarSelect.Ready;
        }

        /// <summary>
        /// Even indices go left and odd ones go right; indices 0–1 go on top and 2–3 on the bottom.
        /// Index 0 gives (-285, 115), 1 gives (285, 115), 2 gives (-285, -115), and 3 gives (285,
        /// -115).
        /// </summary>
        private void UpdatePosition()
        {
            int index = (int)carSelect.PlayerIndex;
            this.motion.Translation = new Vector3(index % 2 == 0 ? -(Width / 2 + OffsetX) : (Width / 2 + OffsetX), index / 2 == 0 ? (Height / 2 - OffsetY) : -(Height / 2 - OffsetY), 0);
        }

        private void UpdateName()
        {
            titleText.Text = PlayerCar.GetPlayerName(carSelect.PlayerIndex);
        }

        /// <summary>
        /// Builds the text from the localized "CAR_CLASS" label, a space and the class value.
        /// </summary>
        private void UpdateClass()
        {
            classText.Text = LanguageManager.Texts["CAR_CLASS"] + " " + CarSelect.Class.ToString();
        }
    }
}
