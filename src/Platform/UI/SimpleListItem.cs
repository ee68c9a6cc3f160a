/*
 * Base row of a list view. RenderData stores the row's data before calling the subclass hook, and
 * Init attaches the row's RectTransform to the list panel while keeping its local layout.
 */
using UnityEngine;

namespace LorreVia.Platform.UI
{
    [System.Serializable]
    public abstract class SimpleListItem<ITEM_TYPE> : MonoBehaviour
    {
        [System.NonSerialized] public int ItemId;

        protected ITEM_TYPE mData;
        protected GameObject ItemRef;

        [SerializeField] private RectTransform _RectTransform;

        public void RenderData(ITEM_TYPE data)
        {
            mData = data;
            OnRenderData(data);
        }

        protected abstract void OnRenderData(ITEM_TYPE data);

        public abstract void OnClickItem();

        public void Init(Transform parentTransform)
        {
            _RectTransform.SetParent(parentTransform, false);
        }
    }
}
