/*
 * List view whose rows toggle independently. Selected rows are kept in toggle order, and
 * GetSelectedItem returns their data. FillItems wires each spawned row back to this view so that
 * its toggles reach OnItemSelected.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LorreVia.Platform.UI
{
    public abstract class MultiSelectListView<ITEM_TYPE> : SimpleListView<ITEM_TYPE>, IMultiSelectListView<ITEM_TYPE>
    {
        protected List<MultiSelectListItem<ITEM_TYPE>> mSelectedData;

        public virtual bool IsValidInput
        {
            get { return mSelectedData != null && mSelectedData.Count > 0; }
        }

        /// <summary>
        /// Refilling drops the previous selection but does not destroy old rows; call Reset first
        /// to clear them. Rows get 1-based ids, so the third becomes "&lt;prefab name&gt;-3". The
        /// prefab must carry a MultiSelectListItem component.
        /// </summary>
        public virtual void FillItems(List<ITEM_TYPE> itemDatas)
        {
            mDataCollection = itemDatas;
            mSelectedData = null;

            if (_ItemsPanel != null && _ListItemPrefab != null &&
                mDataCollection != null && mDataCollection.Count > 0)
            {
                mItemCollection = new List<SimpleListItem<ITEM_TYPE>>();

                for (int i = 0; i < itemDatas.Count; i++)
                {
                    MultiSelectListItem<ITEM_TYPE> comp =
                        GameObject.Instantiate(_ListItemPrefab).
                            GetComponent<MultiSelectListItem<ITEM_TYPE>>();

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

        public virtual void OnItemSelected(bool enabled, MultiSelectListItem<ITEM_TYPE> selectedItem)
        {
            if (mSelectedData == null)
            {
                mSelectedData = new List<MultiSelectListItem<ITEM_TYPE>>();
            }

            // The row's own hook runs before the list is updated. Enabling the same row twice adds
            // it twice, and each disable removes one copy.
            if (enabled)
            {
                selectedItem.OnItemSelected();
                mSelectedData.Add(selectedItem);
            }
            else
            {
                selectedItem.OnItemUnSelected();
                mSelectedData.Remove(selectedItem);
            }
        }

        /// <summary>
        /// Returns null before any toggle and after a refill, and an empty list once every row is
        /// unchecked.
        /// </summary>
        public virtual List<ITEM_TYPE> GetSelectedItem()
        {
            if (mSelectedData != null)
            {
                return mSelectedData.Select(x => x.Data).ToList();
            }
            return null;
        }
    }
}
