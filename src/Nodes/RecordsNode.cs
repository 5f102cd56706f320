/*
 * Shows a lap-record table of up to twelve rows, each with a ranked name, a best-lap time and a
 * spinning car image drawn with the CAR shader. The constructor builds all rows and the two
 * headers once. While a records GUI item is set, DoUpdate fills rows from its Records and hides
 * the unused ones. A car is loaded only when a row's car name changes. The node owns those cars
 * and disposes them when they are replaced or in Dispose.
 */
using Barrage.Elements;
using Microsoft.Xna.Framework;
using Barrage.Items._2D;
using Barrage.Meshes.Text;
using Barrage.Language;
using LittleRacers.Logic;
using Microsoft.Xna.Framework.Graphics;
using LittleRacers.GUI;
using Barrage;
using Barrage.Textures;
using Barrage.Shaders;
using Barrage.Global;
using Rectangle = Barrage.Items._2D.Rectangle;
namespace LittleRacers.Nodes
{
    class RecordsNode : Node
    {
        const float TEXT_SIZE_X = 350;
        const float LAP_SIZE_X = 300;
        const float TEXT_SIZE_Y = 40;
        const float TEXT_SCALE = 0.8f;
        const float TITLE_SCALE = 1f;
        const float CAR_X = 45;
        const float CAR_Y = 170;
        const float CAR_SCALE = 0.9f;
        const float TEXT_X = 250;
        const float LAP_X = 350;
        const float TEXT_Y = 170;
        const float INC_Y = 40;
        const float TITLE_Y = 210;

		/// <summary>
		/// Color is not a compile-time constant type, so the header color is an instance field
		/// rather than a const.
		/// </summary>
		private Color TITLE_COLOR = new Color(255,225,61, 255);

        /// <summary>
        /// Row count; records past the twelfth are not shown.
        /// </summary>
        const int ELEMENT_NUMBER = 12;
        BasicText titleText;
        BasicText lapTitleText;
        BasicText[] nameTexts;
        BasicText[] bestLapTexts;
        /// <summary>
        /// Car loaded for each row, kept so that an unchanged car name reuses the same car and its
        /// textures.
        /// </summary>
        Car[] cars;
        Rectangle[] carImageRectangles;
        LRGUIRecords guiItem;

        /// <summary>
        /// Write-only: a non-null value makes the table visible and fills it on the next update,
        /// while null hides it.
        /// </summary>
        public LRGUIRecords GUIItem
        {
            set { guiItem = value; }
        }

        public RecordsNode()
        {
            nameTexts = new BasicText[ELEMENT_NUMBER];
            bestLapTexts = new BasicText[ELEMENT_NUMBER];
            carImageRectangles = new Rectangle[ELEMENT_NUMBER];
            cars = new Car[ELEMENT_NUMBER];

            for (int i = 0; i < ELEMENT_NUMBER; i++)
            {
                nameTexts[i] = new BasicText(BitmapFontManager.Fonts["GUI"],
                    new TextDrawProperties(TEXT_SCALE, Vector2.Zero, HorizontalAlignment.Left));
                // Rows step down by INC_Y from TEXT_Y: row 0 sits at y=170, row 1 at 130, and row
                // 11 at 170-440=-270. Names are left-aligned at x=75.
                nameTexts[i].Motion.Translation = new Vector3(75, TEXT_Y - INC_Y*i, 0.0f);
                this.addElement(nameTexts[i]);

                bestLapTexts[i] = new BasicText(BitmapFontManager.Fonts["GUI"],
                    new TextDrawProperties(TEXT_SCALE, Vector2.Zero, HorizontalAlignment.Right));
                // Lap times are right-aligned at x=500, so their right edges line up under the
                // right-aligned header.
                bestLapTexts[i].Motion.Translation = new Vector3(500, TEXT_Y - INC_Y*i, 0.0f);
				addElement(bestLapTexts[i]);

				// The image starts with no texture and a zero size. DoUpdate assigns both once a
				// car is loaded for the row.
				carImageRectangles[i] = new Rectangle(null, new Vector2(0, 0));
                carImageRectangles[i].RectangleMesh.Shader = ShaderManager.Shaders["CAR"];
				carImageRectangles[i].Motion.Translation = new Vector3(CAR_X , CAR_Y - INC_Y*i, 0.0f);
                carImageRectangles[i].Motion.Scale = new Vector3(CAR_SCALE, CAR_SCALE, 1.0f);
                // Three vector parameters are added. Slots 0 and 1 are overwritten every update
                // with the record's primary and secondary colors, and the third keeps the value
                // set here.
                carImageRectangles[i].RectangleMesh.FirstMaterial.Vector4Parameters.Add(Color.White.ToVector4());
                carImageRectangles[i].RectangleMesh.FirstMaterial.Vector4Parameters.Add(Color.White.ToVector4());
                carImageRectangles[i].RectangleMesh.FirstMaterial.Vector4Parameters.Add(
                    new Vector4(-0.09f, -0.09f, 0, 1f));

                // Reserves two more texture slots, which DoUpdate fills by index with the car's
                // color texture and pattern.
                carImageRectangles[i].RectangleMesh.FirstMaterial.Textures.Add(null);
                carImageRectangles[i].RectangleMesh.FirstMaterial.Textures.Add(null);

                this.addElement(carImageRectangles[i]);
            }
            titleText = new BasicText(BitmapFontManager.Fonts["GUI"],
                new TextDrawProperties(TITLE_SCALE, Vector2.Zero, HorizontalAlignment.Left));
			titleText.Motion.Translation = new Vector3(75, TITLE_Y, 0.0f);
            titleText.Text = LanguageManager.Texts["NAME"];
            titleText.Diffuse = TITLE_COLOR;
            this.addElement(titleText);

            lapTitleText = new BasicText(BitmapFontManager.Fonts["GUI"],
                new TextDrawProperties(TITLE_SCALE, Vector2.Zero, HorizontalAlignment.Right));
			lapTitleText.Motion.Translation = new Vector3(500, TITLE_Y, 0.0f);
            lapTitleText.Text = LanguageManager.Texts["BEST_LAP"];
            lapTitleText.Diffuse = TITLE_COLOR;
			addElement(lapTitleText);
        }

