/*
 * Base text input wrapper. It reads, fills and clears an InputField, applies the inspector's
 * editable flag on Start, and treats any non-empty text as valid. Subclasses override IsValidInput
 * and GetText.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

namespace LorreVia.Platform.UI
{
    [Serializable]
    public class SimpleInputField : MonoBehaviour
    {
        public InputField _Text;

        public TextCasing _Casing;

        public bool _IsEditable;

        public bool _AllowEditing
        {
            get
            {
                if (_Text != null)
                {
                    // Selectable.IsInteractable also returns false when a parent CanvasGroup
                    // blocks interaction, so this can be false even while _IsEditable is true.
                    return _Text.IsInteractable();
                }

                return false;
            }
        }

        private void Start()
        {
            EnableEditing(_IsEditable);
        }

        public void EnableEditing(bool allow)
        {
            // Keeps the inspector flag and the InputField's interactable state in step.
            _Text.interactable = _IsEditable = allow;
        }

        public virtual bool IsValidInput
        {
            get
            {
                return _Text != null && !string.IsNullOrEmpty(_Text.text);
            }
        }

        public virtual string GetText()
        {
            if (_Text != null)
            {
                return _Text.text;
            }

            return string.Empty;
        }

        public virtual void Fill(string text)
        {
            if (_Text != null)
            {
                _Text.text = text;
            }
        }

        public virtual void Reset()
        {
            if (_Text != null)
            {
                _Text.text = string.Empty;
            }
        }
    }
}
