/*
 * Draws one player's race HUD: a framed player picture, race position, lap counter, and current,
 * last and best lap times, placed in the screen corner that matches the player index. Each update
 * hides every part until the car has both race data and a race. Position and lap strings are
 * rebuilt only when their values change, and last and best times only when a different lap object
 * is reported. While any player car is inside the HUD's screen area, the whole HUD fades, with
 * opacity eased toward 0.3 and back toward 1.
 */
namespace LittleRacers.Nodes
{
    using Barrage.Elements;
    using Barrage.Items._2D;
    using Barrage.Language;
    using Barrage.Meshes.Text;
    using Barrage.Shaders;
    using LittleRacers.Logic;
    using LittleRacers.Shaders;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System;

    internal class CarHUDNode : Node
    {
        /// <summary>
        /// Layout offsets inside the HUD: icon at the far left, position number to its right, and
        /// the four text lines stacked from LAPS_Y down to BEST_LAP_Y.
        /// </summary>
        private const float TEXT_X = -14;
        private const float POSITION_X = -53;
        private const float TEXT_SCALE = 1;
        private const float POSITION_SCALE = 1.25f;
        private const float LAPS_Y = 31;
        private const float CURRENT_LAP_Y = 14f;
        private const float LAST_LAP_Y = -4f;
        private const float BEST_LAP_Y = -21;
        private const float ICON_X = -87;
        /// <summary>
        /// Width and height of the box tested for player cars when deciding whether to fade; it is
        /// centred on the HUD.
        /// </summary>
        private const int SIZE_X = 350;
        private const int SIZE_Y = 120;
        /// <summary>
        /// Corner offset; SetPosition applies it with a sign pair chosen per player.
        /// </summary>
        private const int POS_X = 420;
        private const int POS_Y = 270;

        private BasicText positionText;
        private BasicText lapsText;
        private BasicText currentTimeText;
        private BasicText lastTimeText;
        private BasicText bestTimeText;
        private Barrage.Items._2D.Rectangle iconRectangle;
        private Barrage.Items._2D.Rectangle iconBorder;

        private PlayerCar car;

        /// <summary>
        /// Lap objects last written to the texts, compared with the race data each update so the
        /// last and best strings are rebuilt only when a new lap object appears.
        /// </summary>
        private LapData lastLastLap = null;
        private LapData lastBestLap = null;

        /// <summary>
        /// Current alpha shared by all HUD parts, carried between updates and eased toward a
        /// target.
        /// </summary>
        private float opacity = 1;

        /// <summary>
        /// -1 never equals a shown value, because shown positions and laps start at 1, so the first
        /// visible update always writes both texts.
        /// </summary>
        private int lastPosition = -1;
        private int lastLapNumber = -1;