        /// <summary>
        /// Returns the texture under Cars/Textures/ from the manager, loading it only if it is not
        /// already present.
        /// </summary>
        protected Texture2D GetCarTexture(string name)
        {
            Texture2D tex;
            string path = "Cars/Textures/" + name;
            if (!TextureManager.TryGetValue(path, out tex))
            {
                tex = TextureManager.LoadTexture(path, true);
            }
            return tex;
        }

        /// <summary>
        /// Same lookup-then-load as GetCarTexture, but under Cars/Patterns/.
        /// </summary>
        protected Texture2D GetCarPattern(string name)
        {
            Texture2D tex;
            string path = "Cars/Patterns/" + name;
            if (!TextureManager.TryGetValue(path, out tex))
            {
                tex = TextureManager.LoadTexture(path, true);
            }
            return tex;
        }

        protected override void DoUpdate()
        {
            // With no records item, the whole node hides and its rows keep their last content.
            Visible = guiItem != null;
            if (Visible)
            {
                int i = 0;

                foreach (RecordEntry entry in guiItem.Records)
                {
                    // Stops after twelve entries and leaves i at 12, so the hiding loop below does
                    // nothing.
                    if (i == ELEMENT_NUMBER)
                    {
                        break;
                    }
                    nameTexts[i].Visible = true;
                    // Rank is one-based, so the third entry reads "3: " followed by the profile
                    // name.
                    nameTexts[i].Text = (i + 1) + ": " + entry.ProfileName;
                    bestLapTexts[i].Visible = true;
                    // The lap time is split by LapData, and its Seconds and Milliseconds fill the
                    // localized format looked up under that key.
                    LapData lapData = new LapData(entry.LapTime);
					bestLapTexts[i].Text = string.Format(LanguageManager.Texts["{0:D2}:{1:D3}"], lapData.Seconds, lapData.Milliseconds);
                    // A car is loaded only when the row has none or the record's car name differs.
                    // The old car is disposed first, so each row holds at most one loaded car.
                    if (cars[i] == null || cars[i].Selection.CarName != entry.Car.CarName)
                    {
                        if (cars[i] != null)
                        {
                            cars[i].Dispose();
                        }

                        // Only the car name is set on the dummy selection; the pattern index below
                        // is read back from the loaded car's Selection.
                        DummyCarSelection selection = new DummyCarSelection();
                        selection.CarName = entry.Car.CarName;

                        cars[i] = RaceLoader.LoadCar(selection);
                        carImageRectangles[i].RectangleMesh.FirstMaterial.Texture = GetCarTexture(cars[i].Data.Texture);
                        carImageRectangles[i].RectangleMesh.FirstMaterial.Textures[1] = GetCarTexture(cars[i].Data.ColorTexture);
                        carImageRectangles[i].RectangleMesh.FirstMaterial.Textures[2] = GetCarPattern(RaceLoader.CarPatternsList[cars[i].Selection.Pattern]);
                        carImageRectangles[i].RectangleMesh.Size = Car.Size;
                    }
                    carImageRectangles[i].Visible = true;
                    // Colors are refreshed every update even when the car is reused, because two
                    // records can share a car name but differ in colors.
                    carImageRectangles[i].RectangleMesh.FirstMaterial.Vector4Parameters[0]= entry.Car.PrimaryColor.ToVector4();
                    carImageRectangles[i].RectangleMesh.FirstMaterial.Vector4Parameters[1] = entry.Car.SecondaryColor.ToVector4();
                    // The angle is total elapsed seconds in radians, so every image turns one
                    // radian per second and all rows stay in step.
                    carImageRectangles[i].Motion.Rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, Timer.DefaultTimer.TotalTimeSeconds);
                    i++;
                }

                // Continues from the first unused index, so with 5 records, rows 5 through 11 are
                // hidden.
                for (; i < ELEMENT_NUMBER; i++)
                {
                    nameTexts[i].Visible = false;
                    bestLapTexts[i].Visible = false;
                    carImageRectangles[i].Visible = false;
                }
            }
            base.DoUpdate();
        }
        #region Dispose
        /// <summary>
        /// Disposes every loaded car and nulls the array; the null check stops a second Dispose
        /// from touching it again.
        /// </summary>
        public override void Dispose()
        {
            if (cars != null)
            {
                for (int i = 0; i < ELEMENT_NUMBER; i++)
                {
                    if (cars[i] != null)
                    {
                        cars[i].Dispose();
                    }
                }
                cars = null;
            }

            base.Dispose();
        }
        #endregion
    }
}
