/*
 * Exposes the stored records for the track and car class picked in two selectors. The constructor
 * and each Update reload records only when the selected track value differs from the one already
 * loaded, so repeated updates reuse the loaded object. Records filters by the class selector's
 * current option, and Draw hands the element to the game's drawer.
 */
namespace LittleRacers.GUI
{
    using Barrage.NewGUI;
    using Barrage.NewGUI.Elements;

    using LittleRacers.Logic;

    using System.Collections.Generic;

    internal class LRGUIRecords : GUIElement
    {
        private TrackRecords trackRecords;

        private GUISelector trackSelector;
        private GUISelector classSelector;

        public LRGUIRecords(GUILayout layout, GUISelector trackSelector, GUISelector classSelector) : base(layout)
        {
            this.trackSelector = trackSelector;
            this.classSelector = classSelector;
            UpdateTrackRecords();
        }

        private void UpdateTrackRecords()
        {
            // Returns early while the loaded records already belong to the selected track; a null
            // field forces the first load.
            if (trackRecords != null && trackRecords.TrackName == trackSelector.CurrentOptionValue)
            {
                return;
            }
            trackRecords = TrackRecords.LoadRecords(trackSelector.CurrentOptionValue);
        }

        public override void Update()
        {
            UpdateTrackRecords();
            base.Update();
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<RecordEntry> Records
        {
            get
            {
                if (trackRecords == null)
                {
                    // With nothing loaded, callers get an empty read-only list instead of null.
                    return (new List<RecordEntry>()).AsReadOnly();
                }
                return trackRecords.GetRecords((CarClass)classSelector.CurrentOption);
            }
        }

        public override void Draw(IGUIElementDrawer drawer)
        {
            ((ILRGUIElementDrawer)drawer).Draw(this);
        }
    }
}
