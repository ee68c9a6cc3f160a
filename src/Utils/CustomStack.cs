/*
 * Keeps handlers keyed by an integer id, each with a layer and an active flag; the active entry on
 * the highest layer is the top and is the only one marked visible. EnableHandler adds or
 * reactivates an entry, DisableHandler clears its flag, and Pop or RemoveHandler drop entries.
 * After adding, reactivating or removing, SortCollection rebuilds the dictionary in layer order
 * and sets IsVisible on every entry, so each callback learns whether it is now the top.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LorreVia.Utils
{
    /// <summary>
    /// This is custom Stack to Add layer and make handler visible/invisible
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CustomStack<T>
    {
        /// <summary>
        /// Receives an entry's new visibility and its current active flag each time SortCollection
        /// assigns IsVisible.
        /// </summary>
        public delegate void OnStateChanged(bool isVisible, bool isActive);

        /// <summary>
        /// Count of Active displays
        /// </summary>
        public int Count
        {
            get
            {
                // Counts only entries whose active flag is set, so disabled entries still stored
                // are excluded.
                if (mCollection != null && mCollection.Count > 0)
                {
                    return mCollection.Where(x => x.Value != null && x.Value.IsActive).Count();
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Keyed by instance id; after each re-sort it is enumerated in layer order, and the last
        /// active entry is the top.
        /// </summary>
        private Dictionary<int, StackItem> mCollection;
        private readonly object mLockObject;

        public CustomStack()
        {
            mLockObject = new object();
            mCollection = new Dictionary<int, StackItem>();
        }

        /// <summary>
        /// To Add Custom Elemnt to Stack
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private void Push(int key, T data, int layer, OnStateChanged stateChangeCB, bool isActive = true)
        {
            if (mCollection == null)
            {
                mCollection = new Dictionary<int, StackItem>();
            }
            StackItem item = null;
            // An id already present only has its active flag updated; the data, layer and callback
            // passed here are not applied.
            if (mCollection.TryGetValue(key, out item))
            {
                item.IsActive = isActive;
            }
            else
            {
                mCollection.Add(key, new StackItem() { Handler = data, IsActive = isActive, Layer = layer, OnStateChange = stateChangeCB });
            }
            BDUtils.Log("[CStack] Push Count : " + mCollection.Count, 0);
            SortCollection();
        }

        /// <summary>
        /// To pop the custom Stack Element
        /// </summary>
        /// <returns></returns>
        public T Pop()
        {
            lock (mLockObject)
            {
                // When no entry is active, the default pair has a null Value, nothing is removed
                // and default(T) is returned.
                var popped = GetLastActiveItem();
                T handler = default(T);

                if (popped.Value != null)
                {
                    mCollection.Remove(popped.Key);
                    BDUtils.Log("[CStack] Pop Count : " + mCollection.Count,0);
                    handler = popped.Value.Handler;
                }
                SortCollection();
                return handler;
            }
        }

        public T Peek()
        {
            var lastItem = GetLastActiveItem();
            if (lastItem.Value != null)
            {
                return lastItem.Value.Handler;
            }
            return default(T);
        }

        public void DisableHandler(int instanceId)
        {
            lock (mLockObject)
            {
                if (mCollection != null)
                {
                    StackItem item = null;
                    if (mCollection.TryGetValue(instanceId, out item))
                    {
                        // Only the flag changes; no callback fires and visibility stays as it was
                        // until a later call re-sorts.
                        item.IsActive = false;
                    }
                }
            }
        }

        public void EnableHandler(int instanceId, T data, int layer, OnStateChanged stateChangeCB)
        {
            lock (mLockObject)
            {
                StackItem item = null;
                if (mCollection != null && mCollection.TryGetValue(instanceId, out item))
                {
                    item.IsActive = true;
                    SortCollection();
                }
                else
                {
                    // New ids go through Push, which stores the entry as active and re-sorts.
                    Push(instanceId, data, layer, stateChangeCB);
                }
            }
        }

        public bool RemoveHandler(int instanceId)
        {
            lock (mLockObject)
            {
                if (mCollection != null)
                {
                    // Returns false when the id was not present; the collection is re-sorted
                    // either way.
                    var removed = mCollection.Remove(instanceId);
                    SortCollection();
                    return removed;
                }

            }
            return false;
        }

        private void SortCollection()
        {
            lock (mLockObject)
            {
                // OrderBy is stable, so equal layers keep their earlier order. Example: A layer 1,
                // B layer 2, C layer 1 added in that order give A, C, B; B is top, and if B is
                // disabled, C becomes top.
                if (mCollection != null)
                    mCollection = mCollection.OrderBy(x => x.Value.Layer).ToDictionary(x => x.Key, x => x.Value);

                StackItem top = GetLastActiveItem().Value;
                foreach (var item in mCollection)
                {
                    // Every entry's setter runs here, so each callback fires on every re-sort,
                    // even when its visibility did not change.
                    item.Value.IsVisible = item.Value == top;
                }
            }
        }

        private KeyValuePair<int, StackItem> GetLastActiveItem()
        {
            lock (mLockObject)
            {
                if (mCollection != null && mCollection.Count > 0)
                {
                    // Inactive entries are skipped, so a disabled entry on a higher layer does not
                    // hide those below it.
                    return mCollection.LastOrDefault(x => x.Value != null && x.Value.IsActive);
                }
            }
            return default(KeyValuePair<int, StackItem>);
        }

        public class StackItem
        {
            public T Handler;
            public int Layer;
            public OnStateChanged OnStateChange;

            private bool mIsActive;

            private bool mIsVisible;

            public bool IsVisible
            {
                get
                {
                    return mIsVisible;
                }
                set
                {
                    mIsVisible = value;
                    if (OnStateChange != null)
                    {
                        OnStateChange(mIsVisible, mIsActive);
                    }
                }
            }

            public bool IsActive
            {
                get
                {
                    return mIsActive;
                }
                // Setting this raises no callback; only IsVisible does.
                set
                {
                    mIsActive = value;
                }
            }

            public StackItem()
            {

            }
        }
    } 
}
