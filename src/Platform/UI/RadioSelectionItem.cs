/*
 * Base for one choice in a radio panel. Fill stores the data and the owning panel and then lets
 * the subclass render it, and toggle changes are reported back through OnSelected.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LorreVia.Platform.UI
{
    [System.Serializable]
    public abstract class RadioSelectionItem<TYPE> : MonoBehaviour, IRadioSelectionItem<TYPE>
    {
        protected TYPE mData;

        private IRadioSelectionPanel<TYPE> mPanelRef;

        [SerializeField]
        protected Toggle _Toggle;

        public TYPE Data { get { return mData; } }

        public void Fill(TYPE data, IRadioSelectionPanel<TYPE> panelRef)
        {
            mPanelRef = panelRef;
            mData = data;
            OnFill(data);
        }

        public abstract void OnFill(TYPE data);
        
        public virtual void OnSelected(bool selected)
        {
            if (selected)
            {
                // mPanelRef is set only by Fill, so Fill must run before the item reports a
                // selection.
                mPanelRef.OnItemSelected(this);
            }
            else
            {
                mPanelRef.OnItemUnSelected(this);
            }
        }

        public virtual void OnUnSelected()
        {
            if (_Toggle != null)
            {
                // Turning the toggle off shows the item as deselected when the panel picks another
                // one.
                _Toggle.isOn = false;
            }
        }
    }
}
