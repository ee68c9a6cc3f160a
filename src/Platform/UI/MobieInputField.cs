/*
 * Mobile number validation field for ValidationField. It accepts three forms: ten digits; "+", two
 * digits, whitespace and ten digits; or digits grouped 3-4-4 with hyphens, such as
 * "123-4567-8901".
 */
using System;

namespace LorreVia.Platform.UI
{
    [Serializable]
    public class MobieInputField : ValidationField
    {
        private static string MOBILE_REGEX = @"(^[0-9]{10}$)|(^\+[0-9]{2}\s+[0-9]{2}[0-9]{8}$)|(^[0-9]{3}-[0-9]{4}-[0-9]{4}$)";

        protected override string REGEX
        {
            get
            {
                return MOBILE_REGEX;
            }
        }

        protected override string INVALID_INPUT_ERROR_TEXT
        {
            get { return "Please Enter Valid Mobile No"; }
        }

        protected override string NO_INPUT_ERROR_TEXT
        {
            get { return "Please Enter Mobile No"; }
        }

    }
}
