using UnityEngine;

namespace LorreVia.Utils
{
    /// <summary>
    /// Add this component to Camera to deactivate or activate components or objects after Camera being renderered.
    /// </summary>
    public class PostRenderNotifier : MonoBehaviour
    {
        [Header("Selects only the first component in any game object (i.e) Component Next to Transform component ")]
        public MonoBehaviour _BehaviourToActivate;

        private void OnPostRender()
        {
            if (_BehaviourToActivate != null && !_BehaviourToActivate.isActiveAndEnabled)
            {
                _BehaviourToActivate.enabled = true;
            }
            // Destroying itself makes this one-shot: the target is enabled after the first render
            // only, not after later renders.
            Destroy(this);
        }
    } 
} 
