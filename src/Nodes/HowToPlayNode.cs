/*
 * Lays out three help rows, each a text box beside an icon framed by a black border, and fills
 * them from an LRGUIHowToPlay element. The constructor creates all the pieces once, with fixed
 * positions that alternate sides from row to row. Each update, if an element has been assigned,
 * the three texts are copied from it and the three textures are looked up by name in
 * TextureManager.
 */
using Barrage.Elements;
using Barrage.Global;
using Barrage.Items._2D;
using Barrage.Textures;
using Barrage.Meshes;
using Barrage.Meshes.Text;

using Microsoft.Xna.Framework;

using LittleRacers.GUI;

using Rectangle = Barrage.Items._2D.Rectangle;

namespace LittleRacers.Nodes
{
    class HowToPlayNode : Node
    {
        private const float TEXT_SIZE_X = 900.0f;
        private const float TEXT_SIZE_Y = 180.0f;
        private const float TEXT_SCALE = 1.0f;
        private const float ODD_X = -80.0f;
        private const float EVEN_X = 90.0f;
        private const float BASE_Y = 140.0f;
        private const float INC_Y = 180.0f;
        private const float ICON_SIZE_X = 160.0f;
        private const float ICON_SIZE_Y = 160.0f;
        private const float BORDER = 4.0f;
        private const float ICON_ODD_X = 450.0f;
        private const float ICON_EVEN_X = -450.0f;

        private LRGUIHowToPlay guiItem;
        public LRGUIHowToPlay GUIItem
        {
            set { this.guiItem = value; }
        }

        /// <summary>
        /// Index i in these three arrays belongs to the same row.
        /// </summary>
        private BasicTextBox[] texts = new BasicTextBox[3];
        private Rectangle[] imageBorders = new Rectangle[3];
        private Rectangle[] images = new Rectangle[3];

        public HowToPlayNode()
        {
            for(int i = 0; i < 3; i++)
            {
                texts[i] = new BasicTextBox(BitmapFontManager.Fonts["GUI"], 
                    new TextBoxDrawProperties(HorizontalAlignment.Left, 
                                              new Vector2(TEXT_SIZE_X, TEXT_SIZE_Y),
                                              TEXT_SCALE,
                                              VerticalAlignment.Center,
                                              Vector2.Zero));

                // Even rows put the text at x -80 and the icon at x 450; the odd row uses 90 and
                // -450. Y steps down by 180 from 140, giving 140, -40 and -220.
                texts[i].Motion.Translation = new Vector3(i % 2 == 0 ? ODD_X : EVEN_X,
                    BASE_Y - i * INC_Y,
                    0.0f);
                this.addElement(texts[i]);


                Vector3 imgTranslation = new Vector3(i % 2 == 0 ? ICON_ODD_X : ICON_EVEN_X,
                    BASE_Y - i * INC_Y,
                    0.0f);
                // The border is 8 larger than the icon in each dimension, which leaves 4 on each
                // side at the same translation. It is added before the image.
                imageBorders[i] = new Rectangle(new Vector2(ICON_SIZE_X+BORDER*2,ICON_SIZE_Y+BORDER*2),Color.Black);
                imageBorders[i].Motion.Translation = imgTranslation;
                this.addElement(imageBorders[i]);

                
                // Created without a texture; DoUpdate assigns one through the mesh's first
                // material.
                images[i] = new Rectangle(null,
                    new Vector2(ICON_SIZE_X,ICON_SIZE_Y));

                images[i].Motion.Translation = imgTranslation;
                this.addElement(images[i]);
            }
        }

        protected override void DoUpdate()
        {
            if (guiItem != null)
            {
                // Assumes guiItem.Texts and guiItem.Textures each hold at least three entries, and
                // that every texture name is present in TextureManager.Textures.
                for (int i = 0; i < 3; i++)
                {
                    texts[i].Text = guiItem.Texts[i];
                    images[i].Mesh.FirstMaterial.Texture = TextureManager.Textures[guiItem.Textures[i]];
                }
            }
            base.DoUpdate();
        }
    }
}
