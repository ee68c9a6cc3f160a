/*
 * Plays a video from a URL into a RawImage. LoadVideo stores the URL, and the first Play builds a
 * private render texture, connects the VideoPlayer to it and swaps the play and pause buttons.
 * Pause swaps the buttons back, and OnDestroy frees the texture.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace LorreVia.Platform.UI
{
    [System.Serializable]
    public class CloudVideoPlayer : MonoBehaviour
    {
        public RawImage _ImageTexture;

        public VideoPlayer _VideoPlayer;

        public RenderTexture _DefaultRenderTexture;

        public SimpleButtonComponent _PlayButton;
        public SimpleButtonComponent _PauseButton;

        public bool _AutoPlay;

        RenderTexture mRenderTexture;

        /// <summary>
        /// True once RenderVideo has created the render texture, which Play does on first use.
        /// </summary>
        public bool IsLoaded
        {
            get
            {
                return mRenderTexture != null;
            }
        }

        private string mVideoUrl;

        public virtual void LoadVideo(string url)
        {
            // Only strings containing "://" are accepted; any other string leaves the stored URL
            // unchanged.
            if (!string.IsNullOrEmpty(url) && url.Contains("://"))
            {
                mVideoUrl = url;

                // Before the texture exists, the URL is only stored, and it reaches the player
                // when RenderVideo runs.
                if (IsLoaded)
                {
                    _VideoPlayer.url = mVideoUrl;
                }
            }
        }

        protected virtual void RenderVideo()
        {
            if (_ImageTexture != null && _VideoPlayer != null && _DefaultRenderTexture != null)
            {
                // A new texture copied from the default's settings gives each player its own
                // render target instead of sharing the asset.
                mRenderTexture = new RenderTexture(_DefaultRenderTexture);

                _ImageTexture.texture = mRenderTexture;
                _VideoPlayer.renderMode = VideoRenderMode.RenderTexture;
                _VideoPlayer.targetTexture = mRenderTexture;
                _VideoPlayer.url = mVideoUrl;
                _VideoPlayer.playOnAwake = _AutoPlay;

                if (_AutoPlay)
                {
                    _VideoPlayer.Play();
                }
            }
        }

        public virtual void Play()
        {
            if (mRenderTexture == null)
            {
                RenderVideo();
            }

            // If the image, the player or the default texture is missing, no texture is made and
            // Play leaves the buttons unchanged.
            if (mRenderTexture != null)
            {
                _VideoPlayer.Play();

                if (_PlayButton != null)
                {
                    _PlayButton.SetActive(false);
                }

                if (_PauseButton != null)
                {
                    _PauseButton.SetActive(true);
                }
            }
        }

        public virtual void Pause()
        {
            if (mRenderTexture != null)
            {
                _VideoPlayer.Pause();

                if (_PlayButton != null)
                {
                    _PlayButton.SetActive(true);
                }

                if (_PauseButton != null)
                {
                    _PauseButton.SetActive(false);
                }
            }
        }

        protected virtual void OnDestroy()
        {
            if (mRenderTexture != null)
            {
                // Only the texture created in RenderVideo is destroyed; the default asset is left
                // alone.
                Destroy(mRenderTexture);
            }
        }
    }
}
