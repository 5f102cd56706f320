/*
 * Renders a credits list supplied by an LRGUICredits item. Each section's title is drawn in a left
 * column and its people in a centred column, working down the screen. One text box is reused for
 * all titles and one for all names: each is given new text and a position, then rendered before
 * its next change. The node is visible only once GUIItem has been set, and it lays out the whole
 * list again on every render.
 */
using Barrage;
using Barrage.Global;
using Barrage.Textures;
using Barrage.Meshes;
using Barrage.Meshes.Text;
using Barrage.Language;
using Barrage.Items._2D;
using Barrage.Elements;
using Microsoft.Xna.Framework;
using LittleRacers.GUI;

namespace LittleRacers.Nodes
{
    class CreditsNode : Node
    {
        #region Constants

        private const float TITLE_X      = -300.0f;
        private const float PEOPLE_X     = 180.0f;

        private const float BASE_Y       = 170;
        /// <summary>
        /// Vertical step per line. A title shares its y with the first name, and an extra
        /// INC_SECTION gap separates sections.
        /// </summary>
        private const float INC_Y        = 38;

        private const float INC_SECTION  = 20.0f;

        private const float TITLE_SIZE_X = 400.0f;
        private const float TITLE_SIZE_Y = 40.0f;
        private const float TEXT_SIZE_X  = 750.0f;
        private const float TEXT_SIZE_Y  = 40.0f;

        private const float TITLE_SCALE = 1.2f;
        private const float TEXT_SCALE  = 1.0f;
        #endregion Constants

        #region Fields

        private LRGUICredits guiItem;

        private BasicTextBox titleText;
        private BasicTextBox peopleText;

        #endregion Fields

        public LRGUICredits GUIItem
        {
            set { this.guiItem = value; }
        }

        private Microsoft.Xna.Framework.Color TITLE_COLOR = new Microsoft.Xna.Framework.Color(255, 225, 61, 255);

        public CreditsNode()
            : base()
        {
            titleText = new BasicTextBox(BitmapFontManager.Fonts["GUI"], new TextBoxDrawProperties(HorizontalAlignment.Left, new Vector2(TITLE_SIZE_X, TITLE_SIZE_Y), TITLE_SCALE, VerticalAlignment.Top));
            titleText.Diffuse = TITLE_COLOR;

            peopleText = new BasicTextBox(BitmapFontManager.Fonts["GUI"], new TextBoxDrawProperties(HorizontalAlignment.Center, new Vector2(TEXT_SIZE_X, TEXT_SIZE_Y), TEXT_SCALE, VerticalAlignment.Top));


        }

        protected override void DoUpdate()
        {
            Visible = guiItem != null;

            base.DoUpdate();
        }

        protected override void DoRender()
        {
            if (Visible)
            {
                float offset = BASE_Y;

                // For example, starting at y 170, a section with two names draws its title at 170
                // and its names at 170 and 132. The offset then becomes 94 - 20 = 74 for the next
                // section.
                foreach (CreditsStruct section in guiItem.Credits)
                {
                    titleText.Text = section.Title;
                    titleText.Motion.Translation = new Vector3(TITLE_X, offset, 0);
                    // Each box is updated and rendered straight after being changed, because the
                    // same box is rewritten for the next line.
                    titleText.Update();
                    titleText.Render();

                    // A section with no people still moves down one line, so the next title does
                    // not land on this one.
                    if (section.People.Count == 0) { offset -= INC_Y; }
                    foreach (string person in section.People)
                    {
                        peopleText.Text = person;
                        peopleText.Motion.Translation = new Vector3(PEOPLE_X, offset, 0);
                        offset -= INC_Y;

                        peopleText.Update();
                        peopleText.Render();
                    }

                    offset -= INC_SECTION;
                }
            }
            base.DoRender();
        }
    }
}
