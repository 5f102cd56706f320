// Stand-in for the Barrage engine's GUI section: a section showing a layout, moved through with
// up and down, buttons pressed with A or Enter, selectors changed with left and right.
using System.Collections.Generic;
using Barrage.Input;
using Barrage.NewGUI.Elements;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Barrage.NewGUI
{
    /// <summary>
    /// A section with a GUI layout, read from its layout file when it is built.
    /// </summary>
    public abstract class GUISection : GameSection
    {
        private readonly Dictionary<string, GUIButtonHandler> handlers = new Dictionary<string, GUIButtonHandler>();

        protected GUISection(string layoutName)
        {
            Layout = new GUILayout(layoutName);
        }

        public GUILayout Layout { get; private set; }

        public void RegisterButtonEvent(string elementName, GUIButtonHandler handler)
        {
            GUIButtonHandler existing;
            handlers.TryGetValue(elementName, out existing);
            handlers[elementName] = existing + handler;
        }

        public void UnRegisterButtonEvent(string elementName, GUIButtonHandler handler)
        {
            GUIButtonHandler existing;
            if (handlers.TryGetValue(elementName, out existing))
                handlers[elementName] = existing - handler;
        }

        /// <summary>Updates the layout's elements, then handles the menu input.</summary>
        public override void MainLoop()
        {
            Layout.Update();
            IGUILayoutDrawer drawer = GUILayoutDrawersLibrary.Current;
            Barrage.Input.Keyboard keyboard = Barrage.Input.Keyboard.Instance;
            if (Gamepad.AnyStickPressed(Stick.Left, StickDirection.Up) || keyboard.KeyPressed(Keys.Up))
            {
                if (Layout.Move(-1) && drawer != null)
                    drawer.SelectedItemChanged();
            }
            else if (Gamepad.AnyStickPressed(Stick.Left, StickDirection.Down) || keyboard.KeyPressed(Keys.Down))
            {
                if (Layout.Move(1) && drawer != null)
                    drawer.SelectedItemChanged();
            }
            GUISelector selector = Layout.Selected as GUISelector;
            if (selector != null)
            {
                int step = 0;
                if (Gamepad.AnyStickPressed(Stick.Left, StickDirection.Left) || keyboard.KeyPressed(Keys.Left))
                    step = -1;
                else if (Gamepad.AnyStickPressed(Stick.Left, StickDirection.Right) || keyboard.KeyPressed(Keys.Right))
                    step = 1;
                if (step != 0 && selector.Change(step) && drawer != null)
                    drawer.InteractedWithItem(PlayerIndex.One);
            }
            GUIButton button = Layout.Selected as GUIButton;
            PlayerIndex who;
            if (button != null && (Gamepad.AnyButtonReleased(Buttons.A, out who) || keyboard.KeyReleased(Keys.Enter)))
            {
                if (drawer != null)
                    drawer.InteractedWithItem(who);
                GUIButtonHandler handler;
                if (handlers.TryGetValue(button.Id, out handler) && handler != null)
                    handler(button.Id, who);
            }
            base.MainLoop();
        }

        internal override void Render()
        {
            base.Render();
            if (GUILayoutDrawersLibrary.Current != null)
                GUILayoutDrawersLibrary.Current.Render(Layout);
        }

        internal override string SelectedId
        {
            get { return Layout.Selected != null ? Layout.Selected.Id : null; }
        }
    }
}