        public CarHUDNode(PlayerCar car)
        {
            this.car = car;
            
            // car must be assigned first, because the corner is chosen from car.Owner.
            SetPosition();

            // Both tints lie halfway between a car colour and white; pure red (255, 0, 0) becomes
            // about (255, 127, 127).
            Color selectionColor = Color.Lerp(car.Selection.PrimaryColor, Color.White, 0.5f);
            Color bestColor = Color.Lerp(car.Selection.SecondaryColor, Color.White, 0.5f);

            // A 50 by 50 black square at the same spot as the 48 by 48 picture leaves a 1-unit
            // frame on each side.
            iconBorder = new Barrage.Items._2D.Rectangle(new Vector2(50, 50), Color.Black);
            iconBorder.Motion.Translation = new Vector3(ICON_X, 0, 0);
            addElement(iconBorder);

            Texture2D picture = PlayerCar.GetPlayerPicture(car.Owner);
            iconRectangle = new Barrage.Items._2D.Rectangle(picture, new Vector2(48, 48));
            iconRectangle.Mesh.FirstMaterial.Diffuse = Color.White;
            iconRectangle.Motion.Translation = new Vector3(ICON_X, 0, 0);
            addElement(iconRectangle);

            positionText = new BasicText(BitmapFontManager.Fonts["GUI"]);
            positionText.Motion.Translation = new Vector3(POSITION_X, 0, 0);
            positionText.Motion.Scale = new Vector3(POSITION_SCALE, POSITION_SCALE, 1);
            positionText.Diffuse = bestColor;
            addElement(positionText);

            lapsText = new BasicText(BitmapFontManager.Fonts["HUD"]);
            // Only the four lines in the HUD font get HUDShader; the position number is left with
            // its own shader.
            lapsText.Mesh.Shader = HUDShader.Instance;
            lapsText.Motion.Translation = new Vector3(TEXT_X, LAPS_Y, 0);
            lapsText.Motion.Scale = new Vector3(TEXT_SCALE, TEXT_SCALE, TEXT_SCALE);
            lapsText.Diffuse = selectionColor;
            addElement(lapsText);

            currentTimeText = new BasicText(BitmapFontManager.Fonts["HUD"]);
            currentTimeText.Mesh.Shader = HUDShader.Instance;
            currentTimeText.Motion.Translation = new Vector3(TEXT_X, CURRENT_LAP_Y, 0);
            currentTimeText.Motion.Scale = new Vector3(TEXT_SCALE, TEXT_SCALE, TEXT_SCALE);
            currentTimeText.Diffuse = bestColor;
            addElement(currentTimeText);

            lastTimeText = new BasicText(BitmapFontManager.Fonts["HUD"]);
            lastTimeText.Mesh.Shader = HUDShader.Instance;
            lastTimeText.Motion.Translation = new Vector3(TEXT_X, LAST_LAP_Y, 0);
            lastTimeText.Motion.Scale = new Vector3(TEXT_SCALE, TEXT_SCALE, TEXT_SCALE);
            lastTimeText.Diffuse = selectionColor;
            addElement(lastTimeText);

            bestTimeText = new BasicText(BitmapFontManager.Fonts["HUD"]);
            bestTimeText.Mesh.Shader = HUDShader.Instance;
            bestTimeText.Motion.Translation = new Vector3(TEXT_X, BEST_LAP_Y, 0);
            bestTimeText.Motion.Scale = new Vector3(TEXT_SCALE, TEXT_SCALE, TEXT_SCALE);
            bestTimeText.Diffuse = bestColor;
            addElement(bestTimeText);
        }

        private void SetPosition()
        {
            // Player One goes top-left, Two top-right, Three bottom-left and Four bottom-right,
            // each at (±420, ±270); any other owner keeps the current translation.
            switch (car.Owner)
            {
                case PlayerIndex.One:
                    motion.Translation = new Vector3(-POS_X, POS_Y, 0);
                    break;
                case PlayerIndex.Two:
                    motion.Translation = new Vector3(POS_X, POS_Y, 0);
                    break;
                case PlayerIndex.Three:
                    motion.Translation = new Vector3(-POS_X, -POS_Y, 0);
                    break;
                case PlayerIndex.Four:
                    motion.Translation = new Vector3(POS_X, -POS_Y, 0);
                    break;
            }
        }

