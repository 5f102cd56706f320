/*
 * Shows a scrolling table of available game sessions taken from an LRGUIFindGames item: a coloured
 * header row over nine rows of boxes for name, player count, car class and race count. The
 * constructor builds every box once. Each update fills a window of rows around the item's current
 * index, tints the selected row and hides the slots left over. While no item is assigned the whole
 * node stays hidden, so GUIItem must be set before anything shows.
 */
namespace LittleRacers.Nodes
{
    using Barrage.Elements;
    using Barrage.Items._2D;
    using Barrage.Language;
    using Barrage.Meshes.Text;
    using LittleRacers.GUI;
    using LittleRacers.Template;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System;

    internal class AvailableGamesNode : Node
    {
        /// <summary>
        /// Colour given to the four header boxes.
        /// </summary>
        private Color TITLE_COLOR = new Color(255, 225, 61, 255);

        private const float NAME_SIZE_X = 450;
        private const float PLAYERS_SIZE_X = 200;
        private const float CLASS_SIZE_X = 150;
        private const float RACES_SIZE_X = 200;
        private const float TEXT_SIZE_Y = 40;

        private const float TEXT_SCALE = 0.8f;
        private const float TITLE_SCALE = 1f;
        private const float NAME_X = -200;
        private const float PLAYERS_X = 25;
        private const float CLASS_X = 225;
        private const float RACES_X = 375;
        /// <summary>
        /// Y of the first data row; row i sits TEXT_SIZE_Y lower per index, so row 8 is at 110 - 40
        /// * 8 = -210, and the header sits 50 above row 0.
        /// </summary>
        private const float TEXT_Y = 110;
        private const float INC_Y = 40;
        private const float TITLE_Y = 160;
        /// <summary>
        /// Number of row slots; the window logic allows at most LIST_SIZE / 2 = 4 rows above the
        /// selection.
        /// </summary>
        private const int LIST_SIZE = 9;

        private BasicTextBox titleText;

        private BasicTextBox[] nameTexts;
        private BasicTextBox[] playersTexts;
        private BasicTextBox playersTitleText;
        private BasicTextBox[] classesTexts;
        private BasicTextBox classesTitleText;
        private BasicTextBox[] racesTexts;
        private BasicTextBox racesTitleText;

        private LRGUIFindGames guiItem;
        public LRGUIFindGames GUIItem { set { guiItem = value; } }

        public AvailableGamesNode()
        {
            this.nameTexts = new BasicTextBox[LIST_SIZE];
            this.playersTexts = new BasicTextBox[LIST_SIZE];
            this.classesTexts = new BasicTextBox[LIST_SIZE];
            this.racesTexts = new BasicTextBox[LIST_SIZE];
            // Each pass builds one row of four left-aligned boxes at the same Y, one per column X
            // position.
            for (int i = 0; i < LIST_SIZE; i++)
            {
                nameTexts[i] = new BasicTextBox(BitmapFontManager.Fonts["GUI"], new TextBoxDrawProperties(HorizontalAlignment.Left, new Vector2(NAME_SIZE_X, TEXT_SIZE_Y), TEXT_SCALE, VerticalAlignment.Center, Vector2.Zero));
                nameTexts[i].Motion.Translation = new Vector3(NAME_X, TEXT_Y - TEXT_SIZE_Y * i, 0);
                addElement(nameTexts[i]);
                playersTexts[i] = new BasicTextBox(BitmapFontManager.Fonts["GUI"], new TextBoxDrawProperties(HorizontalAlignment.Left, new Vector2(PLAYERS_SIZE_X, TEXT_SIZE_Y), TEXT_SCALE, VerticalAlignment.Center, Vector2.Zero));
                playersTexts[i].Motion.Translation = new Vector3(PLAYERS_X, TEXT_Y - TEXT_SIZE_Y * i, 0);
                addElement(playersTexts[i]);
                classesTexts[i] = new BasicTextBox(BitmapFontManager.Fonts["GUI"], new TextBoxDrawProperties(HorizontalAlignment.Left, new Vector2(CLASS_SIZE_X, TEXT_SIZE_Y), TEXT_SCALE, VerticalAlignment.Center, Vector2.Zero));
                classesTexts[i].Motion.Translation = new Vector3(CLASS_X, TEXT_Y - TEXT_SIZE_Y * i, 0);
                addElement(classesTexts[i]);
                racesTexts[i] = new BasicTextBox(BitmapFontManager.Fonts["GUI"], new TextBoxDrawProperties(HorizontalAlignment.Left, new Vector2(RACES_SIZE_X, TEXT_SIZE_Y), TEXT_SCALE, VerticalAlignment.Center, Vector2.Zero));
                racesTexts[i].Motion.Translation = new Vector3(RACES_X, TEXT_Y - TEXT_SIZE_Y * i, 0);
                addElement(racesTexts[i]);
            }

            // The header uses the same column X positions and widths as the data rows, but a
            // larger scale, localised labels and TITLE_COLOR.
            titleText = new BasicTextBox(BitmapFontManager.Fonts["GUI"], new TextBoxDrawProperties(HorizontalAlignment.Left, new Vector2(NAME_SIZE_X, TEXT_SIZE_Y), TITLE_SCALE, VerticalAlignment.Center, Vector2.Zero));
            titleText.Motion.Translation = new Vector3(NAME_X, TITLE_Y, 0);
            titleText.Text = LanguageManager.Texts["NAME"];
            titleText.Diffuse = TITLE_COLOR;
            addElement(titleText);
            playersTitleText = new BasicTextBox(BitmapFontManager.Fonts["GUI"], new TextBoxDrawProperties(HorizontalAlignment.Left, new Vector2(PLAYERS_SIZE_X, TEXT_SIZE_Y), TITLE_SCALE, VerticalAlignment.Center, Vector2.Zero));
            playersTitleText.Motion.Translation = new Vector3(PLAYERS_X, TITLE_Y, 0);
            playersTitleText.Text = LanguageManager.Texts["PLAYERS"];
            playersTitleText.Diffuse = TITLE_COLOR;
            addElement(playersTitleText);
            classesTitleText = new BasicTextBox(BitmapFontManager.Fonts["GUI"], new TextBoxDrawProperties(HorizontalAlignment.Left, new Vector2(CLASS_SIZE_X, TEXT_SIZE_Y), TITLE_SCALE, VerticalAlignment.Center, Vector2.Zero));
            classesTitleText.Motion.Translation = new Vector3(CLASS_X, TITLE_Y, 0);
            classesTitleText.Text = LanguageManager.Texts["CAR_CLASS"];
            classesTitleText.Diffuse = TITLE_COLOR;
            addElement(classesTitleText);
            racesTitleText = new BasicTextBox(BitmapFontManager.Fonts["GUI"], new TextBoxDrawProperties(HorizontalAlignment.Left, new Vector2(RACES_SIZE_X, TEXT_SIZE_Y), TITLE_SCALE, VerticalAlignment.Center, Vector2.Zero));
            racesTitleText.Motion.Translation = new Vector3(RACES_X, TITLE_Y, 0);
            racesTitleText.Text = LanguageManager.Texts["RACES"];
            racesTitleText.Diffuse = TITLE_COLOR;
            addElement(racesTitleText);
        }

