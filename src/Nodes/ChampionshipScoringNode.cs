/*
 * Draws the championship standings: up to twelve rows, each with place and player name, points,
 * best lap and a spinning car image, under heading labels. The constructor builds every row and
 * heading once, in a single centered column. Each DoUpdate reads the results list from the GUI
 * item assigned through GUIItem. When there are more than six results it switches to two columns
 * of six. It then fills one row per result in list order and hides the rest. Car textures come
 * from TextureManager and are loaded on first use, and nothing is shown until GUIItem is set.
 */
using System.Collections.Generic;
using Barrage.Elements;
using Microsoft.Xna.Framework;
using Barrage.Meshes.Text;
using Barrage.Items._2D;
using Barrage.Language;
using LittleRacers.GUI;
using LittleRacers.Logic;
using Microsoft.Xna.Framework.Graphics;
using Barrage.Shaders;
using Barrage.Meshes;

namespace LittleRacers.Nodes
{
    class ChampionshipScoringNode : Node
    {
        private const float TEXT_SIZE_X = 300.0f;
        private const float POINTS_SIZE_X = 200.0f;
        private const float LAP_SIZE_X = 300.0f;
        private const float TEXT_SIZE_Y = 40.0f;
        private const float TEXT_SCALE = 0.8f;
        private const float TITLE_SCALE = 0.8f;
        /// <summary>
        /// Each column has CENTER, LEFT and RIGHT X positions. CENTER is used for the one-column
        /// layout, LEFT and RIGHT for the two halves of the two-column layout.
        /// </summary>
        private const float CAR_X_CENTER = -435.0f;
        private const float CAR_X_LEFT = -525.0f;
        private const float CAR_X_RIGHT = 25.0f;
        private const float CAR_Y = 160.0f;
        private const float CAR_SCALE = 1.0f;
        private const float POINTS_X_CENTER = 35.0f;
        private const float POINTS_X_LEFT = -270.0f;
        private const float POINTS_X_RIGHT = 260.0f;
        private const float TEXT_X_CENTER = -230.0f;
        private const float TEXT_X_LEFT = -320.0f;
        private const float TEXT_X_RIGHT = 210.0f;
        private const float LAP_X_CENTER = 300.0f;
        private const float LAP_X_LEFT = -170.0f;
        private const float LAP_X_RIGHT = 360.0f;
        /// <summary>
        /// Rows step down by INC_Y from TEXT_Y. In one column, row 0 sits at y 160, row 5 at -40
        /// and row 11 at -280.
        /// </summary>
        private const float TEXT_Y = 160.0f;
        private const float INC_Y = 40.0f;
        private const float TITLE_Y = 200.0f;
        /// <summary>
        /// Twelve rows in all. Half of that, six, is both the row count per column and the result
        /// count above which the second column is used.
        /// </summary>
        private const int SCORING_SIZE = 12;

        /// <summary>
        /// Two of each heading: index 0 heads the first or only column, and index 1 heads the right
        /// column, which is hidden while one column is enough.
        /// </summary>
        private BasicTextBox[] titleText;
        private BasicTextBox[] pointsTitleText;
        private BasicTextBox[] lapTitleText;

        private BasicTextBox[] nameTexts;
        private BasicTextBox[] pointsTexts;
        private BasicTextBox[] bestLapTexts;
        private Barrage.Items._2D.Rectangle[] carImageRectangles;

        /// <summary>
        /// Source of the results. While it is null, the whole node is hidden.
        /// </summary>
        private LRGUIChampionshipScore guiItem = null;
        public LRGUIChampionshipScore GUIItem
        {
            set { guiItem = value; }
        }
        Color TITLE_COLOR = new Color(255, 225, 61, 255);

