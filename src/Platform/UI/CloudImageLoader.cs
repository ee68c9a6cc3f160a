/*
 * Downloads an image by URL into a RawImage. LoadAsset records the URL and starts GetAsset, which
 * fetches the texture, decodes it through a wrapped coroutine and renders it only if the URL is
 * still current. A loading indicator is shown while this runs.
 */
using System.Collections;

using LorreVia.MonoExtentions;

using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace LorreVia.Platform.UI
{

    [System.Serializable]
    public class CloudImageLoader : MonoBehaviour
    {
        public RawImage _ImageComponent;

        public RectTransform _Rect;

        protected string mImageUrl;

        [SerializeField]
        protected GameObject _LoadingIndicator;

        public TextCasing _Casing;

        public bool _SetNativeSize = false;

        /// <summary>
        /// Unity stops coroutines when the object is disabled, so re-enabling the object restarts
        /// the download for any URL still stored.
        /// </summary>
        private void OnEnable()
        {
            if (!string.IsNullOrEmpty(mImageUrl))
            {
                if (_LoadingIndicator != null)
                {
                    _LoadingIndicator.SetActive(true);
                }

                StartCoroutine(GetAsset());
            }
        }

        public virtual void LoadAsset(string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                if (_LoadingIndicator != null)
                {
                    _LoadingIndicator.SetActive(true);
                }
                mImageUrl = url;
                StartCoroutine(GetAsset());
            }
        }

        protected virtual IEnumerator GetAsset()
        {
            // The URL is captured at the start. If LoadAsset(A) is followed by LoadAsset(B) and A
            // answers last, A's texture is dropped because A no longer equals mImageUrl.
            string url = mImageUrl;
            UnityWebRequest www = UnityWebRequestTexture.GetTexture(url);
            yield return www.SendWebRequest();

            if (www.isDone)
            {
                // Decoding runs through the extension coroutine, so a failure is reported in
                // routine.Exception and logged rather than rendered.
                Coroutine<Texture2D> routine = this.StartCoroutine<Texture2D>(GetTextureFromResponse(www));
                yield return routine.mCoroutine;

                if (routine.Exception == null && routine.Value !=  null && url == mImageUrl)
                {
                    RenderImageToComponent(routine.Value);
                }

                if (routine.Exception != null)
                {
                    Debug.Log("Download Ex : " + routine.Exception.ToString() + " For Image : " + mImageUrl);
                }
            }
            www.Dispose();
        }

        protected virtual IEnumerator GetTextureFromResponse(UnityWebRequest www)
        {
            var texture = DownloadHandlerTexture.GetContent(www);
            yield return texture;
        }

        protected virtual void RenderImageToComponent(Texture2D texture)
        {
            // The loading indicator is turned off only here, so it stays visible after a failed or
            // discarded download.
            if (_ImageComponent != null && texture != null)
            {
                if (_LoadingIndicator != null)
                {
                    _LoadingIndicator.SetActive(false);
                }
                _ImageComponent.texture = texture;

                if (_SetNativeSize)
                {
                    _ImageComponent.SetNativeSize();
                }
            }
        }

        public virtual void Reset()
        {
            if (_ImageComponent != null)
            {
                _ImageComponent.texture = null;
            }

            // Clearing the URL stops OnEnable from restarting a download.
            mImageUrl = string.Empty;
        }

        public virtual void SetActive(bool active)
        {
            if (_ImageComponent !=  null)
            {
                _ImageComponent.gameObject.SetActive(active);
            }

            if (_LoadingIndicator != null)
            {
                _LoadingIndicator.SetActive(active);
            }
        }
    }
}
