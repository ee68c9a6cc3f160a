/*
 * Persistent singleton that switches views. LoadView starts a coroutine that loads the target's
 * scene when it differs from the current one, waits for a SceneController, records the previous
 * and active views, and hands the change to SceneController.OnViewUpdate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

namespace LorreVia.Platform
{
    public abstract class ViewController : MonoBehaviour
    {
        public ViewId ActiveView = null;
        public ViewId PreviousView = null;

        private ViewId mProcessingView = null;

        static ViewController mInstance;
        protected abstract ViewId DefaultView { get; }

        public static ViewController Instance { get { return mInstance; } }

        public static void Init<T>(ViewId defaultView) where T : ViewController
        {
            // The controller lives on a new GameObject that is kept across scene loads. Init must
            // run before Instance or LoadView is used.
            mInstance = new GameObject("View Controller").AddComponent<T>();
            DontDestroyOnLoad(mInstance.gameObject);
            mInstance.ActiveView = defaultView;
        }

        public void LoadView(ViewId newView, object data = null)
        {
            StartCoroutine(ProcessLoadView(newView, data));
        }

        public void LoadPrevoiusView()
        {
            LoadView(PreviousView);
        }

        public IEnumerator ProcessLoadView(ViewId newView, object data)
        {
            // mProcessingView works as a busy flag. A request made while another is in progress,
            // or with a null view, is ignored rather than queued.
            if (mProcessingView == null && newView != null)
            {
                mProcessingView = newView;

                if (ActiveView.Scene.sceneId != mProcessingView.Scene.sceneId)
                { 
                    // Clearing the reference first makes the loop below wait, one frame at a time,
                    // until SceneController.Instance is assigned again.
                    SceneController.Instance = null;
                    SwitchScene(mProcessingView.Scene);
                }

                while (SceneController.Instance == null)
                    yield return null;

                // PreviousView takes the old active view so that SwitchView can pass it on;
                // LoadPrevoiusView relies on this.
                PreviousView = ActiveView;
                ActiveView = mProcessingView;
                mProcessingView = null;
                SwitchView(ActiveView, data);
                yield break;
            }
        }

        private void SwitchView(ViewId view, object data = null)
        {
            Debug.Log("Switching View : " + view.viewName + " || Scene Manager : " + SceneController.Instance.name);
            SceneController.Instance.OnViewUpdate(view, PreviousView, data);
        }

        private void SwitchScene(SceneId scene)
        {
            SceneManager.LoadScene(scene.sceneName);
        }

        public void OnViewUpdated(ViewId view)
        {

        }
    }
}