        public ChampionshipScoringNode()
            : base()
        {
            nameTexts = new BasicTextBox[SCORING_SIZE];
            pointsTexts = new BasicTextBox[SCORING_SIZE];
            bestLapTexts = new BasicTextBox[SCORING_SIZE];
            carImageRectangles = new Barrage.Items._2D.Rectangle[SCORING_SIZE];
            // Rows are created in the one-column layout, and DoUpdate moves them when two columns
            // are needed.
            for (int i = 0; i < SCORING_SIZE; i++)
            {
                //Name
                nameTexts[i] = new BasicTextBox(BitmapFontManager.Fonts["GUI"], new TextBoxDrawProperties(
                    HorizontalAlignment.Left,
                    new Vector2(TEXT_SIZE_X, TEXT_SIZE_Y),
                    TEXT_SCALE,
                    VerticalAlignment.Center,
                    Vector2.Zero
                ));
                nameTexts[i].Motion.Translation = new Vector3(TEXT_X_CENTER, TEXT_Y - i * INC_Y, 0.0f);
                addElement(nameTexts[i]);

                //Points
                pointsTexts[i] = new BasicTextBox(BitmapFontManager.Fonts["GUI"], new TextBoxDrawProperties(
                    HorizontalAlignment.Center,
                    new Vector2(POINTS_SIZE_X, TEXT_SIZE_Y),
                    TEXT_SCALE,
                    VerticalAlignment.Center,
                    Vector2.Zero
                ));
                pointsTexts[i].Motion.Translation = new Vector3(POINTS_X_CENTER, TEXT_Y - i * INC_Y, 0.0f);
                addElement(pointsTexts[i]);

                //Best lap
                bestLapTexts[i] = new BasicTextBox(BitmapFontManager.Fonts["GUI"], new TextBoxDrawProperties(
                    HorizontalAlignment.Center,
                    new Vector2(LAP_SIZE_X, TEXT_SIZE_Y),
                    TEXT_SCALE,
                    VerticalAlignment.Center,
                    Vector2.Zero
                ));
                bestLapTexts[i].Motion.Translation = new Vector3(LAP_X_CENTER, TEXT_Y - i * INC_Y, 0.0f);
                addElement(bestLapTexts[i]);

                //Car image
                carImageRectangles[i] = new Barrage.Items._2D.Rectangle(null, new Vector2(0, 0));
                carImageRectangles[i].RectangleMesh.Shader = ShaderManager.Shaders["CAR"];
                carImageRectangles[i].Motion.Translation = new Vector3(CAR_X_CENTER, CAR_Y - i * INC_Y, 0.0f);
                carImageRectangles[i].Motion.Scale = new Vector3(CAR_SCALE, CAR_SCALE, CAR_SCALE);
                // Vector4 slots 0 and 1 are placeholders that DoUpdate overwrites with the car's
                // primary and secondary colors. Slot 2 keeps the constant set here.
                carImageRectangles[i].RectangleMesh.FirstMaterial.Vector4Parameters.Add(Color.White.ToVector4());
                carImageRectangles[i].RectangleMesh.FirstMaterial.Vector4Parameters.Add(Color.White.ToVector4());
                carImageRectangles[i].RectangleMesh.FirstMaterial.Vector4Parameters.Add(new Vector4(-0.1f, -0.1f, 0.00f, 1.00f));
                // Reserve the extra texture slots that DoUpdate fills with the car's color texture
                // and paint pattern.
                carImageRectangles[i].RectangleMesh.FirstMaterial.Textures.Add(null);
                carImageRectangles[i].RectangleMesh.FirstMaterial.Textures.Add(null);
                addElement(carImageRectangles[i]);
            }
            titleText = new BasicTextBox[2];
            lapTitleText = new BasicTextBox[2];
            pointsTitleText = new BasicTextBox[2];
            for (int i = 0; i < 2; i++)
            {
                //Name
                titleText[i] = new BasicTextBox(BitmapFontManager.Fonts["GUI"], new TextBoxDrawProperties(
                    HorizontalAlignment.Left,
                    new Vector2(TEXT_SIZE_X, TEXT_SIZE_Y),
                    TEXT_SCALE,
                    VerticalAlignment.Center,
                    Vector2.Zero
                ));
                titleText[i].Motion.Translation = new Vector3(TEXT_X_CENTER, TITLE_Y, 0.0f);
                titleText[i].Text = LanguageManager.Texts["NAME"];
                titleText[i].Diffuse = TITLE_COLOR;
                addElement(titleText[i]);

                //Points
                pointsTitleText[i] = new BasicTextBox(BitmapFontManager.Fonts["GUI"], new TextBoxDrawProperties(
                    HorizontalAlignment.Center,
                    new Vector2(POINTS_SIZE_X, TEXT_SIZE_Y),
                    TEXT_SCALE,
                    VerticalAlignment.Center,
                    Vector2.Zero
                ));
                pointsTitleText[i].Motion.Translation = new Vector3(POINTS_X_CENTER, TITLE_Y, 0.0f);
                pointsTitleText[i].Text = LanguageManager.Texts["POINTS"];
                pointsTitleText[i].Diffuse = TITLE_COLOR;
                addElement(pointsTitleText[i]);

                //Best lap
                lapTitleText[i] = new BasicTextBox(BitmapFontManager.Fonts["GUI"], new TextBoxDrawProperties(
                    HorizontalAlignment.Center,
                    new Vector2(LAP_SIZE_X, TEXT_SIZE_Y),
                    TEXT_SCALE,
                    VerticalAlignment.Center,
                    Vector2.Zero
                ));
                lapTitleText[i].Motion.Translation = new Vector3(LAP_X_CENTER, TITLE_Y, 0.0f);
                lapTitleText[i].Text = LanguageManager.Texts["BEST_LAP_SHORT"];
                lapTitleText[i].Diffuse = TITLE_COLOR;
                addElement(lapTitleText[i]);
            }
        }

