/*
 * Implements a countdown GUI element. When it becomes active it records the timer's total time,
 * and TimeRemaining then reports how much of the wait is left, never below zero. Finished is true
 * only while the element is active and the count has reached zero. The lobby subclass sets itself
 * active on each update while the championship is over, and counts down the lobby wait time.
 */
using System;
using Barrage.NewGUI;
using Barrage.Global;
using Barrage.Language;
using LittleRacers.Logic;
using LittleRacers.Sections;

namespace LittleRacers.GUI
{
    abstract class LRGUITimeLeft: GUIElement
    {
        /// <summary>
        /// Measured in the same units as Timer.DefaultTimer.TotalTime, as is TimeRemaining.
        /// </summary>
        long waitTime;
        long initTime;
        bool active;   

        public LRGUITimeLeft(GUILayout layout, long waitTime)
            :base(layout)
        {                        
            this.waitTime = waitTime;            
        }

        public bool Active
        {
            get { return active; }
            set { setActive(value); }
        }

        public long TimeRemaining
        {
            get { return Math.Max(0, waitTime - (Timer.DefaultTimer.TotalTime - initTime)); }
        }

        public bool Finished
        {
            get { return active && TimeRemaining <= 0; }
        }

        protected void setActive(bool value)
        {
            // Only a change from inactive to active restarts the count. For example, with a wait
            // of 10 started at time 100, the remaining time at 104 is 6. Setting true again while
            // active keeps the original start. Deactivating keeps initTime.
            if (value != active)
            {
                if (value)
                {
                    initTime = Timer.DefaultTimer.TotalTime;
                }

                active = value;
            }
        }

        public override void Update()
        {            
            base.Update();
        }

        public override void Draw(IGUIElementDrawer drawer)
        {
            ((ILRGUIElementDrawer)drawer).Draw(this);
        }
    }

    class LRGUILobbyChampionshipTimeLeft : LRGUITimeLeft
    {
        /// <summary>
        /// Counts CHAMPIONSHIP_WAIT_TIME once the championship is over.
        /// </summary>
        public LRGUILobbyChampionshipTimeLeft(GUILayout layout)
            : base(layout, LobbySection.CHAMPIONSHIP_WAIT_TIME)
        {         
        }

        public override void Update()
        {
            // Activation follows IsOver on every frame, so the count restarts each time IsOver
            // turns true after being false.
            setActive(ChampionshipManager.IsOver);
            
            base.Update();
        }

        public override void Draw(IGUIElementDrawer drawer)
        {
            ((ILRGUIElementDrawer)drawer).Draw(this);
        }

    }
}
