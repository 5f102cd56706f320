// Stand-in for the Barrage engine's GUI layout: the elements of a screen, read from
// Content/GUI/<name>.xml (a title, then buttons and selectors in order, each with an id and a
// text key), with the selection that up and down move.
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Barrage.NewGUI.Elements;

namespace Barrage.NewGUI
{
    /// <summary>
    /// The elements of a GUI screen in draw order, and which selectable one is selected.
    /// </summary>
    public class GUILayout
    {
        private readonly List<GUIElement> elements = new List<GUIElement>();
        private GUISelectableElement selected;

        /// <summary>The layout file's elements by id.</summary>
        public Dictionary<string, GUIElement> Elements { get; } = new Dictionary<string, GUIElement>();

        public IEnumerable<GUIElement> ElementList
        {
            get { return elements; }
        }

        /// <summary>Reads Content/GUI/name.xml under the content root.</summary>
        internal GUILayout(string name)
        {
            XmlDocument document = new XmlDocument();
            document.Load(Path.Combine(Global.Engine.ContentManager.RootDirectory, "GUI", name + ".xml"));
            XmlElement root = document.DocumentElement;
            if (root.HasAttribute("title"))
                Add(new GUITitle(this, root.GetAttribute("title")));
            int order = 0;
            foreach (XmlNode node in root.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element == null)
                    continue;
                GUISelectableElement selectable;
                if (element.Name == "Selector")
                    selectable = new GUISelector(this, element.GetAttribute("text"), order++);
                else
                    selectable = new GUIButton(this, element.GetAttribute("text"), order++);
                selectable.Id = element.GetAttribute("id");
                Elements[selectable.Id] = selectable;
                Add(selectable);
            }
        }

        public void Add(GUIElement element)
        {
            elements.Add(element);
            if (selected == null && element is GUISelectableElement)
                selected = (GUISelectableElement)element;
        }

        /// <summary>Removes an element; a removed selection passes to the next one.</summary>
        public void Remove(GUIElement element)
        {
            if (element == selected && !Move(1) && !Move(-1))
                selected = null;
            elements.Remove(element);
            if (element.Id != null)
                Elements.Remove(element.Id);
        }

        /// <summary>Selects the selectable element with this order.</summary>
        public int SelectedItemIndex
        {
            set
            {
                foreach (GUIElement element in elements)
                {
                    GUISelectableElement selectable = element as GUISelectableElement;
                    if (selectable != null && selectable.Order == value)
                        selected = selectable;
                }
            }
        }

        internal GUISelectableElement Selected
        {
            get { return selected; }
        }

        /// <summary>
        /// Moves the selection to the next (1) or previous (-1) selectable element; false at the
        /// end of the list.
        /// </summary>
        internal bool Move(int step)
        {
            int index = elements.IndexOf(selected);
            for (int i = index + step; i >= 0 && i < elements.Count; i += step)
            {
                if (elements[i] is GUISelectableElement)
                {
                    selected = (GUISelectableElement)elements[i];
                    return true;
                }
            }
            return false;
        }

        internal void Update()
        {
            foreach (GUIElement element in elements.ToArray())
                element.Update();
        }
    }
}
