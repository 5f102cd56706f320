/*
 * Two-valued side marker, Left or Right, for a selected track.
 */
namespace LittleRacers.GUI
{
    enum SelectedTrackPosition
    {
        Left,
        Right
    }
}
