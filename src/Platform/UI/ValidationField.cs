/*
 * Base for pattern-checked inputs. Subclasses supply REGEX and two messages. IsValidInput trims
 * trailing whitespace, matches the pattern and updates the error label, and GetText returns the
 * trimmed text only when it passes.
 */
using System;
using System.Text.RegularExpressions;

using UnityEngine;
using UnityEngine.UI;

namespace LorreVia.Platform.UI
{
    [Serializable]
    public abstract class ValidationField : SimpleInputField
    {
        public ErrorText _ErrorText;

        protected string mInputText = string.Empty;

        protected abstract string REGEX
        {
            get;
        }

        protected abstract string INVALID_INPUT_ERROR_TEXT
        {
            get;
        }

        protected abstract string NO_INPUT_ERROR_TEXT
        {
            get;
        }

        public override bool IsValidInput
        {
            get
            {
                if (_Text != null)
                {
                    // Stores the trimmed text as a side effect, and GetText then returns it; "abc
                    // " becomes "abc".
                    mInputText = _Text.text.TrimEnd();

                    bool isValid = Regex.IsMatch(mInputText, REGEX);

                    if (isValid)
                    {
                        if (_ErrorText != null)
                        {
                            _ErrorText.Reset();
                        }
                    }
                    else
                    {
                        if (_ErrorText != null)
                        {
                            // Empty input gets the no-input message; any other input that fails
                            // gets the invalid-input message.
                            _ErrorText.Fill(string.IsNullOrEmpty(mInputText) ? NO_INPUT_ERROR_TEXT : INVALID_INPUT_ERROR_TEXT);
                        }
                    }

                    return isValid;
                }
                else
                {
                    if (_ErrorText != null)
                    {
                        _ErrorText.Fill(NO_INPUT_ERROR_TEXT);
                    }

                    return false;
                }
            }
        }

        public override string GetText()
        {
            // Reading IsValidInput here also refreshes the error label and mInputText on every
            // GetText call.
            if (IsValidInput)
            {
                return mInputText;
            }

            return string.Empty;
        }
    }
}
