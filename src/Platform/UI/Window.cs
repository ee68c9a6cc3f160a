/*
 * Base window with a panel, an optional loading overlay and two ways to report events: plain
 * delegates set by Init or SetCallbacks, and an IWindowHandler set by the other Init. Show, Hide
 * and TriggerUserAction call the delegate first and then the handler, passing the current
 * mUserAction. The Data property's setter also marks the window as initialized.
 */
using UnityEngine;

namespace LorreVia.Platform.UI
{
    [System.Serializable]
    public abstract class Window<DATA, ACTION> : MonoBehaviour
    {
        public delegate void OnWindowShow();

        public delegate void OnWindowHide(ACTION userAction);

        public delegate void OnWindowAction(ACTION userAction);

        protected OnWindowShow mShowCB = null;
        protected OnWindowHide mHideCB = null;
        protected OnWindowAction mUserActionCB = null;
        protected IWindowHandler<ACTION> mHandlerRef;

        private bool mIsInit = false;
        protected DATA mData = default(DATA);
        protected ACTION mUserAction;

        [SerializeField] protected GameObject _PanelObject;
        [SerializeField] protected GameObject _LoadingObj;

        public bool IsInit
        {
            get { return mIsInit; }
        }

        /// <summary>
        /// Only this setter sets IsInit. Writing mData directly leaves it unchanged, and nothing
        /// here clears it again.
        /// </summary>
        protected DATA Data
        {
            get { return mData; }
            set
            {
                mIsInit = true;
                mData = value;
            }
        }

        // * Public functions

        public abstract void SetData(DATA data);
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

            if (mHandlerRef != null)
            {
                mHandlerRef.OnWindowAction(mUserAction);
            }
        }

        public virtual void Init(IWindowHandler<ACTION> handler)
        {
            mHandlerRef = handler;
        }

        /// <summary>
        /// Both this Init and SetCallbacks replace all three delegates, so any omitted one becomes
        /// null. Neither touches the handler reference.
        /// </summary>
        public virtual void Init(OnWindowShow showCb = null,
            OnWindowHide closeCb = null,
            OnWindowAction actionCb = null)
        {
            mShowCB = showCb;
            mHideCB = closeCb;
            mUserActionCB = actionCb;
        }

        public virtual void SetCallbacks(OnWindowShow showCb = null,
            OnWindowHide closeCb = null,
            OnWindowAction actionCb = null)
        {
            mShowCB = showCb;
            mHideCB = closeCb;
            mUserActionCB = actionCb;
        }

        public void OnLoadComplete()
        {
            if (_LoadingObj != null)
            {
                _LoadingObj.SetActive(false);
            }
        }

        public void OnLoadStart()
        {
            if (_LoadingObj != null)
            {
                _LoadingObj.SetActive(true);
            }
        }

        /// <summary>
        /// The loading overlay is only turned on here; OnLoadComplete turns it off. resetData wins
        /// over showPrevData: the window is Reset and rendered with the new data. Otherwise
        /// showPrevData re-renders the stored data when it is not null, and with both false the
        /// content stays as it was.
        /// </summary>
        public virtual void Show(bool loading, bool resetData, bool showPrevData = false,
            DATA data = default(DATA))
        {
            _PanelObject.SetActive(true);

            if (loading && _LoadingObj != null)
            {
                _LoadingObj.SetActive(true);
            }

            if (resetData)
            {
                Reset();
                RenderData(data);
            }
            else if (showPrevData)
            {
                if (mData != null)
                {
                    RenderData(mData);
                }
            }

            if (mShowCB != null)
            {
                mShowCB();
            }

            if (mHandlerRef != null)
            {
                mHandlerRef.OnWindowShow();
            }
        }

        /// <summary>
        /// Listeners receive the action held at hide time, which is the default unless something
        /// has set it.
        /// </summary>
        public virtual void Hide()
        {
            _PanelObject.SetActive(false);

            if (mHideCB != null)
            {
                mHideCB(mUserAction);
            }

            if (mHandlerRef != null)
            {
                mHandlerRef.OnWindowHide(mUserAction);
            }
        }
    }
}
