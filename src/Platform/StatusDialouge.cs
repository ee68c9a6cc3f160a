/*
 * Shows one shared message popup. Show loads the popup prefab from Resources, creates a single
 * instance on first use and passes the message to it, while Hide and the OK button close that
 * instance.
 */
namespace LorreVia.Platform
{
    using LorreVia.Platform.UI;
    using UnityEngine;

    /// <summary>
    /// Status message popup
    /// </summary>
    public class StatusDialouge : Popup<string, string>
    {
        private const string RESOURCE_NAME = "StatusDialouge";

        private static StatusDialouge mInstance = null;

        private static StatusDialouge mPopupRef = null;

        [SerializeField]
        protected SimpleLabel _Message;

        /**
         * Constructor
         */
        private StatusDialouge()
        {
        }

        // Getter methods 
        public static StatusDialouge Instance{ get{ return mInstance; } }

        // Static opertions 
        public static StatusDialouge Show(string Message = "",string assetName = "")
        {
            // An empty or missing asset name falls back to the prefab named by RESOURCE_NAME.
            if (string.IsNullOrEmpty(assetName))
            {
                assetName = RESOURCE_NAME;
            }

            // The loaded prefab is cached and is reloaded only when the requested asset name
            // differs from the cached prefab's name.
            if (mPopupRef == null)
            {
                mPopupRef = Resources.Load<StatusDialouge>(assetName);
            }
            else if (!mPopupRef.name.Equals(assetName))
            {
                mPopupRef = Resources.Load<StatusDialouge>(assetName);
            }

            // The instance is reused across calls, so repeated Show calls update one popup rather
            // than stacking several.
            if (mInstance == null){
                mInstance = Instantiate(mPopupRef);
            }

            mInstance.Init(Message);

            return mInstance;
        }

        public static void Hide()
        {
            if (mInstance != null)
            {
                mInstance.Close();
            }
        }

        public void OnClickOk()
        {
            Hide();
        }

        public override void RenderData(string data = null)
        {
            // A null message leaves the label's current text unchanged.
            if (data != null)
            {
                if (_Message != null)
                {
                    _Message.Fill(data);
                }
            }
        }

        public override void Reset()
        {
        }
    }
}
