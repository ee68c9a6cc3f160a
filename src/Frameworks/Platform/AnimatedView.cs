using UnityEngine;

namespace LorreVia.Platform
{
    public abstract class AnimatedView : View
    {
        private const string DEACTIVATE_TRIGGER = "Disable";

        public Animator _Animator;

        private View mViewToActivate;

        public override void DeActivate(View viewToActivate = null, object viewData = null)
        {
            if (_Animator == null)
            {
                base.DeActivate(viewToActivate);
            }
            else
            {
                mViewToActivate = viewToActivate;
                _Animator.SetTrigger(DEACTIVATE_TRIGGER);
            }
        }

        public void OnDisableAnimationCompleted()
        {
            base.DeActivate(mViewToActivate);
        }
    }
}
