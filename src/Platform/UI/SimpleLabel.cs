/*
 * Wraps a UI Text that can be filled, cleared, shown or hidden; each method does nothing when no
 * Text is assigned. Showing and hiding act on the Text's GameObject, not on this component's.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LorreVia.Platform.UI
{
    [System.Serializable]
    public class SimpleLabel : MonoBehaviour
    {
        public Text _Text;

        public TextCasing _Casing;

        public virtual void Fill(string text)
        {
            if (_Text != null)
            {
                _Text.text = text;
            }
        }

        public virtual void Reset()
        {
            if (_Text != null)
            {
                _Text.text = string.Empty;
            }
        }

        public virtual void SetActive(bool active)
        {
            if (_Text != null)
            {
                _Text.gameObject.SetActive(active);
            }
        }
    }
}
