using System;
using System.Collections;
using UnityEngine;

namespace LorreVia.MonoExtentions
{
    /// <summary>
    /// Coroutine that gives back a value: the first value of type T that the routine yields ends it.
    /// Yield on mCoroutine to wait for it.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Coroutine<T>
    {
        public Coroutine mCoroutine;

        public Exception Exception;

        protected bool mIsStopped = false;

        private T mValue;

        public T Value
        {
            get
            {
                // Rethrows whatever the routine threw. If the routine ended without yielding a T,
                // this is default(T).
                if (Exception != null)
                {
                    throw Exception;
                }
                return mValue;
            }
        }

        public Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            mCoroutine = owner.StartCoroutine(Run(routine));
        }

        /// <summary>
        /// Steps the routine by hand and passes other yields through to Unity, so WaitForSeconds
        /// and nested coroutines still work. It ends on the first T, on StopProcess, or when
        /// MoveNext throws.
        /// </summary>
        private IEnumerator Run(IEnumerator routine)
        {
            // The stop flag is checked before each step, so StopProcess takes effect at the next
            // resume, not at once.
            while (!mIsStopped && MoveNext(routine))
            {
                // A null Current never matches, so "yield return null" just waits a frame.
                if (routine.Current is T)
                {
                    mValue = (T)routine.Current;
                    yield break;
                }
                yield return routine.Current;
            }
        }

        private bool MoveNext(IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception e)
            {
                // Kept rather than rethrown inside the Unity coroutine, and surfaced to whoever
                // reads Value.
                Exception = e;
                return false;
            }
        }
    }

    /// <summary>
    /// Coroutine with a value that can be stopped.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Coroutine_Stop<T> : Coroutine<T>
    {
        public Coroutine_Stop(MonoBehaviour owner, IEnumerator routine) : base(owner, routine)
        {
        }

        public void StopProcess()
        {
            mIsStopped = true;
        }
    }

    public static class MonoBehaviourExtentions
    {
        public static Coroutine<T> StartCoroutine<T>(this MonoBehaviour owner, IEnumerator routine)
        {
            return new Coroutine<T>(owner, routine);
        }

        public static Coroutine_Stop<T> StartCoroutine_Stop<T>(this MonoBehaviour owner, IEnumerator routine)
        {
            return new Coroutine_Stop<T>(owner, routine);
        }
    }
}
