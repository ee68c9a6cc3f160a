/*
 * Serializable pairing of an input field and a button for assignment in the inspector.
 */
using System;

using UnityEngine.UI;

namespace LorreVia.Platform.UI
{
    [Serializable]
    public class ButtonComponent
    {
        public SimpleInputField Text;
        public Button Button;
    }
}
