// Stand-in for the Unity engine, not Unity: the UI controls, UnityEvent and the VideoPlayer as plain
// holders of what the LorreVia scripts set and read; nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
    }

    public class InputField : MonoBehaviour
    {
        public string text = string.Empty;
        public bool interactable = true;

        public bool IsInteractable() => interactable;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }

    public class Dropdown : MonoBehaviour
    {
        public List<OptionData> options = new List<OptionData>();

        [Serializable]
        public class OptionData
        {
            public string text;
        }
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture;

        public void SetNativeSize()
        {
            if (texture != null && transform is RectTransform rect)
            {
                rect.sizeDelta = new Vector2(texture.width, texture.height);
            }
        }
    }

    public enum CanvasUpdate
    {
        Prelayout
    }

    public class ScrollRect : MonoBehaviour
    {
        public void Rebuild(CanvasUpdate executing)
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> mListeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            mListeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            mListeners.ForEach(x => x(arg0));
        }
    }
}

namespace UnityEngine.Video
{
    public enum VideoRenderMode
    {
        CameraFarPlane,
        RenderTexture
    }

    public class VideoPlayer : Behaviour
    {
        public VideoRenderMode renderMode;
        public RenderTexture targetTexture;
        public string url;
        /// <summary>
        /// Nothing in this stub reads playOnAwake and it starts out false; in Unity it starts out
        /// true and begins playback when the player is enabled.
        /// </summary>
        public bool playOnAwake;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play only sets the flag here, with no preparing or decoding, so isPlaying is true at
        /// once even when no url is set.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }
}
