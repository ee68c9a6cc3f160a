/*
 * Base list view that instantiates one prefab row per data item under a panel inside a ScrollRect.
 * It renders each row and then rebuilds the scroll layout, and Reset destroys the rows.
 */
using System.Collections.Generic; 
using UnityEngine;
using UnityEngine.UI;

namespace LorreVia.Platform.UI
{
    [System.Serializable]
    public abstract class SimpleListView<ITEM_TYPE> : MonoBehaviour
    {
        public GameObject _PanelObject;
        public ScrollRect _ScrollRect;
        public GameObject _ItemsPanel;
        public GameObject _ListItemPrefab;

        protected List<ITEM_TYPE> mDataCollection;
        protected List<SimpleListItem<ITEM_TYPE>> mItemCollection;

        /// <summary>
        /// A null or empty list, or an unassigned panel or prefab, only records the data and keeps
        /// any earlier rows. Ids start at 1 and match the suffix on the row's name.
        /// </summary>
        public virtual void FillItems(List<ITEM_TYPE> itemDatas)
        {
            mDataCollection = itemDatas;

            if (_ItemsPanel != null && _ListItemPrefab != null &&
                mDataCollection != null && mDataCollection.Count > 0)
            {
                mItemCollection = new List<SimpleListItem<ITEM_TYPE>>();

                for (int i = 0; i < itemDatas.Count; i++)
                {
                    SimpleListItem<ITEM_TYPE> comp =
                        GameObject.Instantiate(_ListItemPrefab).GetComponent<SimpleListItem<ITEM_TYPE>>();

                    comp.ItemId = i + 1;
                    comp.name = _ListItemPrefab.name + "-" + comp.ItemId;
                    comp.Init(_ItemsPanel.transform);
                    comp.RenderData(itemDatas[i]);
                    mItemCollection.Add(comp);
                }
                RePosition();
            }
        }

        protected void RePosition()
        {
            _ScrollRect.Rebuild(CanvasUpdate.Prelayout);
        }

        /// <summary>
        /// Destroy is deferred to the end of the frame, so rows stay visible until then. The stored
        /// data list is kept.
        /// </summary>
        public void Reset()
        {
            if (mItemCollection != null && mItemCollection.Count > 0)
            {
                foreach (var item in mItemCollection)
                {
                    GameObject.Destroy(item.gameObject);
                }
                mItemCollection.Clear();
            }
        }
    }
}
