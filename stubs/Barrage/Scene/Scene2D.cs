// Stand-in for the Barrage engine: Scene2D, the scene used for screen-space (HUD) items.
namespace Barrage.Scenes
{
    /// <summary>
    /// A scene in screen coordinates; it behaves like any scene here.
    /// </summary>
    public class Scene2D : Scene
    {
    }
}
