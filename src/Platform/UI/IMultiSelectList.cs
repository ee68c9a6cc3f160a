namespace LorreVia.Platform.UI
{
    /// <summary>
    /// Both interfaces declare no members and act only as type markers.
    /// </summary>
    public interface IMultiSelectListItem<T>
    {
    }

    public interface IMultiSelectListView<T>
    {
    }
}
