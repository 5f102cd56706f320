// Stand-in for the Barrage engine: the camera base class (a scene item that shows nothing).
namespace Barrage.Elements.Cameras
{
    /// <summary>
    /// Base of the cameras; a scene is seen through one. Nothing is projected here.
    /// </summary>
    public abstract class Camera : Item
    {
    }
}
