/*
 * Critical error screen that formats the exception's message and stack trace into a localized
 * template and shows the result in one error message element. Apart from the constructor and
 * Dispose, its overrides only call the base.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Barrage;
using Barrage.Global;
using Barrage.Input;
using Barrage.Items._2D;
using Barrage.NewGUI.Elements;
using Barrage.NewGUI;
using Barrage.Textures;
using LittleRacers.Logic;
using LittleRacers.Nodes;
using Barrage.Sections;
using Barrage.Language;
using LittleRacers.GUI;

namespace LittleRacers.Sections
{
    class GameErrorSection : GUISection
    {
        LRGUIErrorMessage errorMessage;

        public GameErrorSection(Exception e)
            : base("GameError")
        {
            this.errorMessage = new LRGUIErrorMessage(Layout);
            // The template fills {0} with the message and {1} with the stack trace, which has its
            // backslashes turned into forward slashes before display.
            errorMessage.Text = string.Format(LanguageManager.Texts["CRITICAL_ERROR {0} {1}"], e.Message, e.StackTrace.Replace('\\', '/'));

            Layout.Add(errorMessage);
        }

        public override int Id
        {
            get { return (int)GameState.CriticalError; }
        }

        protected override void initScenes()
        {
            base.initScenes();
        }

        public override void MainLoop()
        {
            base.MainLoop();
        }

        public override void Dispose()
        {
            this.errorMessage = null;
            base.Dispose();
        }
    }
}
