/*
 * Keeps at most one selected radio item. Selecting a new item deselects the previous one, and the
 * stored item supplies GetSelectedData and IsValidInput.
 */
using System.Collections.Generic;

using UnityEngine;

namespace LorreVia.Platform.UI
{
    public abstract class RadioSelectionPanel<TYPE> : MonoBehaviour, IRadioSelectionPanel<TYPE>
    {
        protected IRadioSelectionItem<TYPE> mSelectedItem;

        protected abstract RadioSelectionItem<TYPE>[] Options
        {
            get;
        }

        public abstract void FillItems(List<TYPE> data);

        public bool IsValidInput
        {
            get
            {
                return mSelectedItem != null;
            }
        }

        public TYPE GetSelectedData()
        {
            if (mSelectedItem != null)
            {
                return mSelectedItem.Data;
            }

            return default(TYPE);
        }

        public virtual void OnItemSelected(IRadioSelectionItem<TYPE> item)
        {
            // The old item is deselected before the new one is stored. If that deselect reports
            // back through OnItemUnSelected, which clears the field, the new item is still kept.
            if (mSelectedItem != null)
            {
                mSelectedItem.OnUnSelected();
            }

            mSelectedItem = item;
        }

        public virtual void OnItemUnSelected(IRadioSelectionItem<TYPE> item)
        {
            // Clears the selection whichever item reported it.
            mSelectedItem = null;
        }

        public virtual void Reset()
        {
            if (mSelectedItem != null)
            {
                mSelectedItem.OnUnSelected();
            }

            mSelectedItem = null;
        }
    }
}