        /// <summary>
        /// Returns the cached texture for Cars/Textures/name, loading it on the first request so
        /// later frames reuse it.
        /// </summary>
        protected Texture2D GetCarTexture(LittleRacers.Logic.Car car, string name)
        {
            Texture2D tex;
            string key = "Cars/Textures/" + name;

            if (!Barrage.Textures.TextureManager.TryGetValue(key, out tex))
            {
                tex = Barrage.Textures.TextureManager.LoadTexture(key, true);
            }
            return tex;
        }

        /// <summary>
        /// Same lookup-then-load for patterns. Patterns already preloaded by the game's background
        /// pass are found in the cache under the same Cars/Patterns/ key.
        /// </summary>
        protected Texture2D GetCarPattern(string name)
        {
            Texture2D tex;
            string key = "Cars/Patterns/" + name;

            // If the texture is already loaded we just return it.
            if (!Barrage.Textures.TextureManager.TryGetValue(key, out tex))
            {
                tex = Barrage.Textures.TextureManager.LoadTexture(key, true);
            }
            return tex;
        }

        protected override void DoUpdate()
        {
            // Visibility follows whether a GUI item is assigned, and this is checked every frame.
            Visible = guiItem != null;
            if (Visible)
            {
                int count = 0;
                List<CarChampionshipResults> resultsOrdered = guiItem.Results;
                // More than six results, for example seven, switch to two columns. Six or fewer
                // keep one column and hide the right-column headings.
                if (resultsOrdered.Count > SCORING_SIZE / 2)
                {
                    lapTitleText[1].Visible = true;
                    titleText[1].Visible = true;
                    pointsTitleText[1].Visible = true;
                    titleText[0].Motion.Translation = new Vector3(TEXT_X_LEFT, TITLE_Y, 0.0f);
                    titleText[1].Motion.Translation = new Vector3(TEXT_X_RIGHT, TITLE_Y, 0.0f);
                    lapTitleText[0].Motion.Translation = new Vector3(LAP_X_LEFT, TITLE_Y, 0.0f);
                    lapTitleText[1].Motion.Translation = new Vector3(LAP_X_RIGHT, TITLE_Y, 0.0f);
                    pointsTitleText[0].Motion.Translation = new Vector3(POINTS_X_LEFT, TITLE_Y, 0.0f);
                    pointsTitleText[1].Motion.Translation = new Vector3(POINTS_X_RIGHT, TITLE_Y, 0.0f);

                    // Rows 0 to 5 keep their Y and move to the left X. Rows 6 to 11 move right and
                    // restart from TEXT_Y, so row 7 gets 160 - 1 * 40 = 120, level with row 1.
                    for (int i = 0; i < SCORING_SIZE; i++)
                    {
                        Vector3 v = nameTexts[i].Motion.Translation;
                        nameTexts[i].Motion.Translation = new Vector3(i < SCORING_SIZE / 2 ? TEXT_X_LEFT : TEXT_X_RIGHT, (i < SCORING_SIZE / 2 ? v.Y : TEXT_Y - (i - SCORING_SIZE / 2) * INC_Y), v.Z);
                        v = bestLapTexts[i].Motion.Translation;
                        bestLapTexts[i].Motion.Translation = new Vector3(i < SCORING_SIZE / 2 ? LAP_X_LEFT : LAP_X_RIGHT, (i < SCORING_SIZE / 2 ? v.Y : TEXT_Y - (i - SCORING_SIZE / 2) * INC_Y), v.Z);
                        v = carImageRectangles[i].Motion.Translation;
                        carImageRectangles[i].Motion.Translation = new Vector3(i < SCORING_SIZE / 2 ? CAR_X_LEFT : CAR_X_RIGHT, (i < SCORING_SIZE / 2 ? v.Y : TEXT_Y - (i - SCORING_SIZE / 2) * INC_Y), v.Z);
                        v = pointsTexts[i].Motion.Translation;
                        pointsTexts[i].Motion.Translation = new Vector3(i < SCORING_SIZE / 2 ? POINTS_X_LEFT : POINTS_X_RIGHT, (i < SCORING_SIZE / 2 ? v.Y : TEXT_Y - (i - SCORING_SIZE / 2) * INC_Y), v.Z);
                    }
                }
                else
                {
                    lapTitleText[1].Visible = false;
                    titleText[1].Visible = false;
                    pointsTitleText[1].Visible = false;
                }

                // Rows are filled in list order, so the list's order is the ranking shown, and the
                // number before each name is the row index plus one.
                foreach (CarChampionshipResults current in resultsOrdered)
                {
                    // Every row is filled by now, so the hiding loop below does nothing.
                    if (count >= SCORING_SIZE)
                        break;
                    nameTexts[count].Visible = true;
                    nameTexts[count].Text = (count + 1).ToString() + ": " + current.Car.PlayerName;
                    bestLapTexts[count].Visible = true;
                    pointsTexts[count].Visible = true;
                    // Invariant culture keeps the number format the same in every language.
                    pointsTexts[count].Text = current.Score.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    // A missing best lap shows as dashes. Otherwise the seconds and milliseconds
                    // are formatted through a localized format string.
                    if (current.BestLap != null)
                        bestLapTexts[count].Text = string.Format(LanguageManager.Texts["{0:D2}:{1:D3}"], current.BestLap.Seconds, current.BestLap.Milliseconds);
                    else
                        bestLapTexts[count].Text = "---";
                    carImageRectangles[count].Visible = true;
                    // Body texture, color texture and pattern are fetched again every frame, but
                    // after the first load they come from the cache.
                    carImageRectangles[count].RectangleMesh.FirstMaterial.Texture = GetCarTexture(current.Car, current.Car.Data.Texture);
                    carImageRectangles[count].RectangleMesh.FirstMaterial.Textures[1] = GetCarTexture(current.Car, current.Car.Data.ColorTexture);
                    // The car's pattern selection is an index into RaceLoader's pattern list,
                    // which yields the pattern's name.
                    carImageRectangles[count].RectangleMesh.FirstMaterial.Textures[2] = GetCarPattern(RaceLoader.CarPatternsList[current.Car.Selection.Pattern]);
                    carImageRectangles[count].RectangleMesh.Size = Logic.Car.Size;
                    carImageRectangles[count].RectangleMesh.FirstMaterial.Vector4Parameters[0] = current.Car.Selection.PrimaryColor.ToVector4();
                    carImageRectangles[count].RectangleMesh.FirstMaterial.Vector4Parameters[1] = current.Car.Selection.SecondaryColor.ToVector4();
                    // The angle in radians is the timer's total seconds, so every car spins about
                    // Z at the same rate, one turn about every 6.28 seconds.
                    carImageRectangles[count].Motion.Rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, Barrage.Global.Timer.DefaultTimer.TotalTimeSeconds);
                    count++;
                }
                // Rows from the result count onward are hidden; with four results, for example,
                // rows 4 to 11.
                for (; count < SCORING_SIZE; count++)
                {
                    pointsTexts[count].Visible = false;
                    nameTexts[count].Visible = false;
                    bestLapTexts[count].Visible = false;
                    carImageRectangles[count].Visible = false;
                }
            }

            // The base update runs after all elements have been changed for this frame.
            base.DoUpdate();
        }
    }
}
