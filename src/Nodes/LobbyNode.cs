/*
 * Draws the lobby roster held by an LRGUILobby: up to twelve rows, each with a gamertag, points, a
 * spinning car preview and a ready icon, under NAME and POINTS headers. The constructor builds a
 * fixed pool of twelve of each element in one left column and hides the ready icons. DoUpdate then
 * fills rows from guiItem.Players in list order and hides any rows left over. When more than six
 * players are present, it moves rows six and up into a right column. The node stays invisible and
 * untouched until GUIItem has been set.
 */
using LittleRacers.Logic;
using LittleRacers.Template;
using Barrage;
using Barrage.Elements;
using Barrage.Global;
using Barrage.Input;
using Barrage.Items._2D;
using Barrage.Language;
using Barrage.Meshes.Text;
using Barrage.NewGUI;
using Barrage.Shaders;
using Barrage.Textures;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using LittleRacers.GUI;

namespace LittleRacers.Nodes
{
    class LobbyNode : Node
    {
        /// <summary>
        /// Row height: each row sits TEXT_SIZE_Y (40) below the one above it in its column.
        /// </summary>
        const float TEXT_SIZE_X = 350f;
        const float LAP_SIZE_X = 100f;
        const float TEXT_SIZE_Y = 40f;
        const float TEXT_SCALE = 0.8f;
        const float TITLE_SCALE = 1f;

        /// <summary>
        /// The ready icon is a 40x40 square, as tall as a row, so the row layout puts no padding
        /// around it.
        /// </summary>
        const float READY_X_LEFT = -485f;
        const float READY_X_RIGHT = -5f;
        const float READY_SCALE = 40f;

        const string READY_TEXTURE = "GUI/Ready";

        const float CAR_X_LEFT = -435f;
        const float CAR_X_RIGHT = 45f;
        const float CAR_Y = 100f;
        const float CAR_SCALE = 1f;

        const float TEXT_X_LEFT = -235f;
        const float TEXT_X_RIGHT = 245f;
        const float POINTS_X_LEFT = -190f;
        const float POINTS_X_RIGHT = 295f;
        const float TEXT_Y = 100f;
        const float INC_Y = 40f;
        const float TITLE_Y = 160f;

        /// <summary>
        /// Size of the fixed element pool; DoUpdate stops filling rows when it reaches this index,
        /// so players beyond twelve are not shown.
        /// </summary>
        const int LOBBY_SIZE = 12;

        /// <summary>
        /// The header arrays have two entries each: index 0 heads the left column and index 1 the
        /// right, which is shown only above six players.
        /// </summary>
        BasicTextBox[] titleText, nameTexts, pointsTexts, pointsTitleText;
        Barrage.Items._2D.Rectangle[] readyRectangles, carImageRectangles;
        LRGUILobby guiItem;

        readonly Color TITLE_COLOR = new Color(255, 225, 61, 255);

        /// <summary>
        /// Write-only; once set, DoUpdate makes the node visible and reads its Players list every
        /// frame.
        /// </summary>
        public LRGUILobby GUIItem
        {
            set { guiItem = value; }
        }