        protected override void DoUpdate()
        {
            // Without an assigned item the node is hidden and no row is touched.
            this.Visible = guiItem != null;
            if (this.Visible)
            {
                int uiIndex = 0;

                var sessions = guiItem.Sessions;
                // Up to four rows above the selection, fewer near the start: at index 2 only 2
                // rows fit above.
                int rowsAbove = Math.Min(LIST_SIZE / 2, guiItem.CurrentIndex);
                // Rows below fill the rest of the nine but stop at the last session. With 20
                // sessions and index 10: 4 above, min(4, 9) = 4 below, rows 6 to 14. With index
                // 19: 4 above, min(4, 0) = 0 below, so rows 15 to 19 show and four slots are
                // hidden. With no sessions and index 0 this is -1 and the loop does not run.
                int rowsBelow = Math.Min(LIST_SIZE - rowsAbove - 1, sessions.Count - 1 - guiItem.CurrentIndex);
                // uiIndex counts filled slots from 0, so the top slot always holds the first
                // session of the window.
                for (int i = guiItem.CurrentIndex - rowsAbove; i < guiItem.CurrentIndex + rowsBelow + 1; i++)
                {
                    // Ends the fill if the index runs past the session list.
                    if (i >= sessions.Count)
                    {
                        break;
                    }
                    var session = sessions[i];
                    nameTexts[uiIndex].Visible = true;
                    nameTexts[uiIndex].Text = session.Name;
                    playersTexts[uiIndex].Visible = true;
                    playersTexts[uiIndex].Text = session.Players + "/" + session.MaxPlayers;
                    classesTexts[uiIndex].Visible = true;
                    // A class of UNKNOWN means any class is allowed.
                    if (session.carClass == Logic.CarClass.UNKNOWN)
                    {
                        classesTexts[uiIndex].Text = LanguageManager.Texts["CLASS_ANY"];
                    }
                    else
                    {
                        classesTexts[uiIndex].Text = session.carClass.ToString();
                    }
                    racesTexts[uiIndex].Visible = true;
                    racesTexts[uiIndex].Text = session.RaceNumber.ToString();

                    // Only the session at the current index gets the selected colour, and all four
                    // columns of a row share it.
                    Color color;
                    if (i == guiItem.CurrentIndex)
                    {
                        color = Template.LRTemplate.SelectedColor;
                    }
                    else
                    {
                        color = Template.LRTemplate.NotSelectedColor;
                    }
                    nameTexts[uiIndex].Diffuse = color;
                    playersTexts[uiIndex].Diffuse = color;
                    classesTexts[uiIndex].Diffuse = color;
                    racesTexts[uiIndex].Diffuse = color;

                    uiIndex++;
                }
                // Hides every slot the window did not fill, so rows from an earlier, longer list
                // do not remain on screen.
                for (; uiIndex < LIST_SIZE; uiIndex++)
                {
                    nameTexts[uiIndex].Visible = false;
                    playersTexts[uiIndex].Visible = false;
                    classesTexts[uiIndex].Visible = false;
                    racesTexts[uiIndex].Visible = false;
                }

            }
            base.DoUpdate();
        }

        /// <summary>
        /// Drops this node's references to its boxes and to the item, then lets the base class
        /// finish disposal.
        /// </summary>
        public override void Dispose()
        {
            titleText = null;

            nameTexts = null;
            playersTexts = null;
            classesTexts = null;
            racesTexts = null;

            racesTitleText = null;
            classesTitleText = null;
            playersTitleText = null;
            guiItem = null;

            base.Dispose();
        }
    }
}
