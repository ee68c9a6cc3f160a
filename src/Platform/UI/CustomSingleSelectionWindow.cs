/*
 * Dropdown wrapper for typed items. Option 0 is a placeholder and each item's ToString label
 * follows it, so dropdown index i maps to mItems[i - 1].
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace LorreVia.Platform.UI
{
    [Serializable]
    public class CustomSingleSelectionWindow<T> : MonoBehaviour
    {
        public bool IsValidInput
        {
            get
            {
                // False while the placeholder at index 0 is selected.
                return mSelectedIndex > 0;
            }
        }

        private List<T> mItems;

        public Dropdown _DropDown;

        private int mSelectedIndex = 0;

        public void FillList(string defaultText, List<T> options)
        {
            if (_DropDown != null)
            {
                // Keeps a reference to the caller's list, not a copy.
                mItems = options;
                // The selection goes back to the placeholder each time the list is refilled.
                mSelectedIndex = 0;
                _DropDown.options = new List<Dropdown.OptionData>() { new Dropdown.OptionData() { text = defaultText } };

                foreach (T item in options)
                {
                    _DropDown.options.Add(new Dropdown.OptionData() { text = item.ToString() });
                }
            }
        }

        public void OnDropDownItemSelected(int index)
        {
            mSelectedIndex = index;
        }

        public T GetSelection()
        {
            if (mSelectedIndex > 0)
            {
                // With options [A, B], choosing dropdown index 2 returns B.
                return mItems[mSelectedIndex - 1];
            }

            return default(T);
        }
    }
}
