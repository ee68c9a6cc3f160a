/*
 * Row of a single-choice list. Only a toggle turning on reaches RadioListView.OnItemSelected,
 * which unselects the previous row itself, so a toggle turning off is ignored here. Clicks on the
 * row do nothing.
 */
namespace LorreVia.Platform.UI
{
    public abstract class RadioListItem<ITEM_TYPE> : SimpleListItem<ITEM_TYPE>, IRadioListItem<ITEM_TYPE>
    {
        public RadioListView<ITEM_TYPE> _ListView;

        public virtual ITEM_TYPE Data
        {
            get { return mData; }
        }

        public void SettListView(RadioListView<ITEM_TYPE> listView)
        {
            _ListView = listView;
        }

        public virtual void OnToggle(bool enable)
        {
            if (_ListView != null && enable)
            {
                _ListView.OnItemSelected(this);
            }
        }

        public abstract void OnItemSelected();

        public abstract void OnItemUnSelected();

        public override void OnClickItem()
        {
        }
    }
}
