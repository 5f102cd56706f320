// Stand-in for the display of the Barrage engine: there is no window here, so the texts that the
// game renders each frame are collected and printed to the console, and kept for tests to read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Barrage.Global
{
    /// <summary>
    /// The text screen: text items add what they render; the engine ends each frame.
    /// </summary>
    public static class Screen
    {
        /// <summary>Where the screen is printed (the console, or null for none).</summary>
        public static TextWriter Output = Console.Out;
        /// <summary>The texts rendered in the last finished frame, in render order.</summary>
        public static List<string> Texts { get; private set; } = new List<string>();
        /// <summary>Every dialog shown so far (title, text and buttons, one line each).</summary>
        public static List<string> Messages { get; } = new List<string>();
        /// <summary>The section class name and selected element id of the last finished frame.</summary>
        public static string Section { get; private set; }
        public static string Selected { get; private set; }

        private static List<string> current = new List<string>();
        private static List<string> printed;
        private static string printedSection;
        private static string printedSelected;
        private static long printedTime;

        /// <summary>Starts a new screen for a new engine.</summary>
        internal static void Reset()
        {
            Texts = new List<string>();
            current = new List<string>();
            printed = null;
            Section = printedSection = Selected = printedSelected = null;
        }

        /// <summary>Called by a text item rendered while visible.</summary>
        public static void Add(string text)
        {
            if (!string.IsNullOrEmpty(text))
                current.Add(text);
        }

        /// <summary>A dialog (message box, marketplace...) is printed at once.</summary>
        public static void Message(params string[] lines)
        {
            foreach (string line in lines)
            {
                Messages.Add(line);
                Output?.WriteLine(line);
            }
        }

        /// <summary>Ends a frame: keeps its texts and prints them when they changed.</summary>
        internal static void EndFrame(string section, string selected, long time)
        {
            Texts = current;
            current = new List<string>();
            Section = section;
            Selected = selected;
            bool newSection = section != printedSection;
            bool changed = printed == null || selected != printedSelected || !printed.SequenceEqual(Texts);
            if (newSection || (changed && time - printedTime >= 1000))
            {
                printed = Texts;
                printedSection = section;
                printedSelected = selected;
                printedTime = time;
                if (Output == null)
                    return;
                Output.WriteLine("== " + section);
                foreach (string text in Texts)
                    Output.WriteLine(text);
                if (selected != null)
                    Output.WriteLine("selected: " + selected);
                Output.Flush();
            }
        }
    }
}
