/*
 * Shows, next to a car, its time gap to the race leader and to the car one place ahead for a short
 * while after each finished lap. DoUpdate decides each frame whether to show it, which needs race
 * data, a current lap, at least one completed lap, a current lap time within LAP_TIME, a
 * non-leading position and fewer completed laps than the race target. The texts are rebuilt
 * through UpdateTexts and SetTextFor once per new lap, tracked by lastLapShown. The shared colour
 * then fades out between BLEND_TIME and LAP_TIME, and the item follows the car while visible.
 */
using Barrage.Items._2D;
using Barrage.Meshes;
using Barrage.Items;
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
using Barrage.Language;

namespace LittleRacers.Items
{
    class CarLapOffsetItem : Barrage.Item
    {
        private const float TEXT_SCALE = 1f;
        private const float FORWARD_Y = 8f;
        private const float BACKWARD_Y = -8f;
        private const float TEXT_X = 26f;

        private const int LAP_TIME = 4000;
        private const int BLEND_TIME = 3500;
        /// <summary>
        /// Added once per lap of difference when the other car has finished more laps; 60 * 1000 *
        /// 5 gives 300000 per lap.
        /// </summary>
        private const int LAP_TIME_DIFF = 60 * 1000 * 5;

        TextMesh forwardText;
        TextMesh backwardText;

        private Car car;

        public Car Car
        {
            get { return car; }
        }

        /// <summary>
        /// Gap values written by SetTextFor through ref, and set to 0 in DoUpdate when a new lap is
        /// reached while the item is hidden.
        /// </summary>
        private int lastBackwardDiff = -1;
        private int lastForwardDiff = -1;
        private int lastPosition = -1;
        private int lastLapShown = -1;

        public CarLapOffsetItem(Car car)
        {
            forwardText = new TextMesh(BitmapFontManager.Fonts["HUD"],
                new TextDrawProperties(TEXT_SCALE, new Vector2(TEXT_X, FORWARD_Y)));

            forwardText.Shader = HUDShader.Instance;

            backwardText = new TextMesh(BitmapFontManager.Fonts["HUD"],
                new TextDrawProperties(TEXT_SCALE, new Vector2(TEXT_X, BACKWARD_Y)));

            backwardText.Shader = HUDShader.Instance;
            // The text colour sits halfway between the car's primary colour and white; DoUpdate
            // later keeps these RGB values and only changes alpha.
            Color textColor = Color.Lerp(car.Selection.PrimaryColor, Color.White, .5f);

            forwardText.FirstMaterial.Diffuse = textColor;
            backwardText.FirstMaterial.Diffuse = textColor;

            this.addMesh(forwardText);
            this.addMesh(backwardText);

            this.car = car;
        }

        protected void UpdateTexts()
        {
            // Race positions count from zero; the leader has no gap to show, so it is hidden.
            if (car.RaceData.RacePosition == 0)
            {
                Visible = false;
                return;
            }

            Visible = true;

            Car carAhead;
            // For the second car the car ahead is the leader, so it shows one centred line and
            // leaves the second line empty.
            if (car.RaceData.RacePosition > 1)
            {
                forwardText.Offset = new Vector2(TEXT_X, FORWARD_Y);
                
                // SortedCars is indexed from zero too, so position 3 reads index 2, the car one
                // place ahead.
                carAhead = car.Race.SortedCars[car.RaceData.RacePosition - 1];
                SetTextFor(carAhead, backwardText, ref lastBackwardDiff);
            }
            else
            {
                forwardText.Offset = new Vector2(TEXT_X, 0f);
                backwardText.Text = "";
            }

            lastPosition = car.RaceData.RacePosition;

            Car leader = car.Race.SortedCars[0];
            // In both branches the leader's gap goes into forwardText.
            SetTextFor(leader, forwardText, ref lastForwardDiff);
        }

        /// <summary>
        /// Writes "position: +gap" for otherCar into mesh, with positions shown from 1. If otherCar
        /// has finished more laps, the text shows the lap count and diff is LAP_TIME_DIFF per lap
        /// plus the lap start difference. Otherwise diff is only the lap start difference, split
        /// into thousands and remainder, so 12345 shows "+12:345". If otherCar has no race data,
        /// the text is blank and 0 is stored.
        /// </summary>
        protected void SetTextFor(Car otherCar, TextMesh mesh, ref int lastDiff)
        {
            int diff = 0;

            if (otherCar.RaceData != null)
            {
                // Positive only when otherCar has completed more laps than this car.
                int lapsBehind = otherCar.RaceData.ElapsedLaps - car.RaceData.ElapsedLaps;

                if (lapsBehind > 0)
                {
                    diff += lapsBehind * LAP_TIME_DIFF;
                    diff += (int)(car.RaceData.LapStartTime - otherCar.RaceData.LapStartTime);
                    mesh.Text =	string.Format(LanguageManager.Texts["{0}: +{1} LAPS"],
	                    otherCar.RaceData.RacePosition + 1, lapsBehind);
                }
                else
                {
                    diff = (int)(car.RaceData.LapStartTime - otherCar.RaceData.LapStartTime);

                    mesh.Text =
                        string.Format("{0}: +{1:D2}:{2:D3}",
                        otherCar.RaceData.RacePosition + 1, diff / 1000, diff % 1000);
                }
            }
            else
            {
                mesh.Text = "";
            }

            lastDiff = diff;
        }

        protected override void DoUpdate()
        {
            if (car.RaceData != null && car.RaceData.CurrentLap != null && car.RaceData.ElapsedLaps > 0 &&
                car.RaceData.CurrentLap.Time <= LAP_TIME && car.Race != null)
            {
                int elapsedLaps = car.RaceData.ElapsedLaps;

                if (car.RaceData.RacePosition != 0 && elapsedLaps < car.Race.TargetLaps)
                {
                    Visible = true;

                    // Texts are built only on the first frame of a new lap, so the gaps shown stay
                    // fixed for the rest of the display time.
                    if (elapsedLaps != lastLapShown)
                    {
                        UpdateTexts();
                    }

                    int time = car.RaceData.CurrentLap.Time;

                    // Alpha stays 1 until BLEND_TIME, then falls linearly to 0 at LAP_TIME; at
                    // time 3750 it is 1 - 250 / 500 = 0.5.
                    float alpha = 1f - GameMath.Clamp(0f, 1f,
                        (time - BLEND_TIME) / (float)(LAP_TIME - BLEND_TIME));

                    Color c = new Color(forwardText.FirstMaterial.Diffuse, alpha);

                    forwardText.FirstMaterial.Diffuse = c;
                    backwardText.FirstMaterial.Diffuse = c;
                }
                else
                {
                    if (elapsedLaps != lastLapShown)
                    {
                        lastBackwardDiff = 0;
                        lastForwardDiff = 0;
                    }

                    Visible = false;
                }

                // This is recorded in both branches, so each lap is handled once whether it is
                // shown or hidden.
                lastLapShown = elapsedLaps;
            }
            else
            {
                Visible = false;
            }

            if (Visible)
            {
                // Only the car's X and Y are followed; Z is kept at 0.
                Motion.Translation = new Vector3(car.Position.X, car.Position.Y,
                    0f);
            }

            base.DoUpdate();
        }

        public override void Dispose()
        {
            forwardText = null;
            backwardText = null;

            car = null;

            base.Dispose();
        }
    }
}
