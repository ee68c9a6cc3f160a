/*
 * Hides a view either at once or after a disable animation. With an Animator assigned,
 * deactivation is deferred and its arguments are kept until OnDisableAnimationCompleted is invoked
 * from outside this class.
 */
using UnityEngine;

namespace LorreVia.Platform
{
    public abstract class AnimatedView : View
    {
        private const string DEACTIVATE_TRIGGER = "Disable";

        public Animator _Animator;

        private View mViewToActivate;

        private object mViewData;

        public override void DeActivate(View viewToActivate = null, object viewData = null)
        {
            if (_Animator == null)
            {
                base.DeActivate(viewToActivate, viewData);
            }
            else
            {
                // Stored so the completion callback can forward the same target view and data
                // later.
                mViewToActivate = viewToActivate;
                mViewData = viewData;
                _Animator.SetTrigger(DEACTIVATE_TRIGGER);
            }
        }

        public void OnDisableAnimationCompleted()
        {
            base.DeActivate(mViewToActivate, mViewData);
        }
    }
}
