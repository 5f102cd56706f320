/*
 * Reports which track a GUISelector currently holds, and on which side of the screen it should
 * appear. It passes itself to the game-specific drawer.
 */
using System;
using Barrage.NewGUI;
using Barrage.NewGUI.Elements;

namespace LittleRacers.GUI
{
    class LRGUISelectedTrack : GUIElement
    {
        private GUISelector trackSelector;

        public LRGUISelectedTrack(GUILayout layout, GUISelector trackSelector)
            : base(layout)
        {
            this.trackSelector = trackSelector;
        }

        /// <summary>
        /// Defaults to the right side until a caller sets it.
        /// </summary>
        private SelectedTrackPosition position = SelectedTrackPosition.Right;
        public SelectedTrackPosition Position
        {
            get { return position; }
            set { position = value; }
        }

        public override void Update()
        {
            base.Update();
        }

        public string CurrentTrack
        {
            get
            {
                // Option index -1 is reported as "Random" and is not read from the selector's
                // option values, so callers always get a name to build a path from.
                if (trackSelector.CurrentOption == -1)
                    return "Random";

                return trackSelector.CurrentOptionValue;
            }
        }

        public override void Draw(IGUIElementDrawer drawer)
        {
            (drawer as ILRGUIElementDrawer).Draw(this);
        }
    }
}