        protected override void DoUpdate()
        {
            // All race-data reads below sit behind this check, so a car outside a race shows
            // nothing and throws nothing.
            bool visible = car.RaceData != null && car.Race != null;
            iconRectangle.Visible = visible;
            iconBorder.Visible = visible;
            positionText.Visible = visible;
            lapsText.Visible = visible;
            currentTimeText.Visible = visible;
            lastTimeText.Visible = visible;
            bestTimeText.Visible = visible;

            if (visible)
            {
                // Shown positions are 1-based, so a stored 0 displays as 1; after finishing, the
                // final position is shown instead of the live one.
                int newPosition = (car.RaceData.Finished ? car.RaceData.FinalPosition : car.RaceData.RacePosition) + 1;
                if (lastPosition != newPosition)
                {
                    positionText.Text = newPosition.ToString();
                    lastPosition = newPosition;
                }

                // Capped at the target so a finished car does not read past the total: with 3
                // target laps and 3 elapsed, it shows 3/3, not 4/3.
                int newLapNumber = Math.Min(car.RaceData.ElapsedLaps + 1, car.Race.TargetLaps);
                if (lastLapNumber != newLapNumber)
                {
                    // The format string also serves as the localisation key.
                    lapsText.Text = String.Format(LanguageManager.Texts["LAP: {0}/{1}"], newLapNumber, car.Race.TargetLaps);
                    lastLapNumber = newLapNumber;
                }

                LapData lap = car.RaceData.CurrentLap;
                // The current lap time changes while racing, so it is formatted on every update
                // without caching.
                currentTimeText.Visible = lap != null;
                if (lap != null)
                {
                    currentTimeText.Text = String.Format(LanguageManager.Texts["CURRENT: {0:D2}:{1:D3}"], lap.Seconds, lap.Milliseconds);
                }
                lap = car.RaceData.LastLap;
                lastTimeText.Visible = lap != null;
                // Rebuilds the text only when a different lap object is reported than the one last
                // shown.
                if (lap != null && lap != lastLastLap)
                {
                    lastTimeText.Text = String.Format(LanguageManager.Texts["LAST: {0:D2}:{1:D3}"], lap.Seconds, lap.Milliseconds);
                    lastLastLap = lap;
                }
                lap = car.RaceData.BestLap;
                bestTimeText.Visible = lap != null;
                if (lap != null && lap != lastBestLap)
                {
                    bestTimeText.Text = String.Format(LanguageManager.Texts["BEST: {0:D2}:{1:D3}"], lap.Seconds, lap.Milliseconds);
                    lastBestLap = lap;
                }
            }


            // Fading runs whenever a race exists, even while the HUD parts are hidden.
            if (car.Race != null)
            {
                float alpha = 1;
                // Shifts the HUD position by half the track size so it can be compared with car
                // positions. With a 1280 by 720 track, player one's (-420, 270) becomes (220,
                // 630), and the test box spans x 45 to 395 and y 570 to 690.
                Vector3 raceCenter = this.Motion.Translation + new Vector3(car.Race.Track.Size / 2, 0);
                Microsoft.Xna.Framework.Rectangle area = new Microsoft.Xna.Framework.Rectangle((int)raceCenter.X - SIZE_X / 2, (int)raceCenter.Y - SIZE_Y / 2, SIZE_X, SIZE_Y);
                foreach (Car otherCar in car.Race.Cars)
                {
                    // Any player car in the box, this player's own included, lowers the target to
                    // 0.3; other cars are ignored.
                    if (otherCar is PlayerCar && area.Contains(new Point((int)otherCar.Position.X, (int)otherCar.Position.Y)))
                    {
                        alpha = 0.3f;
                    }
                }
                // Passes the current opacity, the target and 0.85 to GameMath.Damping, and keeps
                // the result for the next update.
                opacity = Barrage.Global.GameMath.Damping(opacity, alpha, 0.85f);

                // Each colour keeps its RGB values and takes the new alpha.
                positionText.Diffuse = new Color(positionText.Diffuse, opacity);
                lapsText.Diffuse = new Color(lapsText.Diffuse, opacity);
                currentTimeText.Diffuse = new Color(currentTimeText.Diffuse, opacity);
                lastTimeText.Diffuse = new Color(lastTimeText.Diffuse, opacity);
                bestTimeText.Diffuse = new Color(bestTimeText.Diffuse, opacity);
                iconRectangle.Diffuse = new Color(iconRectangle.Diffuse, opacity);
                iconBorder.Diffuse = new Color(iconBorder.Diffuse, opacity);
            }

            base.DoUpdate();
        }

        /// <summary>
        /// Clears the text references and cached lap objects before the base class disposes.
        /// </summary>
        public override void Dispose()
        {
            positionText = null;
            lapsText = null;
            currentTimeText = null;
            lastTimeText = null;
            bestTimeText = null;
            lastBestLap = null;
            lastLastLap = null;
            base.Dispose();
        }
    }
}
