/*
 * Email validation field that gives ValidationField an anchored pattern (a local part, "@", then
 * dot-separated domain labels) and its two error messages.
 */
using System;

namespace LorreVia.Platform.UI
{
    [Serializable]
    public class EmailInputField : ValidationField
    {
        private static string EMAIL_REGEX = @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z";

        protected override string REGEX
        {
            get
            {
                return EMAIL_REGEX;
            }
        }

        protected override string INVALID_INPUT_ERROR_TEXT
        {
            get { return "Please Enter Valid Email Id"; }
        }

        protected override string NO_INPUT_ERROR_TEXT
        {
            get { return "Please Enter Email Id"; }
        }
    }
}
