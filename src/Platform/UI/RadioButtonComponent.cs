/*
 * Button component whose highlight object is shown or hidden to mark it as the selected choice.
 */
using UnityEngine;

namespace LorreVia.Platform.UI
{
    public class RadioButtonComponent : SimpleButtonComponent
    {
        public GameObject _HighlightOject;

        public virtual void ComponentSelected(bool isSelected)
        {
            _HighlightOject.SetActive(isSelected);
        }    
    }
}
