/*
 * Draws the racing game's menu screens: Render walks the layout's element list in order and hands
 * this drawer to each element, and the typed Draw overloads here do the drawing. Buttons and
 * selectors share one text mesh and one bar mesh, drawn as stacked rows under a common base
 * motion, with elementIndex counting the rows down. Title, background and a cross-fading tag icon
 * sit at fixed screen places. Game-specific screens use nodes created lazily on first use and kept
 * between frames. A change to a different layout instance clears highlights, resets the icon and
 * disposes those nodes so they are rebuilt.
 */
using System.Collections.Generic;
using System.Linq;
using Barrage.NewGUI;
using Barrage.Items._2D;
using Barrage.NewGUI.Elements;
using Barrage.Meshes.Text;
using Barrage.Textures;
using LittleRacers.GUI;
using Barrage.Global;
using Microsoft.Xna.Framework.Graphics;
using Barrage.Items;
using Barrage.Shaders;
using System;
using Microsoft.Xna.Framework;
using LittleRacers.Nodes;
using LittleRacers.Items;
using Microsoft.Xna.Framework.Audio;
using Barrage;
using Barrage.Audios;
using Rectangle = Barrage.Items._2D.Rectangle;

namespace LittleRacers.Template {
    /// <summary>
    /// Serves both the generic GUI element types and the game's own LRGUI element types through one
    /// set of Draw overloads, so one instance holds the shared meshes, highlight state and cached
    /// nodes for both.
    /// </summary>
    class LRTemplate : IGUILayoutDrawer,
        ILRGUIElementDrawer {

        /// <summary>
        /// Height of one menu row; row y offsets are multiples of it (row n sits at Height * n
        /// relative to baseMotion).
        /// </summary>
        private const float Height   = 48;
        /// <summary>
        /// Width of the bar mesh; also used in the base x position, which puts the bar's centre
        /// half a width in from the left edge of the back buffer.
        /// </summary>
        private const float Width    = 768;
        /// <summary>
        /// X offset of the bar mesh from baseMotion. With TextOffset at -288 the text starts 160
        /// units left of the bar's centre.
        /// </summary>
        private const float ButtonOffset = -128;
        private const float TextOffset = -288;
        /// <summary>
        /// Y translation of baseMotion. Every row is placed relative to it, so moving the whole
        /// button list means changing only this value.
        /// </summary>
        private const float TextBase = -250;
        /// <summary>
        /// The title sits this far in from the top half of the back buffer: for a 720-high buffer
        /// its y is 360 - 96 = 264.
        /// </summary>
        private const float TITLE_Y_OFFSET = 96;

        /// <summary>
        /// Content paths, looked up through TextureManager and the ContentManager.
        /// </summary>
        private const string MenuOption = "GUI/MenuOption";
        private const string INTERACTION_SOUND = "Sounds/MenuInteraction";
        private const string CHANGED_SOUND = "Sounds/MenuMove";

        /// <summary>
        /// Row text colour at full highlight before the pulse is added. It is public and static, so
        /// a change here affects every LRTemplate.
        /// </summary>
        public static Color SelectedColor = new Color(225, 195, 31, 255);
        /// <summary>
        /// Row text colour at zero highlight: white with alpha 225.
        /// </summary>
        public static Color NotSelectedColor = new Color(255, 255, 255, 225);
        /// <summary>
        /// Built once in the constructor and put back on the title mesh on every DrawTitle call.
        /// </summary>
        private TextBoxDrawProperties titleProperties;

        private Rectangle rectangle;
        private BasicTextBox titleTextBox;
        private BasicText textBox;

        /// <summary>
        /// Size and translation of the tag icon quad. They are applied once in the constructor, so
        /// changing them later has no effect on the existing rectangle.
        /// </summary>
        private Vector2 TagIconSize = new Vector2(512, 512);
        private Vector2 TagIconPosition = new Vector2(256, 0);

        /// <summary>
        /// Current highlight amount (0 to 1) per button, keyed by GUIButton.Order. Buttons that
        /// share an Order share one entry. It is cleared by Reset, so highlights start over on each
        /// new layout.
        /// </summary>
        private Dictionary<int, float> highlights = new Dictionary<int, float>();

        private Rectangle backgroundRectangle;

        /// <summary>
        /// Common parent for the row bar and row text. DrawText parents both meshes to its
        /// WorldMatrix, and the per-row offsets are added on top.
        /// </summary>
        private Motion baseMotion;

        /// <summary>
        /// Quad drawn with the Wave shader. Texture slot 0 holds the previous icon, slot 1 the
        /// current one, and FloatParameters[0] is the blend between them.
        /// </summary>
        private Rectangle tagIconRectangle;
        /// <summary>
        /// DefaultTimer.TotalTime at the moment the icon texture last changed. The blend ratio is
        /// measured from here.
        /// </summary>
        private float   lastTagIconChange;
        /// <summary>
        /// Duration of the icon cross-fade, in the same units as DefaultTimer.TotalTime, since the
        /// elapsed difference of that timer is divided by it.
        /// </summary>
        private float TagIconBlendTime = 500;

        /// <summary>
        /// Reads BackBufferWidth and BackBufferSize only here, so the title box width, the
        /// background size and the row base position are fixed at construction. Fonts, textures and
        /// shaders must already be loaded in their managers, or the dictionary lookups fail.
        /// </summary>
        public LRTemplate() {
            titleProperties = new TextBoxDrawProperties(HorizontalAlignment.Center, new Vector2(Global.Engine.BackBufferWidth, 120), 1.0f, VerticalAlignment.Center, Vector2.Zero);
            rectangle = new Rectangle(TextureManager.Textures[MenuOption], new Vector2(Width, Height));
            textBox = new BasicText(BitmapFontManager.Fonts["GUI"], new TextDrawProperties(1.0f, Vector2.Zero, HorizontalAlignment.Left));
            titleTextBox = new BasicTextBox(BitmapFontManager.Fonts["Title"], titleProperties);
            baseMotion = new Motion();
            // Example: with a 1280-wide back buffer, x = -640 + 384 = -256 and y = TextBase
            // (-250). All rows hang off this point.
            baseMotion.Translation = new Vector3(-Global.Engine.BackBufferWidth / 2 + Width / 2, TextBase, 0);
            // Created without a texture. Draw(GUIBackground) sets the texture each time it draws.
            backgroundRectangle = new Rectangle(null, Global.Engine.BackBufferSize);
            tagIconRectangle = new Rectangle(null, TagIconSize);
            // Adds a second texture slot and a blend parameter. Reset and Draw(GUITagIcon) index
            // Textures[0], Textures[1] and FloatParameters[0], so these Adds must happen before
            // either runs.
            tagIconRectangle.Mesh.FirstMaterial.Textures.Add(null);
            tagIconRectangle.Mesh.FirstMaterial.FloatParameters.Add(0);
            tagIconRectangle.Motion.Translation = new Vector3(TagIconPosition, 0);
            tagIconRectangle.Mesh.Shader = ShaderManager.Shaders["Wave"];
        }

        /// <summary>
        /// Brings the drawer back to a blank state for a new layout. It forgets button highlights,
        /// empties both icon slots, and disposes and nulls every cached node, so the lazy getters
        /// build fresh ones on next use. Dispose also calls it.
        /// </summary>
        private void Reset() {
            highlights.Clear();
            // Dispose nulls tagIconRectangle before calling Reset, so this check is what lets
            // Reset run from Dispose.
            if (tagIconRectangle != null) {
                tagIconRectangle.Mesh.FirstMaterial.Textures[0] = null;
                // With slot 1 null, the next Draw(GUITagIcon) treats its texture as a change and,
                // through the ?? fallback, puts the same texture in both slots. The first icon of
                // a layout therefore appears without fading in from an older one.
                tagIconRectangle.Mesh.FirstMaterial.Textures[1] = null;
                tagIconRectangle.Mesh.FirstMaterial.FloatParameters[0] = 0;
            }
            // Each cached node is disposed and then nulled. The null is what makes its getter
            // create a new instance, and it keeps a second Reset from disposing the same object
            // twice.
            if (carSelectInstructionsNode != null) {
                carSelectInstructionsNode.Dispose();
            }
            carSelectInstructionsNode = null;
            if (carSelectNode != null) {
                carSelectNode.Dispose();
            }
            carSelectNode = null;
            if (selectedTrackItem != null) {
                selectedTrackItem.Dispose();
            }
            selectedTrackItem = null;
            if (signedPlayersNode != null) {
                signedPlayersNode.Dispose();
            }
            signedPlayersNode = null;
            if (timeLeftItem != null) {
                timeLeftItem.Dispose();
            }
            timeLeftItem = null;
            if (howToPlayNode != null) {
                howToPlayNode.Dispose();
            }
            howToPlayNode = null;
            if (creditsNode != null) {
                creditsNode.Dispose();
            }
            creditsNode = null;
            if (scoringNode != null) {
                scoringNode.Dispose();
            }
            scoringNode = null;
            if (messageItem != null) {
                messageItem.Dispose();
            }
            messageItem = null;
            if (recordsNode != null) {
                recordsNode.Dispose();
            }
            recordsNode = null;
            if (championshipNextTrackNode != null) {
                championshipNextTrackNode.Dispose();
            }
            championshipNextTrackNode = null;
            if (championshipScoringNode != null) {
                championshipScoringNode.Dispose();
            }
            championshipScoringNode = null;
            if (lobbyNode != null) {
                lobbyNode.Dispose();
            }
            lobbyNode = null;
            if (playerSelectNode != null) {
                playerSelectNode.Dispose();
            }
            playerSelectNode = null;
            if (playerSelectInstructionsNode != null) {
                playerSelectInstructionsNode.Dispose();
            }
            playerSelectInstructionsNode = null;
            if (lobbyInstructionsNode != null) {
                lobbyInstructionsNode.Dispose();
            }
            lobbyInstructionsNode = null;
            if (lobbyHostInstructionsNode != null) {
                lobbyHostInstructionsNode.Dispose();
            }
            lobbyHostInstructionsNode = null;
            if (lobbyLIVEInstructionsNode != null) {
                lobbyLIVEInstructionsNode.Dispose();
            }
            lobbyLIVEInstructionsNode = null;
            if (lobbyChampionshipTimeLeftItem != null) {
                lobbyChampionshipTimeLeftItem.Dispose();
            }
            lobbyChampionshipTimeLeftItem = null;
            if (tipItem != null) {
                tipItem.Dispose();
            }
            tipItem = null;
            if (raceInProgressItem != null) {
                raceInProgressItem.Dispose();
            }
            raceInProgressItem = null;
            if (availableGamesNode != null) {
                availableGamesNode.Dispose();
            }
            availableGamesNode = null;
            if (findInstructionsNode != null) {
                findInstructionsNode.Dispose();
            }
            findInstructionsNode = null;
            if (tipBrowserItem != null) {
                tipBrowserItem.Dispose();
            }
            tipBrowserItem = null;
            if (playerSelectTypeItem != null) {
                playerSelectTypeItem.Dispose();
            }
            playerSelectTypeItem = null;
            if (errorMessageItem != null) {
                errorMessageItem.Dispose();
            }
            errorMessageItem = null;
        }

        /// <summary>
        /// Compared by reference in Render. Redrawing the same layout instance keeps highlights and
        /// nodes, while any other instance triggers Reset.
        /// </summary>
        private GUILayout lastLayout;
        /// <summary>
        /// Row counter shared by Render and DrawText. Render sets it to the number of buttons and
        /// selectors, and each DrawText uses it and then decrements it. With three rows the y
        /// offsets are 144, 96 and 48, in list order.
        /// </summary>
        private int elementIndex;
        private CarSelectNode carSelectNode;
        private CarSelectInstructionsNode carSelectInstructionsNode;
        private SignedPlayersNode signedPlayersNode;
        private SelectedTrackItem selectedTrackItem;
        private TimeLeftItem timeLeftItem;
        private HowToPlayNode howToPlayNode;
        private CreditsNode creditsNode;
        private ScoringNode scoringNode;
        private MessageItem messageItem;
        private ErrorMessageItem errorMessageItem;
        private RecordsNode recordsNode;
        private ChampionshipScoringNode championshipScoringNode;
        private LobbyNode lobbyNode;
        private ChampionshipNextTrackNode championshipNextTrackNode;
        private PlayerSelectNode playerSelectNode;
        private PlayerSelectInstructionsNode playerSelectInstructionsNode;
        private LobbyInstructionsNode lobbyInstructionsNode;
        private LobbyHostInstructionsNode lobbyHostInstructionsNode;
        private LobbyLIVEInstructionsNode lobbyLIVEInstructionsNode;
        private RaceInProgressItem raceInProgressItem;
        private TipItem            tipItem;
        private Audio interactionSound;
        private LobbyChampionshipTimeLeftItem lobbyChampionshipTimeLeftItem;
        private AvailableGamesNode availableGamesNode;
        private FindInstructionsNode findInstructionsNode;
        private PlayerSelectTypeItem playerSelectTypeItem;
        private TipBrowserItem tipBrowserItem;
        private Audio changedSound;

        /// <summary>
        /// Must be called once per frame per layout. DrawText relies on elementIndex having just
        /// been recounted here, or the rows would keep moving down across frames.
        /// </summary>
        public virtual void Render(GUILayout layout) {
            if (lastLayout != layout) {
                Reset();
                lastLayout = layout;
            }
            // Only buttons and selectors take a row. Titles, backgrounds, icons and game nodes do
            // not change the count.
            elementIndex = layout.ElementList.Count(e => e is GUIButton || e is GUISelector);

            // Elements are drawn in list order, so later elements render after earlier ones in the
            // same frame.
            foreach (GUIElement element in layout.ElementList) {
                element.Draw(this);
            }
        }

        /// <summary>
        /// Identifier of this drawer.
        /// </summary>
        public string Name {
            get { return "LR"; }
        }

        /// <summary>
        /// Draws one menu row at the slot given by elementIndex, using the shared bar and text
        /// meshes, then moves the counter to the next row. Because the meshes are shared, parent,
        /// translation, text and colour are all set again on every call.
        /// </summary>
        private void DrawText(string text, float highlight) {
            rectangle.Motion.Parent = baseMotion.WorldMatrix;
            textBox.Motion.Parent = baseMotion.WorldMatrix;
            rectangle.Motion.Translation = new Vector3(ButtonOffset, Height * elementIndex, 0);
            textBox.Motion.Translation = new Vector3(TextOffset, Height * elementIndex, 0);
            textBox.Text = text;

            Color color = SelectedColor;
            // Pulse from a sine of elapsed seconds times 8, giving a period of about 0.785 seconds
            // and an amplitude of 30. While the sine is positive, the value runs from 0 to 30 and
            // brightens 225,195,31 up to at most 255,225,61.
            byte highlightValue = (byte)(Math.Sin(Global.Timer.DefaultTimer.TotalTimeSeconds * 8) * 30);
            color.R += highlightValue;
            color.G += highlightValue;
            color.B += highlightValue;
            // Blends between the plain and the pulsing selected colour by highlight. At 0 it is
            // NotSelectedColor, at 1 the pulsing colour, and at 0.5 halfway between them.
            textBox.Diffuse = Color.Lerp(NotSelectedColor, color, highlight);


            // Both meshes are updated after their motion and text are set and before Render, the
            // same Update-then-Render order every item in this class uses.
            rectangle.Update();
            textBox.Update();
            rectangle.Render();
            textBox.Render();
            // Decremented after drawing, so the last row drawn sits at Height * 1, not at zero.
            elementIndex--;
        }

        /// <summary>
        /// Title is parented to the identity matrix, so it ignores baseMotion and is placed from
        /// the screen centre. Text is always upper-cased.
        /// </summary>
        private void DrawTitle(string text) {
            titleTextBox.Motion.Parent = Matrix.Identity;
            titleTextBox.Motion.Translation = new Vector3(0, Barrage.Global.Engine.BackBufferHeight / 2 - TITLE_Y_OFFSET, 0);
            titleTextBox.TextBoxMesh.DrawProperties = titleProperties;
            titleTextBox.Text = text.ToUpper();
            titleTextBox.Diffuse = Microsoft.Xna.Framework.Color.White;
            titleTextBox.Update();
            titleTextBox.Render();
        }

        /// <summary>
        /// Eases each button's highlight toward 1 while selected and toward 0 otherwise, so
        /// selection changes fade. On the first frame a button appears, TryGetValue leaves
        /// highlight at 0 and it draws in NotSelectedColor. The stored value starts at the target,
        /// so from the next frame it is already fully on or off.
        /// </summary>
        public void Draw(GUIButton button) {
            float highlight = 0;
            if (highlights.TryGetValue(button.Order, out highlight)) {
                // Damping takes the current value, the target, 0.05f and the last frame interval
                // in seconds, and the result is stored back for the next frame.
                highlight = GameMath.Damping(highlight, button.Selected ? 1 : 0, 0.05f, Global.Timer.DefaultTimer.LastIntervalSeconds);
                highlights[button.Order] = highlight;
            } else {
                highlights.Add(button.Order, button.Selected ? 1 : 0);
            }

            DrawText(button.Text, highlight);
        }

        /// <summary>
        /// Builds text like "Laps: &lt; 3 &gt;". Arrows appear only on the sides where the selector
        /// can still move, e.g. "Laps: 3 &gt;" at the first option. Selectors switch highlight
        /// instantly between 0 and 1, with no damping.
        /// </summary>
        public void Draw(GUISelector selector) {
            string text = selector.Text + ": " + (selector.CanSelectPrevious ? "< " : "") + selector.CurrentOptionValue + (selector.CanSelectNext ? " >" : "");
            DrawText(text, selector.Selected ? 1 : 0);
        }

        public void Draw(GUITitle title) {
            DrawTitle(title.Text);
        }


        /// <summary>
        /// Texture is looked up by the element's path on every draw and stretched over the full
        /// back-buffer-sized quad. Unlike rows, it is rendered without an Update call.
        /// </summary>
        public void Draw(GUIBackground background) {
            backgroundRectangle.Mesh.FirstMaterial.Texture = TextureManager.Textures[background.Texture];
            backgroundRectangle.Render();
        }

        /// <summary>
        /// Cross-fades the tag icon. When the requested texture differs by reference from slot 1,
        /// the old current texture moves to slot 0, the timer restarts and the blend drops to 0.
        /// Example: half of TagIconBlendTime after a change, the ratio passed to Interpolate is
        /// 0.5.
        /// </summary>
        public void Draw(GUITagIcon tagIcon) {
            Texture2D newTexture = TextureManager.Textures[tagIcon.TexturePath];
            Texture currentTexture = tagIconRectangle.Mesh.FirstMaterial.Textures[1];
            if (currentTexture != newTexture) {
                // If slot 1 was empty, as after Reset, the new texture goes into both slots so
                // there is nothing to fade from.
                tagIconRectangle.Mesh.FirstMaterial.Textures[0] = currentTexture ?? newTexture;
                lastTagIconChange = Global.Timer.DefaultTimer.TotalTime;
                tagIconRectangle.Mesh.FirstMaterial.FloatParameters[0] = 0;
            }
            // Written every frame, even when unchanged, so slot 1 always matches the texture the
            // element asks for.
            tagIconRectangle.Mesh.FirstMaterial.Textures[1] = newTexture;
            float blend = GameMath.Interpolate(0, 1, (Global.Timer.DefaultTimer.TotalTime - lastTagIconChange) / TagIconBlendTime);
            tagIconRectangle.Mesh.FirstMaterial.FloatParameters[0] = blend;
            tagIconRectangle.Render();
        }

        /// <summary>
        /// Lazily created screen nodes: each getter builds its node on first use and keeps it until
        /// Reset or Dispose nulls the field. Every getter below follows this same pattern.
        /// </summary>
        protected CarSelectNode CarSelectNode {
            get {
                if (carSelectNode == null) {
                    carSelectNode = new CarSelectNode();
                }
                return carSelectNode;
            }
        }

        /// <summary>
        /// The car select element goes in through CarSelect rather than GUIItem and is reassigned
        /// on every frame before Update, so the node always follows the element being drawn.
        /// </summary>
        public void Draw(LRGUICarSelect carSelect) {
            CarSelectNode.CarSelect = carSelect;
            CarSelectNode.Update();
            CarSelectNode.Render();
        }

        protected CarSelectInstructionsNode CarSelectInstructionsNode {
            get {
                if (carSelectInstructionsNode == null) {
                    carSelectInstructionsNode = new CarSelectInstructionsNode();
                }
                return carSelectInstructionsNode;
            }
        }

        public void Draw(LRGUICarSelectInstructions carSelectInstructions) {
            CarSelectInstructionsNode.Update();
            CarSelectInstructionsNode.Render();
        }

        protected SignedPlayersNode SignedPlayersNode {
            get {
                if (signedPlayersNode == null) {
                    signedPlayersNode = new SignedPlayersNode();
                }
                return signedPlayersNode;
            }
        }

        public void Draw(LRGUISignedPlayers signedPlayers) {
            SignedPlayersNode.Update();
            SignedPlayersNode.Render();
        }

        protected SelectedTrackItem SelectedTrackItem {
            get {
                if (selectedTrackItem == null) {
                    selectedTrackItem = new SelectedTrackItem();
                }
                return selectedTrackItem;
            }
        }

        /// <summary>
        /// As with the other GUIItem nodes, the element is set on each draw so a new element
        /// instance reaches the existing node without rebuilding it.
        /// </summary>
        public void Draw(LRGUISelectedTrack selectedTrack) {
            SelectedTrackItem.GUIItem = selectedTrack;
            SelectedTrackItem.Update();
            SelectedTrackItem.Render();
        }

        protected TimeLeftItem TimeLeftItem {
            get {
                if (timeLeftItem == null) {
                    timeLeftItem = new TimeLeftItem();
                }
                return timeLeftItem;
            }
        }

        public void Draw(LRGUITimeLeft timeLeft) {
            TimeLeftItem.GUIItem = timeLeft;
            TimeLeftItem.Update();
            TimeLeftItem.Render();
        }

        protected HowToPlayNode HowToPlayNode {
            get {
                if (howToPlayNode == null) {
                    howToPlayNode = new HowToPlayNode();
                }
                return howToPlayNode;
            }
        }

        public void Draw(LRGUIHowToPlay howToPlay) {
            HowToPlayNode.GUIItem = howToPlay;
            HowToPlayNode.Update();
            HowToPlayNode.Render();
        }

        protected CreditsNode CreditsNode {
            get {
                if (creditsNode == null) {
                    creditsNode = new CreditsNode();
                }
                return creditsNode;
            }
        }

        public void Draw(LRGUICredits credits) {
            CreditsNode.GUIItem = credits;
            CreditsNode.Update();
            CreditsNode.Render();
        }


        protected ScoringNode ScoringNode {
            get {
                if (scoringNode == null) {
                    scoringNode = new ScoringNode();
                }
                return scoringNode;
            }
        }

        /// <summary>
        /// Score element is passed on each frame, then the node is updated and rendered.
        /// </summary>
        public void Draw(LRGUIScore score) {
            ScoringNode.GUIItem = score;
            ScoringNode.Update();
            ScoringNode.Render();
        }

        protected MessageItem MessageItem {
            get {
                if (messageItem == null) {
                    messageItem = new MessageItem();
                }
                return messageItem;
            }
        }

        public void Draw(LRGUIMessage message) {
            MessageItem.GUIItem = message;
            MessageItem.Update();
            MessageItem.Render();
        }

        protected ErrorMessageItem ErrorMessageItem {
            get {
                if (errorMessageItem == null) {
                    errorMessageItem = new ErrorMessageItem();
                }
                return errorMessageItem;
            }
        }

        public void Draw(LRGUIErrorMessage message) {
            ErrorMessageItem.GUIItem = message;
            ErrorMessageItem.Update();
            ErrorMessageItem.Render();
        }

        protected RecordsNode RecordsNode {
            get {
                if (recordsNode == null) {
                    recordsNode = new RecordsNode();
                }
                return recordsNode;
            }
        }

        public void Draw(LRGUIRecords records) {
            RecordsNode.GUIItem = records;
            RecordsNode.Update();
            RecordsNode.Render();
        }

        protected ChampionshipScoringNode ChampionshipScoringNode {
            get {
                if (championshipScoringNode == null) {
                    championshipScoringNode = new ChampionshipScoringNode();
                }
                return championshipScoringNode;
            }
        }

        /// <summary>
        /// Championship scoring uses its own node, separate from ScoringNode, and both are kept
        /// alive at the same time if a layout has both elements.
        /// </summary>
        public void Draw(LRGUIChampionshipScore score) {
            ChampionshipScoringNode.GUIItem = score;
            ChampionshipScoringNode.Update();
            ChampionshipScoringNode.Render();
        }

        protected LobbyNode LobbyNode {
            get {
                if (lobbyNode == null) {
                    lobbyNode = new LobbyNode();
                }
                return lobbyNode;
            }
        }

        public void Draw(LRGUILobby lobby) {
            LobbyNode.GUIItem = lobby;
            LobbyNode.Update();
            LobbyNode.Render();
        }

        protected ChampionshipNextTrackNode ChampionshipNextTrackNode {
            get {
                if (championshipNextTrackNode == null) {
                    championshipNextTrackNode = new ChampionshipNextTrackNode();
                }
                return championshipNextTrackNode;
            }
        }

        public void Draw(LRGUIChampionshipNextTrack track) {
            ChampionshipNextTrackNode.GUIItem = track;
            ChampionshipNextTrackNode.Update();
            ChampionshipNextTrackNode.Render();
        }

        protected PlayerSelectNode PlayerSelectNode {
            get {
                if (playerSelectNode == null) {
                    playerSelectNode = new PlayerSelectNode();
                }
                return playerSelectNode;
            }
        }

        /// <summary>
        /// Like the car select, the element goes in through a dedicated PlayerSelect property
        /// rather than GUIItem.
        /// </summary>
        public void Draw(LRGUIPlayerSelect playerSelect) {
            PlayerSelectNode.PlayerSelect = playerSelect;
            PlayerSelectNode.Update();
            PlayerSelectNode.Render();
        }

        protected PlayerSelectInstructionsNode PlayerSelectInstructionsNode {
            get {
                if (playerSelectInstructionsNode == null) {
                    playerSelectInstructionsNode = new PlayerSelectInstructionsNode();
                }
                return playerSelectInstructionsNode;
            }
        }

        public void Draw(LRGUIPlayerSelectInstructions playerSelectInstructions) {
            PlayerSelectInstructionsNode.Update();
            PlayerSelectInstructionsNode.Render();
        }

        protected LobbyInstructionsNode LobbyInstructionsNode {
            get {
                if (lobbyInstructionsNode == null) {
                    lobbyInstructionsNode = new LobbyInstructionsNode();
                }
                return lobbyInstructionsNode;
            }
        }

        public void Draw(LRGUILobbyInstructions instructions) {
            LobbyInstructionsNode.Update();
            LobbyInstructionsNode.Render();
        }

        protected LobbyHostInstructionsNode LobbyHostInstructionsNode {
            get {
                if (lobbyHostInstructionsNode == null) {
                    lobbyHostInstructionsNode = new LobbyHostInstructionsNode();
                }
                return lobbyHostInstructionsNode;
            }
        }

        public void Draw(LRGUILobbyHostInstructions instructions) {
            LobbyHostInstructionsNode.Update();
            LobbyHostInstructionsNode.Render();
        }


        protected LobbyLIVEInstructionsNode LobbyLIVEInstructionsNode {
            get {
                if (lobbyLIVEInstructionsNode == null) {
                    lobbyLIVEInstructionsNode = new LobbyLIVEInstructionsNode();
                }
                return lobbyLIVEInstructionsNode;
            }
        }

        public void Draw(LRGUILobbyLIVEInstructions instructions) {
            LobbyLIVEInstructionsNode.Update();
            LobbyLIVEInstructionsNode.Render();
        }


        protected RaceInProgressItem RaceInProgressItem {
            get {
                if (raceInProgressItem == null) {
                    raceInProgressItem = new RaceInProgressItem();
                }
                return raceInProgressItem;
            }
        }

        public void Draw(LRGUIRaceInProgressMessage message) {
            RaceInProgressItem.Update();
            RaceInProgressItem.Render();
        }

        protected TipItem TipItem {
            get {
                if (tipItem == null) {
                    tipItem = new TipItem();
                }
                return tipItem;
            }
        }

        /// <summary>
        /// Loading tip element is passed to the tip item each frame.
        /// </summary>
        public void Draw(LRGUILoadingTip tip) {
            TipItem.GUIItem = tip;
            TipItem.Update();
            TipItem.Render();
        }

        /// <summary>
        /// Sound effect is loaded from content on the first interaction, not in the constructor,
        /// and kept for later presses. Reset does not touch it.
        /// </summary>
        protected Audio InteractionSound {
            get {
                if (interactionSound == null) {
                    interactionSound = new SimpleAudio(Global.Engine.ContentManager.Load<SoundEffect>(INTERACTION_SOUND));
                }
                return interactionSound;
            }
        }

        /// <summary>
        /// Plays the same interaction sound for every press, whatever the PlayerIndex.
        /// </summary>
        public void InteractedWithItem(PlayerIndex whoPressed) {
            InteractionSound.Start();
        }

        protected LobbyChampionshipTimeLeftItem LobbyChampionshipTimeLeftItem {
            get {
                if (lobbyChampionshipTimeLeftItem == null) {
                    lobbyChampionshipTimeLeftItem = new LobbyChampionshipTimeLeftItem();
                }
                return lobbyChampionshipTimeLeftItem;
            }
        }

        public void Draw(LRGUILobbyChampionshipTimeLeft timeLeft) {
            LobbyChampionshipTimeLeftItem.GUIItem = timeLeft;
            LobbyChampionshipTimeLeftItem.Update();
            LobbyChampionshipTimeLeftItem.Render();
        }

        protected AvailableGamesNode AvailableGamesNode {
            get {
                if (availableGamesNode == null) {
                    availableGamesNode = new AvailableGamesNode();
                }
                return availableGamesNode;
            }
        }

        /// <summary>
        /// The find games element feeds the available games node, which is reset like the others on
        /// a layout change.
        /// </summary>
        public void Draw(LRGUIFindGames findGames) {
            AvailableGamesNode.GUIItem = findGames;
            AvailableGamesNode.Update();
            AvailableGamesNode.Render();
        }

        protected FindInstructionsNode FindInstructionsNode {
            get {
                if (findInstructionsNode == null) {
                    findInstructionsNode = new FindInstructionsNode();
                }
                return findInstructionsNode;
            }
        }

        public void Draw(LRGUIFindInstructions findInstructions) {
            FindInstructionsNode.Update();
            FindInstructionsNode.Render();
        }

        protected PlayerSelectTypeItem PlayerSelectTypeItem {
            get {
                if (playerSelectTypeItem == null) {
                    playerSelectTypeItem = new PlayerSelectTypeItem();
                }
                return playerSelectTypeItem;
            }
        }

        public void Draw(LRGUIPlayerSelectType playerSelectType) {
            PlayerSelectTypeItem.GUIItem = playerSelectType;
            PlayerSelectTypeItem.Update();
            PlayerSelectTypeItem.Render();
        }

        protected TipBrowserItem TipBrowserItem {
            get {
                if (tipBrowserItem == null) {
                    tipBrowserItem = new TipBrowserItem();
                }
                return tipBrowserItem;
            }
        }

        public void Draw(LRGUITipBrowser browser) {
            TipBrowserItem.GUIItem = browser;
            TipBrowserItem.Update();
            TipBrowserItem.Render();
        }

        /// <summary>
        /// Loaded on the first selection change and then reused, like InteractionSound.
        /// </summary>
        protected Audio ChangedSound {
            get {
                if (changedSound == null) {
                    changedSound = new SimpleAudio(Global.Engine.ContentManager.Load<SoundEffect>(CHANGED_SOUND));
                }
                return changedSound;
            }
        }

        /// <summary>
        /// Plays the move sound each time the selected item changes.
        /// </summary>
        public void SelectedItemChanged() {
            ChangedSound.Start();
        }

        /// <summary>
        /// Finalizer path: it runs the same cleanup as an explicit Dispose. After an explicit
        /// Dispose, SuppressFinalize stops this from running again.
        /// </summary>
        ~LRTemplate() {
            Dispose();
        }

        /// <summary>
        /// Disposes the drawer's own meshes, nulling each one, then calls Reset to dispose the
        /// cached nodes. A second call finds these fields null and only clears highlights again.
        /// The two Audio fields are left as they are.
        /// </summary>
        public void Dispose() {
            if (rectangle != null) {
                rectangle.Dispose();
            }
            rectangle = null;
            if (textBox != null) {
                textBox.Dispose();
            }
            textBox = null;
            if (titleTextBox != null) {
                titleTextBox.Dispose();
            }
            titleTextBox = null;
            if (backgroundRectangle != null) {
                backgroundRectangle.Dispose();
            }
            backgroundRectangle = null;
            if (tagIconRectangle != null) {
                tagIconRectangle.Dispose();
            }
            tagIconRectangle = null;
            // Called after tagIconRectangle is nulled, which is why Reset checks that field for
            // null.
            Reset();
            GC.SuppressFinalize(this);
        }
    }
}
