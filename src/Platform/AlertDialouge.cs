/*
 * Shows one shared alert popup, built on the generic Popup base, with either one or two buttons.
 * Each static entry point loads the prefab from Resources into mPopupRef when needed and
 * instantiates it into mInstance only when none exists. It then calls Init with the alert data and
 * stores the Ok and Cancel callbacks on that instance. The button handlers close the dialog
 * through Hide and then fire the stored callback, and RenderData picks the title and button panel
 * from the alert type.
 */
namespace LorreVia.Platform
{
    using UnityEngine;
    using UI;

    public class AlertDialouge : Popup<AlertData, AlertAction>
    {
        [SerializeField]
        protected SimpleLabel _Title;

        [SerializeField]
        protected SimpleLabel _Message;

        [SerializeField]
        protected GameObject _SinglePanel;

        [SerializeField]
        protected GameObject _DoublePanel;

        /// <summary>
        /// Single shared dialog reused by every call, so a new Show or ShowInfo replaces the
        /// message and callbacks of the dialog already created.
        /// </summary>
        private static AlertDialouge mInstance = null;
        /// <summary>
        /// Cached prefab template kept between calls, so Resources.Load runs again only when it is
        /// null or, in ShowError and ShowInfo, when another asset name is asked for.
        /// </summary>
        private static AlertDialouge mPopupRef = null;
        private const string RESOURCE_NAME = "AlertDialouge";
        private OnAlertAction mOkAction;
        private OnAlertAction mCancelAction;
        
        /// <summary>
        /// A private constructor stops creation with new, so instances come only from Instantiate
        /// on the loaded prefab.
        /// </summary>
        private AlertDialouge() { }

        public static AlertDialouge Instance
        {
            get { return mInstance; }
        }

        public static bool IsActive
        {
            get { return (mInstance != null); }
        }

        /// <summary>
        /// Runs the plain Show first so that mInstance exists, then sets both callbacks; a null
        /// cancelAction means Cancel only hides the dialog.
        /// </summary>
        public static AlertDialouge Show(AlertData data, OnAlertAction okAction, OnAlertAction cancelAction = null)
        {
            var retVal = Show(data);
            mInstance.mOkAction = okAction;
            mInstance.mCancelAction = cancelAction;

            return retVal;
        }

        /// <summary>
        /// Unlike the other entry points, this one leaves mOkAction and mCancelAction untouched, so
        /// callbacks from an earlier call stay attached.
        /// </summary>
        public static AlertDialouge Show(AlertData data)
        {
            if(mPopupRef == null)
            {
                mPopupRef = Resources.Load<AlertDialouge>(RESOURCE_NAME);
            }

            if((mInstance == null) && (mPopupRef != null))
            {
                mInstance = Instantiate<AlertDialouge>(mPopupRef);
            }

            mInstance.Init(data, null, null);
            return mInstance;
        }

        public static AlertDialouge ShowError(string data, OnAlertAction actionCb = null,string assetName = "")
        {
            // An empty assetName falls back to RESOURCE_NAME.
            if (string.IsNullOrEmpty(assetName))
            {
                assetName = RESOURCE_NAME;
            }

            if (mPopupRef == null)
            {
                mPopupRef = Resources.Load<AlertDialouge>(assetName);
            }
            else if (!mPopupRef.name.Equals(assetName))
            {
                mPopupRef = Resources.Load<AlertDialouge>(assetName);
            }

            if (mInstance == null)
            {
                mInstance = Instantiate<AlertDialouge>(mPopupRef);
            }

            // Null or empty text is replaced with a generic retry message.
            if (string.IsNullOrEmpty(data))
            {
                data = "Error Processing Please Try Again";
            }

            mInstance.Init(new AlertData()
            {
                Message = data,
                Type = AlertType.Info
            }, null, null);
            mInstance.mOkAction = actionCb;

            // The single-button layout is forced after Init, whatever layout rendering chose, so
            // only Ok is offered.
            if (mInstance._SinglePanel != null)
            {
                mInstance._SinglePanel.SetActive(true);
            }

            if (mInstance._DoublePanel != null)
            {
                mInstance._DoublePanel.SetActive(false);
            }

            return mInstance;
        }

        public static AlertDialouge ShowInfo(string data, OnAlertAction onOkCb = null, OnAlertAction onCancelCb = null,string assetName = "")
        {
            if (string.IsNullOrEmpty(assetName))
            {
                assetName = RESOURCE_NAME;
            }
            
            if (mPopupRef == null)
            {
                mPopupRef = Resources.Load<AlertDialouge>(assetName);
            }
            else if (!mPopupRef.name.Equals(assetName))
            {
                mPopupRef = Resources.Load<AlertDialouge>(assetName);
            }

            if (mInstance == null)
            {
                mInstance = Instantiate<AlertDialouge>(mPopupRef);
            }

            if (string.IsNullOrEmpty(data))
            {
                data = "Continue / Cancel";
            }

            mInstance.Init(new AlertData()
            {
                Message = data,
                Type = AlertType.Info
            }, null, null);
            mInstance.mOkAction = onOkCb;
            mInstance.mCancelAction = onCancelCb;

            // ShowInfo passes Type Info, yet then switches to the two-button panel, so both Ok and
            // Cancel appear.
            if (mInstance._SinglePanel != null)
            {
                mInstance._SinglePanel.SetActive(false);
            }

            if (mInstance._DoublePanel != null)
            {
                mInstance._DoublePanel.SetActive(true);
            }

            return mInstance;
        }

        public static void Hide()
        {
            // Does nothing when no dialog has been created.
            if (mInstance != null)
            {
                mInstance.Close();
            }
        }

        public void OnClickOk()
        {
            // Closes first, so the callback runs with the dialog already hidden.
            Hide();

            if(mOkAction != null)
            {
                mOkAction(AlertActionType.Click_Ok);
            }
        }

        public void OnClickCancel()
        {
            // Also reached from the Escape key in SceneController.
            Hide();

            if(mCancelAction != null)
            {
                mCancelAction(AlertActionType.Click_Cancel);
            }
        }

        public override void RenderData(AlertData data = null)
        {
            // Nothing is filled when data is null or _Message is unassigned. Error shows the title
            // ERROR with the single panel, Info shows ALERT with the single panel, and
            // UserAction_Ok_Calcel shows ALERT with the double panel; any other type only sets the
            // message.
            if((data != null) && (_Message != null))
            {
                if (_Message != null)
                {
                    _Message.Fill(data.Message);
                }

                switch (data.Type)
                {
                    case AlertType.Error:
                        if (_Title != null)
                        {
                            _Title.Fill("ERROR");
                        }

                        if (_SinglePanel != null)
                        {
                            _SinglePanel.SetActive(true);
                        }

                        if (_DoublePanel != null)
                        {
                            _DoublePanel.SetActive(false);
                        }

                        break;

                    case AlertType.Info:
                        if (_Title != null)
                        {
                            _Title.Fill("ALERT");
                        }

                        if (_SinglePanel != null)
                        {
                            _SinglePanel.SetActive(true);
                        }

                        if (_DoublePanel != null)
                        {
                            _DoublePanel.SetActive(false);
                        }

                        break;

                    case AlertType.UserAction_Ok_Calcel:
                        if (_Title != null)
                        {
                            _Title.Fill("ALERT");
                        }

                        if (_SinglePanel != null)
                        {
                            _SinglePanel.SetActive(false);
                        }

                        if (_DoublePanel != null)
                        {
                            _DoublePanel.SetActive(true);
                        }

                        break;
                }                
            }
        }


        public override void Reset() { }
    }

}
