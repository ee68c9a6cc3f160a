/*
 * Row for a multi-select list. OnToggle forwards both checking and unchecking to the owning
 * MultiSelectListView, which records the selection and calls back OnItemSelected or
 * OnItemUnSelected on the row. Clicking the row itself does nothing.
 */
using LorreVia.MonoExtentions;

namespace LorreVia.Platform.UI
{
    public abstract class MultiSelectListItem<ITEM_TYPE> : SimpleListItem<ITEM_TYPE>, IMultiSelectListItem<ITEM_TYPE>
    {
        public MultiSelectListView<ITEM_TYPE> _ListView;

        public virtual ITEM_TYPE Data
        {
            get { return mData; }
        }

        public void SettListView(MultiSelectListView<ITEM_TYPE> listView)
        {
            _ListView = listView;
        }

        public virtual void OnToggle(bool enable)
        {
            if (_ListView != null)
            {
                _ListView.OnItemSelected(enable, this);
            }
        }

        public abstract void OnItemSelected();

        public abstract void OnItemUnSelected();

        public override void OnClickItem()
        {
        }
    }
}
