/*
 * Shows one status line for each of the four local player slots, rebuilt every frame from the
 * signed-in gamers and the gamepad state. A slot is green with the gamertag when signed in, red
 * when a pad is connected but nobody is signed in, and gray when no pad is connected. The four
 * boxes are placed once in the constructor, and only their color and text change afterwards.
 */
using Microsoft.Xna.Framework;
using Barrage.Elements;
using Barrage.Meshes.Text;
using Barrage.Items._2D;
using Microsoft.Xna.Framework.GamerServices;
using Barrage.Language;
using Barrage.Input;
using Microsoft.Xna.Framework.Graphics;
using Barrage.Meshes;
using LittleRacers.GUI;

namespace LittleRacers.Nodes
{
    class SignedPlayersNode : Node
    {
        private const float TEXT_WIDTH = 500.0f;
        private const float TEXT_HEIGHT = 38.0f;
        private const float TEXT_X = 320.0f;
        private const float TEXT_Y = 50.0f;
        /// <summary>
        /// Lines are spaced TEXT_INC apart going down from TEXT_Y, at y 50, 0, -50 and -100.
        /// </summary>
        private const float TEXT_INC = 50.0f;
        private const float TEXT_SCALE = 1.0f;

        Barrage.Items._2D.BasicTextBox[] players;

        public SignedPlayersNode()
            : base()
        {
            players = new Barrage.Items._2D.BasicTextBox[4];
            // One set of draw properties is shared by all four boxes.
            TextBoxDrawProperties textprops = new TextBoxDrawProperties(
                HorizontalAlignment.Left,
                new Vector2(TEXT_WIDTH, TEXT_HEIGHT),
                TEXT_SCALE,
                VerticalAlignment.Center,
                Vector2.Zero
            );
            for (int i = 0; i < 4; i++)
            {
                players[i] = new Barrage.Items._2D.BasicTextBox(
                    BitmapFontManager.Fonts["GUI"],
                    textprops
                );
                players[i].Motion.Translation = new Vector3(TEXT_X, TEXT_Y - i * TEXT_INC, 0.0f);
                addElement(players[i]);
            }
        }

        protected override void DoUpdate()
        {
            for (int i = 0; i < 4; i++)
            {
                // A null entry means no gamer is signed in on that controller. The pad's
                // connection is then checked to tell an idle pad from a missing one.
                SignedInGamer gamer = Gamer.SignedInGamers[(PlayerIndex)i];
                if (gamer == null)
                {
                    bool connected = Gamepad.Instance((PlayerIndex)i).Connected;
                    players[i].Diffuse = connected ? Color.Red : Color.Gray;
                    string message = LanguageManager.Texts[connected ? "NOT_SIGNED_IN" : "UNCONNECTED"];
                    // The label is the localized player format with the 1-based slot number,
                    // followed by the status text.
                    players[i].Text = string.Format(LanguageManager.Texts["PLAYER {0}"], i + 1) + ": " + message;
                }
                else
                {
                    players[i].Diffuse = Color.LimeGreen;
                    players[i].Text = string.Format(LanguageManager.Texts["PLAYER {0}"], i + 1) + ": " + gamer.Gamertag;
                }
            }
            base.DoUpdate();
        }
    }
}
