/*
 * Draws a results table of up to twelve rows under two column headings. Each row has a spinning
 * car preview, a numbered player name and a best-lap time. The constructor builds every text box
 * and car rectangle once, in a single centered column. On each update, DoUpdate reads the results
 * list from the assigned LRGUIScore. When there are more than six results it switches to two
 * columns of six rows each. It then fills one row per result and hides the rest. The node stays
 * invisible until a GUIItem has been set.
 */
namespace LittleRacers.Nodes
{
    using System.Collections.Generic;
    using Barrage;
    using Barrage.Global;
    using Barrage.Items._2D;
    using Barrage.Meshes;
    using Barrage.Meshes.Text;
    using Barrage.Shaders;
    using Barrage.Textures;
    using Logic;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Barrage.Elements;
using Barrage.Language;
using Rectangle = Barrage.Items._2D.Rectangle;
    using GUI;

    class ScoringNode : Node
    {
        /// <summary>
        /// Name column width; the best-lap column is narrower at 300, and every row and heading is
        /// 40 high.
        /// </summary>
        const float TEXT_SIZE_X = 350f;
        const float LAP_SIZE_X = 300f;

        const float TEXT_SIZE_Y = 40f;
        const float TEXT_SCALE = 0.8f;
        const float TITLE_SCALE = 1f;

        /// <summary>
        /// The car, name and lap columns each have a center X for the one-column layout and a left
        /// and right X for the two-column layout. The right column is always 550 units right of the
        /// left one: cars go from -525 to 25, names from -300 to 250 and laps from -200 to 350.
        /// </summary>
        const float CAR_X_CENTER = -325f;
        const float CAR_X_LEFT = -525f;
        const float CAR_X_RIGHT = 25f;
        const float CAR_Y = 100f;
        const float CAR_SCALE = 1f;

        const float TEXT_X_CENTER = -100f;
        const float TEXT_X_LEFT = -300f;
        const float TEXT_X_RIGHT = 250f;

        const float LAP_X_CENTER = 200f;
        const float LAP_X_LEFT = -200f;
        const float LAP_X_RIGHT = 350f;

        const float TEXT_Y = 100f;
        /// <summary>
        /// Row spacing equals the text box height, so row i sits at TEXT_Y - 40*i. In one column,
        /// row 0 is at 100, row 5 at -100 and row 11 at -340.
        /// </summary>
        const float INC_Y = TEXT_SIZE_Y;
        /// <summary>
        /// Headings sit 60 units above the first row.
        /// </summary>
        const float TITLE_Y = 160f;

        /// <summary>
        /// Number of rows built up front; results past this count are not drawn.
        /// </summary>
        const int SCORING_SIZE = 12;

        /// <summary>
        /// Index 0 is the left (or only) column heading. Index 1 is the right column heading,
        /// visible only in the two-column layout.
        /// </summary>
        BasicTextBox[] titleText;
        BasicTextBox[] lapTitleText;
        BasicTextBox[] nameTexts;
        BasicTextBox[] bestLapTexts;
        Rectangle[] carImageRectangles;

        /// <summary>
        /// Tint applied only to the heading texts.
        /// </summary>
        Color TITLE_COLOR = new Color(255, 225, 61, 255);

        LRGUIScore guiItem;

        /// <summary>
        /// Write-only. A non-null value supplies the results list that DoUpdate reads; null hides
        /// the whole node at the next update.
        /// </summary>
        public LRGUIScore GUIItem
        {
            set
            {
                guiItem = value;
            }
        }

