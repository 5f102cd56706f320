// Stand-in for the Barrage engine's GUI: the elements a layout file declares.
using System.Collections.Generic;
using Barrage.Language;

namespace Barrage.NewGUI.Elements
{
    /// <summary>
    /// An element the player can select; its text is a language key shown in the current language.
    /// </summary>
    public abstract class GUISelectableElement : GUIElement
    {
        private readonly string textKey;

        internal GUISelectableElement(GUILayout layout, string textKey, int order)
            : base(layout)
        {
            this.textKey = textKey;
            Order = order;
        }

        /// <summary>Its place among the layout file's selectable elements.</summary>
        public int Order { get; private set; }

        public bool Selected
        {
            get { return Layout.Selected == this; }
        }

        public string Text
        {
            get { return LanguageManager.Texts[textKey]; }
        }
    }

    /// <summary>A button: pressing it runs the handlers registered for its id.</summary>
    public class GUIButton : GUISelectableElement
    {
        internal GUIButton(GUILayout layout, string textKey, int order)
            : base(layout, textKey, order)
        {
        }

        public override void Draw(IGUIElementDrawer drawer)
        {
            drawer.Draw(this);
        }
    }

    /// <summary>Raised when the player changes a selector: its id, the option id and label.</summary>
    public delegate void GUISelectorHandler(string selectorId, int selection, string value);

    /// <summary>
    /// A selector: a list of options with ids, changed with left and right.
    /// </summary>
    public class GUISelector : GUISelectableElement
    {
        private readonly List<KeyValuePair<int, string>> options = new List<KeyValuePair<int, string>>();
        private int index;

        internal GUISelector(GUILayout layout, string textKey, int order)
            : base(layout, textKey, order)
        {
        }

        public event GUISelectorHandler OnInteraction;

        public void addOption(int id, string label)
        {
            options.Add(new KeyValuePair<int, string>(id, label));
        }

        /// <summary>The id of the current option.</summary>
        public int CurrentOption
        {
            get { return options.Count > 0 ? options[index].Key : 0; }
            set
            {
                int found = options.FindIndex(option => option.Key == value);
                if (found >= 0)
                    index = found;
            }
        }

        public string CurrentOptionValue
        {
            get { return options.Count > 0 ? options[index].Value : ""; }
        }

        public bool CanSelectNext
        {
            get { return index < options.Count - 1; }
        }

        public bool CanSelectPrevious
        {
            get { return index > 0; }
        }

        /// <summary>Moves one option on (1) or back (-1) and tells the listeners.</summary>
        internal bool Change(int step)
        {
            if (step > 0 ? !CanSelectNext : !CanSelectPrevious)
                return false;
            index += step;
            if (OnInteraction != null)
                OnInteraction(Id, CurrentOption, CurrentOptionValue);
            return true;
        }

        public override void Draw(IGUIElementDrawer drawer)
        {
            drawer.Draw(this);
        }
    }

    /// <summary>The screen's title, a language key.</summary>
    public class GUITitle : GUIElement
    {
        private readonly string textKey;

        internal GUITitle(GUILayout layout, string textKey)
            : base(layout)
        {
            this.textKey = textKey;
        }

        public string Text
        {
            get { return LanguageManager.Texts[textKey]; }
        }

        public override void Draw(IGUIElementDrawer drawer)
        {
            drawer.Draw(this);
        }
    }

    /// <summary>A full-screen background image.</summary>
    public class GUIBackground : GUIElement
    {
        public GUIBackground(GUILayout layout)
            : base(layout)
        {
        }

        /// <summary>The texture's name.</summary>
        public string Texture { get; set; }

        public override void Draw(IGUIElementDrawer drawer)
        {
            drawer.Draw(this);
        }
    }

    /// <summary>An icon shown beside the menu.</summary>
    public class GUITagIcon : GUIElement
    {
        internal GUITagIcon(GUILayout layout)
            : base(layout)
        {
        }

        public string TexturePath { get; private set; }

        public override void Draw(IGUIElementDrawer drawer)
        {
            drawer.Draw(this);
        }
    }
}
