// Stand-in for the Barrage engine: the text alignment enums.
namespace Barrage.Meshes.Text
{
    /// <summary>
    /// Horizontal placement of text in its box.
    /// </summary>
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right
    }

    /// <summary>
    /// Vertical placement of text in its box.
    /// </summary>
    public enum VerticalAlignment
    {
        Top,
        Center,
        Bottom
    }
}