        /// <summary>
        /// Creates every row and both heading pairs here and adds them as child elements, so
        /// DoUpdate only moves, retexts and shows or hides them.
        /// </summary>
        public ScoringNode()
        {            
            nameTexts = new BasicTextBox[SCORING_SIZE];
            bestLapTexts = new BasicTextBox[SCORING_SIZE];
            titleText = new BasicTextBox[2];
            lapTitleText = new BasicTextBox[2];
            carImageRectangles = new Rectangle[SCORING_SIZE];

            for (int i = 0; i < SCORING_SIZE; i++)
            {
                nameTexts[i] = new BasicTextBox(BitmapFontManager.Fonts["GUI"],
                    new TextBoxDrawProperties(
                        HorizontalAlignment.Left, 
                        new Vector2(TEXT_SIZE_X, TEXT_SIZE_Y),
                        TEXT_SCALE,
                        VerticalAlignment.Center,
                        Vector2.Zero));
                nameTexts[i].Motion.Translation = new Vector3(TEXT_X_CENTER, TEXT_Y - INC_Y * i, 0);
                addElement(nameTexts[i]);

                bestLapTexts[i] = new BasicTextBox(BitmapFontManager.Fonts["GUI"],
                    new TextBoxDrawProperties(
                        HorizontalAlignment.Right, 
                        new Vector2(LAP_SIZE_X, TEXT_SIZE_Y),
                        TEXT_SCALE,
                        VerticalAlignment.Center,
                        Vector2.Zero));
                bestLapTexts[i].Motion.Translation = new Vector3(LAP_X_CENTER, TEXT_Y - INC_Y * i, 0);
                addElement(bestLapTexts[i]);

                // The rectangle starts with no texture and zero size; DoUpdate sets both from the
                // car. Its CAR-shader material gets three vector parameters. DoUpdate overwrites
                // the first two with the player's colors and leaves the third as set here. The
                // material also gets two null texture entries, which DoUpdate fills by index with
                // the color texture and the pattern.
                carImageRectangles[i] = new Rectangle(null, Vector2.Zero);
                carImageRectangles[i].RectangleMesh.Shader = ShaderManager.Shaders["CAR"];
                carImageRectangles[i].Motion.Translation = new Vector3(CAR_X_CENTER, CAR_Y - INC_Y * i, 0);
                carImageRectangles[i].Motion.Scale = new Vector3(CAR_SCALE, CAR_SCALE, CAR_SCALE);
                carImageRectangles[i].RectangleMesh.FirstMaterial.Vector4Parameters.Add(Color.White.ToVector4());
                carImageRectangles[i].RectangleMesh.FirstMaterial.Vector4Parameters.Add(Color.White.ToVector4());
                carImageRectangles[i].RectangleMesh.FirstMaterial.Vector4Parameters.Add(new Vector4(-0.1f, -0.1f, 0, 1));
                carImageRectangles[i].RectangleMesh.FirstMaterial.Textures.Add(null);
                carImageRectangles[i].RectangleMesh.FirstMaterial.Textures.Add(null);
                addElement(carImageRectangles[i]);
            }

            // Both heading pairs start stacked at the centered position with the same texts;
            // DoUpdate moves them apart when two columns are needed.
            for (int i = 0; i < 2; i++)
            {
                titleText[i] = new BasicTextBox(BitmapFontManager.Fonts["GUI"],
                    new TextBoxDrawProperties(
                        HorizontalAlignment.Left,
                        new Vector2(TEXT_SIZE_X, TEXT_SIZE_Y),
                        TITLE_SCALE,
                        VerticalAlignment.Center,
                        Vector2.Zero));
                titleText[i].Motion.Translation = new Vector3(TEXT_X_CENTER, TITLE_Y, 0);
                titleText[i].Text = LanguageManager.Texts["NAME"];
                titleText[i].Diffuse = TITLE_COLOR;
                addElement(titleText[i]);


                lapTitleText[i] = new BasicTextBox(BitmapFontManager.Fonts["GUI"],
                    new TextBoxDrawProperties(
                        HorizontalAlignment.Right,
                        new Vector2(LAP_SIZE_X, TEXT_SIZE_Y),
                        TITLE_SCALE,
                        VerticalAlignment.Center,
                        Vector2.Zero));
                lapTitleText[i].Motion.Translation = new Vector3(LAP_X_CENTER, TITLE_Y, 0);
                lapTitleText[i].Text = LanguageManager.Texts["BEST_LAP"];
                lapTitleText[i].Diffuse = TITLE_COLOR;
                addElement(lapTitleText[i]);

            }
        }

        /// <summary>
        /// Checks the TextureManager cache for the name under Cars/Textures/ and loads it only on a
        /// miss, so the per-update calls in DoUpdate reuse the loaded texture.
        /// </summary>
        protected Texture2D GetCarTexture(Car car, string name)
        {
            Texture2D texture;
            string textureName = "Cars/Textures/" + name;
            if (!TextureManager.TryGetValue(textureName, out texture))
                texture = TextureManager.LoadTexture(textureName, true);
            return texture;
        }

        /// <summary>
        /// Same cache-or-load lookup, but under Cars/Patterns/.
        /// </summary>
        protected Texture2D GetCarPattern(string name)
        {
            Texture2D texture;
            string textureName = "Cars/Patterns/" + name;
            if (!TextureManager.TryGetValue(textureName, out texture))
                texture = TextureManager.LoadTexture(textureName, true);
            return texture;
        }

