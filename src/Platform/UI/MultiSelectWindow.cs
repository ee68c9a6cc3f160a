/*
 * Dropdown wrapper for string options that tracks one selected index. Index 0 is a placeholder,
 * and GetSelection returns the chosen label or an empty string.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace LorreVia.Platform.UI
{
    [Serializable]
    public class MultiSelectWindow : MonoBehaviour
    {
        public bool IsValidInput
        {
            get
            {
                return mSelectedIndex > 0;
            }
        }

        /// <summary>
        /// Holds the placeholder at index 0 followed by the options, so a dropdown index reads this
        /// list directly.
        /// </summary>
        private List<Dropdown.OptionData> mItems;

        public Dropdown _DropDown;

        private int mSelectedIndex = 0;

        public void FillList(string defaultText, List<string> options)
        {
            if (_DropDown != null)
            {
                mItems = new List<Dropdown.OptionData>();
                // Refilling the list puts the selection back on the placeholder.
                mSelectedIndex = 0;
                mItems.Add(new Dropdown.OptionData() { text = defaultText });
           
                foreach (string item in options)
                {
                    mItems.Add(new Dropdown.OptionData() { text = item });
                }

                _DropDown.options = mItems;
            }
        }

        public void OnDropDownItemSelected(int index)
        {
            mSelectedIndex = index;
        }

        public string GetSelection()
        {
            if (mSelectedIndex > 0)
            {
                // With options ["Red", "Blue"], index 2 returns "Blue".
                return mItems[mSelectedIndex].text;
            }

            return string.Empty;
        }
    }
}
