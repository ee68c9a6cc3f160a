/*
 * Dropdown wrapper for strings. Start appends a default option to the existing options, FillList
 * replaces them with a placeholder plus the given strings, and the selected index is mapped back
 * to a label.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace LorreVia.Platform.UI
{
    [System.Serializable]
    public class StringDropDownField : MonoBehaviour
    {
        private void Start()
        {
            // Added to whatever options the dropdown already has; a later FillList discards it.
            _DropDown.options.Add(new Dropdown.OptionData() { text = _DefaultText });
        }

        public bool IsValidInput
        {
            get
            {
                return mSelectedIndex > 0;
            }
        }

        public virtual void FillList(string defaultText, List<string> options)
        {
            if (_DropDown != null)
            {
                mItems = new List<Dropdown.OptionData>();
                mSelectedIndex = 0;
                mItems.Add(new Dropdown.OptionData() { text = defaultText });

                foreach (string item in options)
                {
                    mItems.Add(new Dropdown.OptionData() { text = item });
                }

                // The old options are cleared and replaced, so after a fill index 0 is always the
                // placeholder.
                _DropDown.options.Clear();
                _DropDown.options = mItems;
            }
        }

        public void OnDropDownItemSelected(int index)
        {
            mSelectedIndex = index;
        }

        public virtual string GetSelection()
        {
            // Index 0 is the placeholder, so only higher indexes return text. mItems is set by
            // FillList.
            if (mSelectedIndex > 0)
            {
                return mItems[mSelectedIndex].text;
            }

            return string.Empty;
        }

        public Dropdown _DropDown;

        [SerializeField]
        private string _DefaultText;

        protected List<Dropdown.OptionData> mItems;

        protected int mSelectedIndex = 0;

    }
}
