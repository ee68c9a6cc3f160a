namespace LorreVia.Platform.UI
{
    public interface IRadioSelectionPanel<TYPE>
    {
        void OnItemSelected(IRadioSelectionItem<TYPE> item);

        void OnItemUnSelected(IRadioSelectionItem<TYPE> item);
    }

    public interface IRadioSelectionItem<TYPE>
    {
        TYPE Data { get; }

        /// <summary>
        /// Called on the previously selected item when the panel switches selection.
        /// </summary>
        void OnUnSelected();
    }
}
