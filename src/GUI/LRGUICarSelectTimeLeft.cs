/*
 * A countdown for the car select screen that runs only while every car selection is ready: each
 * update checks all entries and switches the inherited timer on or off before the base update
 * runs.
 */
using System.Collections.Generic;
using Barrage.NewGUI;
using Barrage.NewGUI.Elements;
using Barrage.Language;
using Microsoft.Xna.Framework.Input;
using Barrage.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;
using LittleRacers.Logic;
using Microsoft.Xna.Framework.Net;

namespace LittleRacers.GUI
{
    class LRGUICarSelectTimeLeft : LRGUITimeLeft
    {
        private const long TIME = 3000L;

        private List<LRGUICarSelect> carSelect;

        public LRGUICarSelectTimeLeft(GUILayout layout, List<LRGUICarSelect> carSelect) :
            base(layout, TIME)
        {
            this.carSelect = carSelect;
        }

        public override void Update()
        {
            bool allReady = true;

            foreach (LRGUICarSelect select in carSelect)
            {
                if (!select.Ready)
                {
                    allReady = false;
                }
            }

            // With an empty list allReady stays true, so the countdown runs.
            setActive(allReady);

            base.Update();
        }        
    }
}
