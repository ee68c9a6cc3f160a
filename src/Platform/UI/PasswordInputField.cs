/*
 * Password validation field whose pattern only limits length. ValidationField trims trailing
 * whitespace before the match.
 */
using System;

namespace LorreVia.Platform.UI
{
    [Serializable]
    public class PasswordInputField : ValidationField
    {
        public string _MinChars = "6";
        public string _MaxChars = "12";

        private static string PASSWORD_REGEX = "";

        protected override string REGEX
        {
            get
            {
                // The defaults give ^.{6,12}$, meaning any 6 to 12 characters, so "pass word" (9
                // characters) passes and "abc" fails.
                return "^.{"+ _MinChars + "," + _MaxChars + "}$";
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


    }
}
