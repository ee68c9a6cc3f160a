/*
 * Single-choice list view. It spawns RadioListItem rows, keeps the one selected row, and reports
 * each selection through a serializable UnityEvent that can be wired in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

namespace LorreVia.Platform.UI
{
    [System.Serializable]
    public class OnListViewItemSelected : UnityEvent<object>
    {
        
    }

    public abstract class RadioListView<ITEM_TYPE> : SimpleListView<ITEM_TYPE>, IRadioListView<ITEM_TYPE>
    {
        public OnListViewItemSelected _OnItemClickCB;

        protected RadioListItem<ITEM_TYPE> mSelectedItem;

        public virtual bool IsValidInput
        {
            get { return mSelectedItem != null; }
        }

        /// <summary>
        /// Builds rows the same way as the base list and also hands each row this view. Unlike the
        /// multi-select view, it leaves the current selection as it is.
        /// </summary>
        public override void FillItems(List<ITEM_TYPE> itemDatas)
        {
            mDataCollection = itemDatas;

            if (_ItemsPanel != null && _ListItemPrefab != null && mDataCollection != null &&
                mDataCollection.Count > 0)
            {
                mItemCollection = new List<SimpleListItem<ITEM_TYPE>>();

                for (int i = 0; i < itemDatas.Count; i++)
                {
                    RadioListItem<ITEM_TYPE> comp =
                        GameObject.Instantiate(_ListItemPrefab).
                            GetComponent<RadioListItem<ITEM_TYPE>>();

                    comp.ItemId = i + 1;
                    comp.name = _ListItemPrefab.name + "-" + comp.ItemId;
                    comp.SettListView(this);
                    comp.Init(_ItemsPanel.transform);
                    comp.RenderData(itemDatas[i]);
                    mItemCollection.Add(comp);
                }
                RePosition();
            }
        }

        /// <summary>
        /// The old row is unselected before the new one, so choosing the current row again runs
        /// OnItemUnSelected and then OnItemSelected on that same row. The event receives the row,
        /// not its data.
        /// </summary>
        public virtual void OnItemSelected(RadioListItem<ITEM_TYPE> selectedItem)
        {
            if (mSelectedItem != null)
            {
                mSelectedItem.OnItemUnSelected();
            }

            mSelectedItem = selectedItem;
            mSelectedItem.OnItemSelected();

            if (_OnItemClickCB != null)
            {
                _OnItemClickCB.Invoke(selectedItem);
            }
        }

        /// <summary>
        /// Returns default(ITEM_TYPE) when nothing is selected, for example null for a class type
        /// or 0 for int.
        /// </summary>
        public virtual ITEM_TYPE GetSelectedData()
        {
            if (mSelectedItem != null)
            {
                return mSelectedItem.Data;
            }
            return default(ITEM_TYPE);
        }

        public virtual RadioListItem<ITEM_TYPE> GetSelectedItem()
        {
            if (mSelectedItem != null)
            {
                return mSelectedItem;
            }
            return null;
        }
    }
}
