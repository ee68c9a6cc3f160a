/*
 * Null-tolerant wrapper over a Button and its label Text. It reads and writes the label, switches
 * whether the button can be clicked, and shows or hides both objects together.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

namespace LorreVia.Platform.UI
{
    [Serializable]
    public class SimpleButtonComponent : MonoBehaviour
    {
        public Button _Button;

        public Text _Text;

        public TextCasing _Casing;

        public virtual string GetText()
        {
            if (_Text != null)
            {
                return _Text.text;
            }

            // Returns an empty string rather than null when no label is assigned.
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
                _Text.text = "";
            }
        }

        public virtual void EnableButton(bool state)
        {
            if (_Button != null)
            {
                // Leaves the button visible but not clickable, unlike SetActive, which hides it.
                _Button.interactable = state;
            }
        }

        public virtual void SetActive(bool isEnabled)
        {
            if (_Button != null)
            {
                // The button and label are separate objects here, so each is shown or hidden on
                // its own.
                _Button.gameObject.SetActive(isEnabled);
            }

            if (_Text != null)
            {
                _Text.gameObject.SetActive(isEnabled);
            }
        }
    }
}
