namespace LorreVia.Platform
{
    /// <summary>
    /// Marker interface with no members, implemented by SceneController.
    /// </summary>
    public interface ISceneController
    {
    }
}
