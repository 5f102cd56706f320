// Stand-in for the Barrage engine's language manager: texts by key, read from
// Content/Language/<code>.xml (<Language code name><Text key>text</Text>...</Language>).
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Barrage.Language
{
    /// <summary>
    /// The texts of the current language; a key with no text shows as itself.
    /// </summary>
    public static class LanguageManager
    {
        private static readonly object sync = new object();
        private static List<KeyValuePair<string, string>> available;
        private static string language = "en";
        private static TextTable texts;

        /// <summary>The texts of the current language, by key.</summary>
        public static TextTable Texts
        {
            get
            {
                lock (sync)
                {
                    if (texts == null)
                        texts = new TextTable(Read(language));
                    return texts;
                }
            }
        }

        /// <summary>The current language's code; setting it switches the texts.</summary>
        public static string Language
        {
            get { return language; }
            set
            {
                lock (sync)
                {
                    language = value;
                    texts = null;
                }
            }
        }

        /// <summary>Every language file: its code and display name.</summary>
        public static List<KeyValuePair<string, string>> AvailableLanguages
        {
            get
            {
                lock (sync)
                {
                    if (available == null)
                    {
                        available = new List<KeyValuePair<string, string>>();
                        foreach (string file in Directory.GetFiles(Folder, "*.xml"))
                        {
                            XmlDocument document = new XmlDocument();
                            document.Load(file);
                            available.Add(new KeyValuePair<string, string>(
                                document.DocumentElement.GetAttribute("code"), document.DocumentElement.GetAttribute("name")));
                        }
                        available.Sort((a, b) => string.CompareOrdinal(a.Key, b.Key));
                    }
                    return available;
                }
            }
        }

        private static string Folder
        {
            get { return Path.Combine(Global.Engine.ContentManager.RootDirectory, "Language"); }
        }

        private static Dictionary<string, string> Read(string code)
        {
            Dictionary<string, string> table = new Dictionary<string, string>();
            string file = Path.Combine(Folder, code + ".xml");
            if (!File.Exists(file))
                return table;
            XmlDocument document = new XmlDocument();
            document.Load(file);
            foreach (XmlNode node in document.DocumentElement.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element != null)
                    table[element.GetAttribute("key")] = element.InnerText;
            }
            return table;
        }
    }

    /// <summary>
    /// A language's texts, read by key.
    /// </summary>
    public class TextTable
    {
        private readonly Dictionary<string, string> table;

        internal TextTable(Dictionary<string, string> table)
        {
            this.table = table;
        }

        public string this[string key]
        {
            get
            {
                string text;
                return key != null && table.TryGetValue(key, out text) ? text : key;
            }
        }
    }
}
