/*
 * Base for scene controllers. On Start it registers itself as the static Instance, sets portrait
 * orientation and then runs the subclass's OnStart. On Android or editor builds, each frame turns
 * the Escape key into a back action: an open alert gets its Cancel, otherwise OnClickBackListener
 * receives the view controller's active and previous views. Escape is ignored while the on-screen
 * keyboard is open and for a second after it closes.
 */
namespace LorreVia.Platform
{
    using System.Collections;
    using UnityEngine;
	
    public abstract class SceneController : MonoBehaviour,ISceneController
    {
        /// <summary>
        /// Set when the touch keyboard shows; WaitForKeyboardClose clears it.
        /// </summary>
        private bool mIsKeyBoardOpen = false;
		public static SceneController Instance=null;
		
		/// <summary>
		/// Start
		/// </summary>
        protected abstract void OnStart();

        public abstract void OnViewUpdate(ViewId currentView, ViewId previousView, object viewData = null);
		public abstract void OnClickBackListener(ViewId currentView, ViewId previousView);
		
        void Start()
        {
            // Overwritten by each controller that starts, so it points at the latest one.
            Instance = this;
            SetScreenOrientation();
            OnStart();
        }
       
        public virtual void SetScreenOrientation()
        {
            Screen.orientation = ScreenOrientation.Portrait;
        }
		
		/// <summary>
		/// Trigger a back action.
		/// </summary>
		public virtual void TriggerBackAction()
		{
			OnClickBackListener(ViewController.Instance.ActiveView,ViewController.Instance.PreviousView);
		}
		
        void Update()
        {
            if (CompilerDerivatives.Instance.UNITY_ANDROID || CompilerDerivatives.Instance.UNITY_EDITOR)
            {
                if (!CompilerDerivatives.Instance.UNITY_STANDALONE)
                {
                    if (TouchScreenKeyboard.visible)
                    {
                        mIsKeyBoardOpen = true;
                        StartCoroutine(WaitForKeyboardClose());
                        return;
                    }
                }

                if (!mIsKeyBoardOpen)
                {
                    if (Input.GetKeyDown(KeyCode.Escape))
                    {
                        // When only a status dialog is open, Escape does nothing.
                        if (AlertDialouge.Instance == null && StatusDialouge.Instance == null)
                        {
                            TriggerBackAction();
                        }
                        else if (AlertDialouge.Instance != null)
                        {
                            AlertDialouge.Instance.OnClickCancel();
                        }
                    }
                }
            }
        }
		
        /// <summary>
        /// Waits for keyboard close.
        /// </summary>
        /// <returns>The for keyboard close.</returns>
        IEnumerator WaitForKeyboardClose()
        {
            if (!CompilerDerivatives.Instance.UNITY_STANDALONE)
            {
                while (TouchScreenKeyboard.visible)
                    yield return null;

                // The extra second keeps Escape ignored for a moment after the keyboard hides.
                yield return new WaitForSeconds(1.0f);
                mIsKeyBoardOpen = false;
                yield return 0;
            }
        }

        /// <summary>
        /// Quit
        /// </summary>
        public void QuitApp()
        {
            // Only Ok quits; Cancel just hides the confirmation, because no cancel callback is
            // given.
            AlertDialouge.ShowInfo("Are You Sure You Want To Exit", OnOkAction);
        }

        private void OnOkAction(AlertActionType action)
        {
            Application.Quit();
        }
    }
}
