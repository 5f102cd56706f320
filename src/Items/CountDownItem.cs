/*
 * Shows the race countdown as one large centred digit that, during the first half of each second,
 * shrinks from 8× to 1× scale and fades in, then holds; it is hidden outside the countdown state.
 */
using System;
using System.Linq;
using Barrage.Items._2D;
using Barrage.Meshes.Text;
using Barrage.Global;
using Barrage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using LittleRacers.Logic;

namespace LittleRacers.Items
{
    class CountDownItem : BasicText
    {
        const float SMALL_SCALE = 1;
        const float BIG_SCALE = 8;

        BitmapFont font;
        Race race;

        public CountDownItem(Race race)
            : base(BitmapFontManager.Fonts["Big"])
        {
            font = BitmapFontManager.Fonts["Big"];
            this.race = race;
        }

        protected override void DoUpdate()
        {
            Visible = race.RaceState == RaceState.Countdown;
            if (Visible)
            {
                long timeLeft = race.CountdownTimeLeft;
                // The digit is whole seconds left plus one, so 2000–2999 ms show 3 and 0–999 show
                // 1.
                int number = (int)(race.CountdownTimeLeft / 1000) + 1;
                // Worked: 2750 ms gives a part of 0.75, fraction 0.25, interpolation factor 0.5
                // and alpha 0.5; any part below 0.5 is clamped, giving fraction 0.5, factor 1,
                // SMALL_SCALE and full alpha.
                float fraction = 1.0f - (Math.Max(0.5f, (timeLeft % 1000) / 1000.0f));
                float scale = GameMath.Interpolate(BIG_SCALE, SMALL_SCALE, fraction * 2);
                motion.Scale = new Vector3(scale, scale, 1);
                Diffuse = new Color(1, 1, 1, fraction * 2);
                Text = number.ToString();
                char c = Text[0];
                CharInfo info = font.CharInfo[c];
                // Centring uses the first character's size times the current scale, offset from
                // half the back buffer.
                motion.Translation = new Vector3(Engine.BackBufferSize / 2, 0) + new Vector3(-info.Width / 2f, info.Height / 2f, 0) * scale;
            }
            base.DoUpdate();
        }
    }
}
