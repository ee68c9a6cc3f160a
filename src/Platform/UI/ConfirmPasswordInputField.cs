/*
 * Password field with a second confirmation input. IsValidInput first requires both trimmed texts
 * to be equal, then checks the shared text against a letters-and-digits length pattern, and writes
 * the matching message to the error label.
 */
using System;
using System.Text.RegularExpressions;

using UnityEngine;
using UnityEngine.UI;

namespace LorreVia.Platform.UI
{
    [Serializable]
    public class ConfirmPasswordInputField : ValidationField
    {
        public string _MinChars = "6";
        public string _MaxChars = "12";

        public InputField _ConfirmPassword;

        protected string mConfirmPassword = string.Empty;

        private static string PASSWORD_REGEX = "";

        /// <summary>
        /// Built from the string bounds. With the defaults it is ^[0-9a-zA-Z]{6,12}$, so "abc123"
        /// passes while "abc12" and "abc_123" fail.
        /// </summary>
        protected override string REGEX
        {
            get
            {
                return "^[0-9a-zA-Z]{" + _MinChars + "," + _MaxChars + "}$";
            }
        }

        protected override string INVALID_INPUT_ERROR_TEXT
        {
            get { return "Please Enter Valid password"; }
        }

        protected override string NO_INPUT_ERROR_TEXT
        {
            get { return "Please Enter password"; }
        }

        protected string PASSWORD_MISMATCH_ERROR_TEXT
        {
            get { return "Passwords do not match"; }
        }

        public override bool IsValidInput
        {
            get
            {
                if (_Text != null && _ConfirmPassword != null)
                {
                    // Trailing whitespace is dropped from both fields before they are compared, so
                    // "pass1234 " and "pass1234" count as equal.
                    mInputText = _Text.text.TrimEnd();
                    mConfirmPassword = _ConfirmPassword.text.TrimEnd();

                    // The mismatch check runs first, so its message is shown even when both
                    // entries would also fail the pattern.
                    if (!mInputText.Equals(mConfirmPassword))
                    {
                        if (_ErrorText != null)
                        {
                            _ErrorText.Fill(PASSWORD_MISMATCH_ERROR_TEXT);
                        }

                        return false;
                    }
                    else
                    {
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
                                // Two empty fields are equal, fail the pattern and get the
                                // no-input message.
                                _ErrorText.Fill(string.IsNullOrEmpty(mInputText) ? NO_INPUT_ERROR_TEXT : INVALID_INPUT_ERROR_TEXT);
                            }
                        }

                        return isValid;
                    }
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

        public override void Fill(string text)
        {
            if (_Text != null)
            {
                _Text.text = text;
                // Both fields receive the same text, so a filled value passes the equality check.
                _ConfirmPassword.text = text;
            }
        }
    }
}
