/*
 * Base for a screen panel. Activate shows the panel and calls OnActivate. DeActivate hides the
 * panel, activates an optional next view with its data, then calls OnDeActivate.
 */
using UnityEngine;

namespace LorreVia.Platform
{
    public abstract class View : MonoBehaviour
    {
        public GameObject _PanelObject;

        protected object mTempViewData = null;

        private float timeCounter = 0.0f;

        public abstract void SetViewData(params object[] dataList);

        public abstract void Reset();

        public abstract void OnActivate(object viewData = null);

        public abstract void OnDeActivate();

        public virtual void Activate(object viewData = null)
        {
            _PanelObject.SetActive(true);
            OnActivate(viewData);
        }

        public virtual void DeActivate(View viewToActivate = null, object viewData = null)
        {
            _PanelObject.SetActive(false);
            // The next view is activated before this view's OnDeActivate runs.
            if (viewToActivate != null)
            {
                viewToActivate.Activate(viewData);
            }

            OnDeActivate();
        }
    }
}