        public LobbyNode()
            : base()
        {
            nameTexts = new BasicTextBox[LOBBY_SIZE];
            titleText = new BasicTextBox[2];
            pointsTitleText = new BasicTextBox[2];
            pointsTexts = new BasicTextBox[LOBBY_SIZE];

            carImageRectangles = new Barrage.Items._2D.Rectangle[LOBBY_SIZE];
            readyRectangles = new Barrage.Items._2D.Rectangle[LOBBY_SIZE];

            for (int i = 0; i < LOBBY_SIZE; i++)
            {
                nameTexts[i] = new BasicTextBox(
                    BitmapFontManager.Fonts["GUI"],
                    new TextBoxDrawProperties(
                        HorizontalAlignment.Left,
                        new Vector2(TEXT_SIZE_X, TEXT_SIZE_Y),
                        TEXT_SCALE,
                        VerticalAlignment.Center
                        )
                    );

                // Row i starts at y = 100 - 40*i, so row 0 is at 100 and row 11 at -340, until
                // DoUpdate builds a second column.
                nameTexts[i].Motion.Translation = new Vector3(TEXT_X_LEFT, TEXT_Y - TEXT_SIZE_Y * i, 0f);

                addElement(nameTexts[i]);

                pointsTexts[i] = new BasicTextBox(
                    BitmapFontManager.Fonts["GUI"],
                    new TextBoxDrawProperties(
                        HorizontalAlignment.Right,
                        new Vector2(TEXT_SIZE_X, TEXT_SIZE_Y),
                        TEXT_SCALE,
                        VerticalAlignment.Center
                        )
                    );

                pointsTexts[i].Motion.Translation = new Vector3(POINTS_X_LEFT, TEXT_Y - TEXT_SIZE_Y * i, 0f);

                addElement(pointsTexts[i]);

                // Starts with no texture and zero size; DoUpdate supplies the textures and
                // Car.Size once the row's player has a car selection.
                carImageRectangles[i] = new Barrage.Items._2D.Rectangle(null, new Vector2(0, 0));

                carImageRectangles[i].RectangleMesh.Shader = ShaderManager.Shaders["CAR"];
                carImageRectangles[i].Motion.Translation = new Vector3(CAR_X_LEFT, CAR_Y - TEXT_SIZE_Y * i, 0f);
                carImageRectangles[i].Motion.Scale = new Vector3(CAR_SCALE);

                // Primary and secondary colour placeholders at indices 0 and 1, replaced per
                // selection in DoUpdate; the third vector is never changed in this class.
                carImageRectangles[i].RectangleMesh.FirstMaterial.Vector4Parameters.Add(Color.White.ToVector4());
                carImageRectangles[i].RectangleMesh.FirstMaterial.Vector4Parameters.Add(Color.White.ToVector4());
                carImageRectangles[i].RectangleMesh.FirstMaterial.Vector4Parameters.Add(new Vector4(-0.1f, -0.1f, 0f, 1f));

                // Two null placeholders, so that DoUpdate can assign Textures[1] (colour texture)
                // and Textures[2] (pattern) by index.
                carImageRectangles[i].RectangleMesh.FirstMaterial.Textures.Add(null);
                carImageRectangles[i].RectangleMesh.FirstMaterial.Textures.Add(null);

                addElement(carImageRectangles[i]);

                readyRectangles[i] = new Barrage.Items._2D.Rectangle(TextureManager.Textures[READY_TEXTURE],
                    new Vector2(READY_SCALE));

                // The padding terms (TEXT_SIZE_Y - READY_SCALE)/2 are zero while both constants
                // are 40, so row i lands at 100 - 40*i, the same y as its car; e.g. row 3 is at
                // -20.
                readyRectangles[i].Motion.Translation = new Vector3(READY_X_LEFT,
                    CAR_Y - (READY_SCALE + (TEXT_SIZE_Y - READY_SCALE) / 2f) * i - (TEXT_SIZE_Y - READY_SCALE) / 2f, 0f);

                // Hidden until DoUpdate finds the row's gamer ready.
                readyRectangles[i].Visible = false;

                addElement(readyRectangles[i]);
            }

            // Creates both header pairs in the left column; the lines after the loop move index 1
            // to the right column.
            for (int i = 0; i < 2; i++)
            {
                titleText[i] = new BasicTextBox(
                    BitmapFontManager.Fonts["GUI"],
                    new TextBoxDrawProperties(
                        HorizontalAlignment.Left,
                        new Vector2(TEXT_SIZE_X, TEXT_SIZE_Y),
                        TITLE_SCALE,
                        VerticalAlignment.Center
                        )
                    );

                titleText[i].Motion.Translation = new Vector3(TEXT_X_LEFT, TITLE_Y, 0f);

                titleText[i].Text = LanguageManager.Texts["NAME"];
                titleText[i].Diffuse = TITLE_COLOR;

                addElement(titleText[i]);

                pointsTitleText[i] = new BasicTextBox(
                    BitmapFontManager.Fonts["GUI"],
                    new TextBoxDrawProperties(
                        HorizontalAlignment.Right,
                        new Vector2(TEXT_SIZE_X, TEXT_SIZE_Y),
                        TITLE_SCALE,
                        VerticalAlignment.Center
                        )
                    );

                pointsTitleText[i].Motion.Translation = new Vector3(POINTS_X_LEFT, TITLE_Y, 0f);

                pointsTitleText[i].Text = LanguageManager.Texts["POINTS"];
                pointsTitleText[i].Diffuse = TITLE_COLOR;

                addElement(pointsTitleText[i]);
            }

            // The second header pair moves to the right column; DoUpdate shows it only when there
            // are more than six players.
            titleText[1].Motion.Translation = new Vector3(TEXT_X_RIGHT, TITLE_Y, 0);
            pointsTitleText[1].Motion.Translation = new Vector3(POINTS_X_RIGHT, TITLE_Y, 0);
        }