        protected override void DoUpdate()
        {
            // With no GUIItem the node is hidden and none of its elements are touched.
            Visible = guiItem != null;
            if (Visible)
            {
                int i = 0;
                List<CarResults> results = guiItem.Results;
                
                // More than six results, e.g. seven, switch to two columns. Six or fewer keep only
                // the first heading pair visible.
                if (results.Count > 6)
                {
                    lapTitleText[1].Visible = true;
                    titleText[1].Visible = true;
                    titleText[0].Motion.Translation = new Vector3(TEXT_X_LEFT, TITLE_Y, 0);
                    titleText[1].Motion.Translation = new Vector3(TEXT_X_RIGHT, TITLE_Y, 0);
                    lapTitleText[0].Motion.Translation = new Vector3(LAP_X_LEFT, TITLE_Y, 0);
                    lapTitleText[1].Motion.Translation = new Vector3(LAP_X_RIGHT, TITLE_Y, 0);
                    for (int k = 0; k < SCORING_SIZE; k++)
                    {
                        Vector3 v = nameTexts[k].Motion.Translation;
                        // Rows 0 to 5 keep their current Y and take the left X. For rows 6 and up,
                        // Y is recomputed from k - 6, so k = 8 lands at 100 - 40*2 = 20, level
                        // with row 2.
                        nameTexts[k].Motion.Translation = new Vector3(k < 6 ? TEXT_X_LEFT : TEXT_X_RIGHT, k < 6 ? v.Y : (TEXT_Y - INC_Y * (k - 6)), v.Z);
                        v = bestLapTexts[k].Motion.Translation;
                        bestLapTexts[k].Motion.Translation = new Vector3(k < 6 ? LAP_X_LEFT : LAP_X_RIGHT, k < 6 ? v.Y : (TEXT_Y - INC_Y * (k - 6)), v.Z);
                        v = carImageRectangles[k].Motion.Translation;
                        // CAR_Y equals TEXT_Y, so each car preview stays level with its name.
                        carImageRectangles[k].Motion.Translation = new Vector3(k < 6 ? CAR_X_LEFT : CAR_X_RIGHT, k < 6 ? v.Y : (CAR_Y - INC_Y * (k - 6)), v.Z);                        
                    }
                }
                else
                {
                    lapTitleText[1].Visible = false;
                    titleText[1].Visible = false;
                }

                // Rows follow the order of the results list.
                foreach (CarResults r in results)
                {
                    // With 12 or more results every row is used, so the hiding loop below does
                    // nothing.
                    if (i >= SCORING_SIZE) break;
                    nameTexts[i].Visible = true;
                    // The shown position is the list index plus one, so the third result reads "3:
                    // " followed by the player name.
                    nameTexts[i].Text = (i + 1).ToString() + ": " + r.Car.PlayerName;
                    bestLapTexts[i].Visible = true;
                    // The time is built from a localized format looked up by its pattern key,
                    // filled with the lap's seconds and milliseconds. A result with no best lap
                    // shows three dashes.
                    if (r.BestLap != null)
                        bestLapTexts[i].Text = string.Format(LanguageManager.Texts["{0:D2}:{1:D3}"], r.BestLap.Seconds, r.BestLap.Milliseconds);
                    else
                        bestLapTexts[i].Text = "---";
                    carImageRectangles[i].Visible = true;
                    // Every update reassigns the body texture, the color texture and the pattern.
                    // The pattern name comes from RaceLoader.CarPatternsList, indexed by the car's
                    // selected pattern.
                    carImageRectangles[i].RectangleMesh.FirstMaterial.Texture = GetCarTexture(r.Car, r.Car.Data.Texture);
                    carImageRectangles[i].RectangleMesh.FirstMaterial.Textures[1] = GetCarTexture(r.Car, r.Car.Data.ColorTexture);
                    carImageRectangles[i].RectangleMesh.FirstMaterial.Textures[2] = GetCarPattern(RaceLoader.CarPatternsList[r.Car.Selection.Pattern]);
                    // All previews share the size in Logic.Car.Size. The two color parameters
                    // carry the player's primary and secondary colors.
                    carImageRectangles[i].RectangleMesh.Size = Logic.Car.Size;
                    carImageRectangles[i].RectangleMesh.FirstMaterial.Vector4Parameters[0] = r.Car.Selection.PrimaryColor.ToVector4();
                    carImageRectangles[i].RectangleMesh.FirstMaterial.Vector4Parameters[1] = r.Car.Selection.SecondaryColor.ToVector4();
                    // The angle is the timer's total seconds used as radians, so every preview
                    // turns together at one radian per second.
                    carImageRectangles[i].Motion.Rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, Timer.DefaultTimer.TotalTimeSeconds);
                    i++;
                }

                // Hides rows from the result count up to twelve, so rows left over from an
                // earlier, longer list disappear.
                for (; i < SCORING_SIZE; i++)
                {
                    nameTexts[i].Visible = false;
                    bestLapTexts[i].Visible = false;
                    carImageRectangles[i].Visible = false;
                }
            }
 	        // The base update runs whether or not the node is visible.
 	        base.DoUpdate();
        }

        /// <summary>
        /// Clears the element arrays and the GUI item reference, then runs the base disposal.
        /// </summary>
        public override void Dispose()
        {
            titleText = null;
            lapTitleText = null;
            nameTexts = null;
            bestLapTexts = null;
            carImageRectangles = null;
            guiItem = null;

            base.Dispose();

        }

    }
}
