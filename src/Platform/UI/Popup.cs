/*
 * Base for popups that render DATA and report an ACTION. Init parents the popup under
 * SceneController's transform, stores the close and action callbacks, then renders. Show and Hide
 * only switch the panel, while Close reports the current action to the close callback and destroys
 * the popup. Nothing here assigns mUserAction, so callbacks get its default until something sets
 * it.
 */
using UnityEngine;

namespace LorreVia.Platform.UI
{
    [System.Serializable]
    public abstract class Popup<DATA, ACTION> : MonoBehaviour
    {
        public delegate void OnPopupClose(ACTION userAction);

        public delegate void OnPopupAction(ACTION userAction);

        protected OnPopupClose mCloseCB = null;
        protected OnPopupAction mUserActionCB = null;
        protected ACTION mUserAction;

        [SerializeField] protected GameObject _PanelObject;
        public RectTransform mRectTransform;
        protected DATA mData;

        public abstract void RenderData(DATA data = default(DATA));
        public abstract void Reset();

        // * Virtual Functions

        public virtual ACTION GetUserAction()
        {
            return mUserAction;
        }

        public virtual void TriggerUserAction()
        {
            if (mUserActionCB != null)
            {
                mUserActionCB(mUserAction);
            }
        }

        protected void Init(DATA data = default(DATA),
            OnPopupClose closeCB = null,
            OnPopupAction actionCB = null)
        {
            // With worldPositionStays false, the popup keeps its local layout values under the new
            // parent.
            mRectTransform.SetParent(SceneController.Instance.transform, false);

            OnCreate(data, closeCB, actionCB);
        }

        public virtual void OnCreate(DATA data = default(DATA),
            OnPopupClose closeCB = null,
            OnPopupAction actionCB = null)
        {
            mCloseCB = closeCB;
            mUserActionCB = actionCB;

            RenderData(data);
        }


        /// <summary>
        /// Without resetData, the content stays as last rendered and data is ignored.
        /// </summary>
        public virtual void Show(bool resetData, DATA data = default(DATA))
        {
            _PanelObject.SetActive(true);
            if (resetData)
            {
                Reset();
                RenderData(data);
            }
        }

        public virtual void Hide()
        {
            _PanelObject.SetActive(false);
        }


        /// <summary>
        /// The close callback runs before Destroy, which Unity defers to the end of the frame, so
        /// the callback can still use this popup.
        /// </summary>
        public virtual void Close()
        {
            if (mCloseCB != null)
            {
                mCloseCB(mUserAction);
            }
            GameObject.Destroy(gameObject);
        }
    }
}
