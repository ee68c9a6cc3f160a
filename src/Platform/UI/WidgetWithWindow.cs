/*
 * Widget that owns a Window and acts as its handler. In Start it registers itself with the window,
 * ShowWindow opens the window, and the window's hide and action notifications both go to one
 * callback set through Init.
 */
using UnityEngine;

namespace LorreVia.Platform.UI
{
    [System.Serializable]
    public abstract class WidgetWithWindow<DATA, ACTION> : Widget<DATA>, IWindowHandler<ACTION>
    {
        [SerializeField] protected Window<DATA, ACTION> _WindowRef;

        public delegate void OnUserAction(ACTION userAction);

        protected OnUserAction mActionCB;

        protected ACTION mUserAction;

        public abstract ACTION GetUserAction();

        private void Start()
        {
            if (_WindowRef != null)
            {
                _WindowRef.Init(this);
            }
        }


        public virtual void Init(OnUserAction actionCb)
        {
            mActionCB = actionCb;
        }

        /// <summary>
        /// Always passes showPrevData as false, so without reset the window keeps whatever it
        /// already shows.
        /// </summary>
        public virtual void ShowWindow(bool loading, bool reset, DATA data = default(DATA))
        {
            if (_WindowRef != null)
            {
                _WindowRef.Show(loading, reset, false, data);
            }
        }

        public virtual void OnWindowShow()
        {
        }

        /// <summary>
        /// Hide and action both call the same callback, so the caller cannot tell from the call
        /// alone which of them happened.
        /// </summary>
        public virtual void OnWindowHide(ACTION action = default(ACTION))
        {
            if (mActionCB != null)
            {
                mActionCB(action);
            }
        }

        public virtual void OnWindowAction(ACTION action)
        {
            if (mActionCB != null)
            {
                mActionCB(action);
            }
        }
    }
}
