/*
 * Input field base that fetches suggestions as the user types. OnValueUpdated starts a subclass's
 * GetAutoCompleteSuggsions coroutine, and the subclass hands its results to FillSuggsions for the
 * radio list. OnItemSelected locks the field, hides the list and shows an edit button, which
 * OnClickEdit uses to unlock the field again.
 */
using System.Collections;
using System.Collections.Generic;

using LorreVia.MonoExtentions;

using UnityEngine;

namespace LorreVia.Platform.UI
{
    public abstract class AutoCompleteField<ITEM_TYPE> : SimpleInputField
    {
        [SerializeField]
        protected GameObject _SuggisionsPanel;

        [SerializeField]
        protected GameObject _LoadingIndicator;

        /// <summary>
        /// The minimum typed length is _Offset + 1. With the default of 2, "ab" hides the panel and
        /// "abc" starts a lookup.
        /// </summary>
        public int _Offset = 2;

        [SerializeField]
        public SimpleButtonComponent _EditButton;

        /// <summary>
        /// Handle to the running lookup. In this class it returns to null only in Reset.
        /// </summary>
        protected MonoExtentions.Coroutine_Stop<bool> mActiveProcess;

        protected abstract RadioListView<ITEM_TYPE> SuggisionsListView
        {
            get;
        }

        protected abstract IEnumerator GetAutoCompleteSuggsions(string inputValue);

        protected abstract void OnFillSuggission(ITEM_TYPE selectedData);

        private void Awake()
        {
            if (_EditButton != null)
            {
                _EditButton.SetActive(false);
            }
        }

        public void OnValueUpdated(string value)
        {
            if (_AllowEditing && value.Length > _Offset)
            {
                // While a lookup is running, further keystrokes start nothing, so only one
                // suggestion request runs at a time.
                if (mActiveProcess == null)
                {
                    if (_LoadingIndicator != null)
                    {
                        _LoadingIndicator.SetActive(true);
                    }

                    mActiveProcess = this.StartCoroutine_Stop<bool>(GetAutoCompleteSuggsions(value));
                }
            }
            else
            {
                ShowSuggisionsPanel(false);
            }
        }

        public void OnClickEdit()
        {
            if (_EditButton != null)
            {
                _EditButton.SetActive(false);
            }

            EnableEditing(true);
        }


        protected virtual void FillSuggsions(List<ITEM_TYPE> suggisions)
        {
            // A null or empty result leaves the panel in whatever state it was already in.
            if (suggisions != null && suggisions.Count > 0)
            {
                ShowSuggisionsPanel(true);
                if (SuggisionsListView != null)
                {
                    SuggisionsListView.Reset();
                    SuggisionsListView.FillItems(suggisions);
                }
            }
        }

        protected virtual void ShowSuggisionsPanel(bool doShow)
        {
            if (_SuggisionsPanel != null)
            {
                // The list is cleared before the panel is hidden, so a panel shown again later
                // starts empty.
                if (SuggisionsListView != null && !doShow)
                {
                    SuggisionsListView.Reset();
                }

                _SuggisionsPanel.SetActive(doShow);
            }
        }

        public override void Reset()
        {
            if (mActiveProcess != null)
            {
                // Stops any running lookup and drops the handle, so the next typed value can start
                // a new one.
                mActiveProcess.StopProcess();
            }
            mActiveProcess = null;

            if (SuggisionsListView != null)
            {
                SuggisionsListView.Reset();
            }

            base.Reset();
        }

        public void OnItemSelected(object selectedItem)
        {
            if (selectedItem != null && selectedItem is RadioListItem<ITEM_TYPE>)
            {
                RadioListItem<ITEM_TYPE> item = selectedItem as RadioListItem<ITEM_TYPE>;

                // Editing is disabled before the chosen data is passed on, so the field shows the
                // choice read-only until the edit button is pressed.
                EnableEditing(false);
                ShowSuggisionsPanel(false);

                if (_EditButton != null)
                {
                    _EditButton.SetActive(true);
                }

                OnFillSuggission(item.Data);
            }
        }
    }
}
