namespace LorreVia.Platform.UI
{
    /// <summary>
    /// Window invokes these after its own delegate callbacks, for show, hide and action.
    /// </summary>
    public interface IWindowHandler<ACTION>
    {
        void OnWindowShow();

        void OnWindowHide(ACTION action);

        void OnWindowAction(ACTION action);
    }
}
