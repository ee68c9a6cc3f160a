/*
 * Wraps a UI Text that shows validation messages. Fill writes a message, Reset empties it, and
 * both do nothing when no Text is assigned.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

namespace LorreVia.Platform.UI
{
    [Serializable]
    public class ErrorText : MonoBehaviour
    {

        public Text _ErrorText;

        public virtual void Fill(string text)
        {
            if (_ErrorText != null)
            {
                _ErrorText.text = text;
            }
        }

        public virtual void Reset()
        {
            if (_ErrorText != null)
            {
                _ErrorText.text = string.Empty;
            }
        }
    }
}