        /// <summary>
        /// Returns the texture cached under "Cars/Textures/" + name, or loads it on first use, so
        /// later frames reuse the same texture.
        /// </summary>
        protected Texture2D GetCarTexture(string name)
        {
            Texture2D ret;
            string key = "Cars/Textures/" + name;
            if (!TextureManager.TryGetValue(key, out ret))
                ret = TextureManager.LoadTexture(key, true);
            return ret;
        }

        /// <summary>
        /// Same cache-or-load lookup as GetCarTexture, but under "Cars/Patterns/".
        /// </summary>
        protected Texture2D GetCarPattern(string name)
        {
            Texture2D ret;
            string key = "Cars/Patterns/" + name;
            if (!TextureManager.TryGetValue(key, out ret))
                ret = TextureManager.LoadTexture(key, true);
            return ret;
        }

        protected override void DoUpdate()
        {
            // Visibility follows GUIItem: with no lobby element set, the node is hidden and no
            // rows are updated.
            Visible = guiItem != null;

            if (Visible)
            {
                int i = 0;

                var players = guiItem.Players;

                // With more than six players, rows 6-11 move to the right column and restart from
                // the top at y = 100 - 40*(j-6), so row 7 is at 60; rows 0-5 keep their current y
                // and move to the left x.
                if (players.Count > 6)
                {
                    titleText[1].Visible = true;
                    pointsTitleText[1].Visible = true;
                    for (int j = 0; j < LOBBY_SIZE; j++)
                    {
                        // Holds the name box position, which the points box also uses, since both
                        // start at y 100 - 40*j.
                        var translation = nameTexts[j].Motion.Translation;
                        nameTexts[j].Motion.Translation =
                            new Vector3(j < 6 ? TEXT_X_LEFT : TEXT_X_RIGHT,
                                j < 6 ? translation.Y : TEXT_Y - TEXT_SIZE_Y * (j - 6),
                                translation.Z);
                        pointsTexts[j].Motion.Translation =
                            new Vector3(j < 6 ? POINTS_X_LEFT : POINTS_X_RIGHT,
                                j < 6 ? translation.Y : TEXT_Y - TEXT_SIZE_Y * (j - 6),
                                translation.Z);
                        // Reread from the car rectangle; the ready icon below also uses it, so in
                        // rows 0-5 the icon takes the car's current y.
                        translation = carImageRectangles[j].Motion.Translation;
                        carImageRectangles[j].Motion.Translation =
                            new Vector3(j < 6 ? CAR_X_LEFT : CAR_X_RIGHT,
                                j < 6 ? translation.Y : CAR_Y - TEXT_SIZE_Y * (j - 6),
                                translation.Z);

                        // In the right column the ready y is 100 - 40*(j-6) + (40-40)/2, which
                        // equals the car's y while both sizes are 40.
                        readyRectangles[j].Motion.Translation =
                            new Vector3(j < 6 ? READY_X_LEFT : READY_X_RIGHT,
                                j < 6 ? translation.Y : CAR_Y - TEXT_SIZE_Y * (j - 6) +
                                    (-READY_SCALE + TEXT_SIZE_Y)/2f, translation.Z);
                    }
                }
                else
                {
                    // With six players or fewer, only the left-column headers show.
                    titleText[1].Visible = false;
                    pointsTitleText[1].Visible = false;
                }

                foreach (PlayerData data in players)
                {
                    // Players with no championship data show 0 points and no car preview.
                    int points = data.championshipData != null ? data.championshipData.CurrentPoints : 0;
                    CarSelection selection = data.championshipData != null ? data.championshipData.Selection : null;

                    // Stops after twelve rows; returning here also skips the hiding loop below and
                    // base.DoUpdate for this frame.
                    if (i >= LOBBY_SIZE)
                        return;

                    nameTexts[i].Visible = true;
                    nameTexts[i].Text = data.gamer.Gamertag;
                    pointsTexts[i].Visible = true;
                    pointsTexts[i].Text = points.ToString();

                    // The highlighted roster row is coloured with the template's selected colour,
                    // and every other row with the not-selected colour.
                    Color c = data.selected ? LRTemplate.SelectedColor : LRTemplate.NotSelectedColor;
                    nameTexts[i].Diffuse = c; pointsTexts[i].Diffuse = c;

                    carImageRectangles[i].Visible = selection != null;

                    if (selection != null)
                    {
                        // Finds the car by the selection's name; the pattern is chosen by index
                        // into CarPatternsList, so both must exist in RaceLoader for this lookup.
                        CarData carData = RaceLoader.CarsData[selection.CarName];
                        carImageRectangles[i].RectangleMesh.FirstMaterial.Texture = GetCarTexture(carData.Texture);
                        carImageRectangles[i].RectangleMesh.FirstMaterial.Textures[1] = GetCarTexture(carData.ColorTexture);
                        carImageRectangles[i].RectangleMesh.FirstMaterial.Textures[2] =
                            GetCarPattern(RaceLoader.CarPatternsList[selection.Pattern]);

                        // The size is set only here, so a row's car stays zero-sized until its
                        // player first has a selection.
                        carImageRectangles[i].RectangleMesh.Size = Car.Size;
                        carImageRectangles[i].RectangleMesh.FirstMaterial.Vector4Parameters[0] =
                            selection.PrimaryColor.ToVector4();
                        carImageRectangles[i].RectangleMesh.FirstMaterial.Vector4Parameters[1] =
                            selection.SecondaryColor.ToVector4();

                        // The angle is total elapsed seconds used as radians, so every preview
                        // turns once about every 6.28 seconds, all in step.
                        carImageRectangles[i].Motion.Rotation =
                            Quaternion.CreateFromAxisAngle(Vector3.UnitZ, Timer.DefaultTimer.TotalTimeSeconds);
                    }

                    // The icon follows NetworkGamer.IsReady and is updated every frame.
                    readyRectangles[i].Visible = data.gamer.IsReady;

                    i++;
                }

                // Hides the rows left over after the roster; e.g. with 4 players, rows 4 to 11 are
                // hidden.
                for (; i < LOBBY_SIZE; i++)
                {
                    nameTexts[i].Visible = false;
                    pointsTexts[i].Visible = false;
                    carImageRectangles[i].Visible = false;
                    readyRectangles[i].Visible = false;
                }
            }

            base.DoUpdate();
        }

        /// <summary>
        /// Clears only this node's array references; the elements themselves were registered with
        /// addElement before base.Dispose runs.
        /// </summary>
        public override void Dispose()
        {
            titleText = null;
            nameTexts = null;
            pointsTexts = null;
            pointsTitleText = null;
            readyRectangles = null;
            carImageRectangles = null;

            base.Dispose();
        }
    }
}
