/*
 * Two keyed priority collections, one generic and one with int keys and object items. Each keeps a
 * key-to-item dictionary and a SortedDictionary from priority to the list of keys at that
 * priority, both created on the first Add. Every add and remove updates the two together, so a key
 * is in the item dictionary exactly when it sits in one priority list. SortedDictionary enumerates
 * priorities in ascending order, so the "high" getters take the smallest priority number and the
 * "low" getters take the largest. Within one priority, keys keep the order in which they were
 * added or moved.
 */
namespace LorreVia.Utils.Queue
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Priority Queue
    /// 
    /// 并不严格的符合队列的定义，因为插入和删除操作也是可以随意选择指定位置或者优先级值进行。
    /// 
    /// 主要想实现的一个特性是可以根据某种特征或者关键字迅速的查找并返回相应的数据对象，可以根据优先级的高低来获取相应数据对象，
    /// 或者根据特定key来获取单个数据对象（或多个相同优先级的数据对象）。
    /// 另外，支持key的不重复性（但不限制相同优先级的key）以及自动排序（根据优先级）。
    /// 
    /// 如果读者有merge sort in place的算法的话，可以考虑把对聚数据的排序放在插入的过程中（而不需要缓存机制）。
    /// </summary>
    public class PriorityQueue<DataType, Key>
    {

        #region +默认的构造函数 + PriorityQueue() +
        
        /// <summary>
        /// Sets the priority used when Add gets no explicit one.
        /// </summary>
        public PriorityQueue(int DefaultPriority)
        {
            mDefaultPriority = DefaultPriority;
        }

        /// <summary>
        /// The default priority stays 0.
        /// </summary>
        public PriorityQueue()
        {

        }

        #endregion

        #region + 索引器，用来获取 Key 对应的 Item +

        /// <summary>
        /// Throws for a missing key, and also before the first Add, because the dictionary is still
        /// null then.
        /// </summary>
        public DataType this[Key key]
        {
            get { return mKeyDataCollection[key]; }
        }

        #endregion

        #region +实例的具体操作 + EnQueue(T) + DeQueue() + [key!={null|int.MaxValue}数据插入] +

        /// <summary>
        /// 把指定的值加入这个队列。
        /// </summary>
        /// <param name="data">要添加到队列中的值。</param>
        /// <param name="key">Key，用于查找对应的数据。</param>
        public bool Add(Key key, DataType item, int priority = int.MinValue)
        {
            #region 添加数据部分

            // Created lazily on the first Add. The int.MinValue default marks "no priority" and is
            // swapped for mDefaultPriority, so int.MinValue itself can never be stored as a
            // priority.
            if (mKeyDataCollection == null) mKeyDataCollection = new Dictionary<Key, DataType>();

            //如果设置了默认优先级，则不按照ID添加，按默认优先级添加
            if (priority == int.MinValue) priority = mDefaultPriority;

            // A duplicate key returns false before the priority index is touched, so both
            // collections stay in step.
            if (!mKeyDataCollection.ContainsKey(key))
                mKeyDataCollection.Add(key, item);
            else
                return false;

            #endregion


            AddPriorityCollection(priority, key);

            return true;
        }

        /// <summary>
        /// 添加到优先级的数据Key集合
        /// </summary>
        void AddPriorityCollection(int priority, Key key)
        {
            #region 添加优先级部分

            // Appends the key to the end of its priority's list, creating the list when the
            // priority is new. It does not look for the key under other priorities, so
            // UpdatePriority removes it first.
            if (mPriorityKeyCollection == null) mPriorityKeyCollection = new SortedDictionary<int, List<Key>>();

            if (mPriorityKeyCollection.ContainsKey(priority))
            {
                if (mPriorityKeyCollection[priority] == null)
                    mPriorityKeyCollection[priority] = new List<Key>();
                mPriorityKeyCollection[priority].Add(key);
            }
            else
                mPriorityKeyCollection.Add(priority, new List<Key>() { key });

            #endregion
        }

        /// <summary>
        /// 返回具有最高优先级的数据项。
        /// </summary>
        /// <returns>具有最高优先级的数据项。
        /// 如果此队列为空，则为类型 T 的默认值。</returns>
        public DataType GetHighPriorityItem()
        {
            // Lists are dropped when they become empty, so whenever a priority is left, the search
            // below finds one.
            if (mKeyDataCollection == null || mPriorityKeyCollection == null || mPriorityKeyCollection.Count == 0) return default(DataType);

            // Takes the first non-empty list in ascending order, then its oldest key; for example,
            // after Add("a",x,5), Add("b",y,1), Add("c",z,1) this returns y.
            Key key = mPriorityKeyCollection.Where(x => x.Value != null && x.Value.Count > 0).First().Value.First();

            //如果Key存在，则返回对应的数据项
            DataType t = default(DataType);
            //如果key存在，则返回对应的数据
            if (mKeyDataCollection.TryGetValue(key, out t))
            {
                return t;
            }
            return default(DataType);
        }

        /// <summary>
        /// 返回最高优先级的数据项。数据项为数组的形式。
        /// </summary>
        /// <returns>具有最高优先级的数据项。
        /// 如果此队列为空，则为类型 T 的默认值。</returns>
        public DataType[] GetHighPriorityItems()
        {
            if (mKeyDataCollection == null || mPriorityKeyCollection == null || mPriorityKeyCollection.Count == 0) return null;

            // Returns every item of the smallest priority in list order; the same example gives
            // [y, z].
            int Priority = mPriorityKeyCollection.Where(x => x.Value != null && x.Value.Count > 0).First().Key;

            return GetAllItemsOf(Priority);
        }

        /// <summary>
        /// 返回具有最低优先级的数据项。
        /// </summary>
        /// <returns>具有最低优先级的数据项。
        /// 如果此队列为空，则为类型 T 的默认值。</returns>
        public DataType GetLowPriorityItem()
        {
            if (mKeyDataCollection == null || mPriorityKeyCollection == null || mPriorityKeyCollection.Count == 0) return default(DataType);

            // Takes the largest priority but still the first key in its list; the example above
            // gives x.
            Key key = mPriorityKeyCollection.Where(x => x.Value != null && x.Value.Count > 0).Last().Value.First();


            //如果key存在，则返回对应的数据
            DataType t = default(DataType);
            //如果Key存在，则返回对应的数据项
            if (mKeyDataCollection.TryGetValue(key, out t))
            {
                return t;
            }

            return default(DataType);

        }

        /// <summary>
        /// 返回最低优先级的数据项。数据项为数组的形式。
        /// </summary>
        /// <returns>具有最高优先级的数据项。
        /// 如果此队列为空，则为类型 T 的默认值。</returns>
        public DataType[] GetLowPriorityItems()
        {
            if (mKeyDataCollection == null || mPriorityKeyCollection == null || mPriorityKeyCollection.Count == 0) return null;

            int Priority = mPriorityKeyCollection.Where(x => x.Value != null && x.Value.Count > 0).Last().Key;

            return GetAllItemsOf(Priority);

        }

        /// <summary>
        /// 通过优先级获取这个队列中相同的所有值
        /// </summary>
        /// <param name="Priority">查找的优先级</param>
        /// <returns></returns>
        public DataType[] GetAllItemsOf(int Priority)
        {
            if (mKeyDataCollection == null || mPriorityKeyCollection == null) return null;

            // Items are looked up in list order. A priority with no list throws
            // KeyNotFoundException, and null comes only before the first Add.
            DataType[] datas = mPriorityKeyCollection[Priority].Select(x => mKeyDataCollection[x]).ToArray();

            return datas;
        }


        /// <summary>
        /// 删除根据优先级加入到队列中的key对应的数据项
        /// </summary>
        /// <param name="key">进入队列时的数据key</param>
        public bool Remove(Key key)
        {
            // False before the first Add or when the key is unknown.
            if (mKeyDataCollection == null || mPriorityKeyCollection == null) return false;

            //1.根据 Key 删除一个数据项
            if (mKeyDataCollection.ContainsKey(key))
            {
                // The item goes first, then its key is taken out of the priority index.
                mKeyDataCollection.Remove(key);
                return RemovePriority(key);
            }
            else
                return false;
        }

        /// <summary>
        /// 移除优先级
        /// </summary>
        bool RemovePriority(Key key)
        {
            //2.从Key的集合中移除
            KeyValuePair<int, List<Key>> entry = mPriorityKeyCollection.FirstOrDefault(x => x.Value.Contains(key));
            // When the key is in no list, FirstOrDefault yields a default pair whose Key is 0, so
            // the test below checks Value instead, since 0 is a valid priority.
            int kpriority = entry.Key;

            if (entry.Value != null)
            {
                //更新数据
                List<Key> list = mPriorityKeyCollection[kpriority];
                list.Remove(key);

                // An emptied list is removed, which keeps the getters from landing on an empty
                // priority.
                if (list != null && list.Count > 0)
                    mPriorityKeyCollection[kpriority] = list;
                else
                    mPriorityKeyCollection.Remove(kpriority);

                return true;
            }
            else
                return false;


        }

        /// <summary>
        /// 删除具有指定优先级的所有项。
        /// </summary>
        /// <param name="Priority">指定的优先级</param>
        /// <returns>True . 如果已成功找到并删除指定的优先级; 否则，为 false。
        /// 如果在这里中没有找到该优先级，那么该方法也返回 false。</returns>
        public bool RemoveAllItemsOf(int Priority)
        {
            if (mKeyDataCollection == null || mPriorityKeyCollection == null) return false;


            if (mPriorityKeyCollection.ContainsKey(Priority))
            {
                // Every key at that priority leaves the item dictionary before the list itself
                // goes; an unknown priority returns false.
                foreach (Key key in mPriorityKeyCollection[Priority])
                {
                    mKeyDataCollection.Remove(key);
                }

                mPriorityKeyCollection.Remove(Priority);

                return true;
            }
            else
                return false;
        }

        #endregion

        #region + 属性 Count 为数据项的数量 +

        /// <summary>
        /// 获取此队列中的数据项数量。
        /// </summary>
        /// <returns>此队列中的数据项数量。</returns>
        public int Count
        {
            get
            {
                // Counts items, not priorities.
                if (mKeyDataCollection == null) return 0;
                else
                    return mKeyDataCollection.Count;
            }
        }

        /// <summary>
        /// 判断这个队列中是否存在指定的key
        /// </summary>
        /// <param name="key">指定的用于查找的key</param>
        /// <returns></returns>
        public bool ContainsKey(Key key)
        {
            // Checks the item dictionary only, which holds the same keys as the priority lists.
            if (mKeyDataCollection == null || mKeyDataCollection.Count == 0) return false;
            else return mKeyDataCollection.ContainsKey(key);
        }

        /// <summary>
        /// 更新优先级。
        /// 根据Key将对应的数据项移动到新的优先级集合中。
        /// </summary>
        /// <param name="newPriority">新的优先级</param>
        /// <param name="key">数据项的唯一id</param>
        public bool UpdatePriority(int newPriority, Key key)
        {
            // Only keys found in the index move. The key is appended after the others at the new
            // priority even when that equals the old one, so moving y from 1 to 1 puts it after z.
            if (mPriorityKeyCollection != null && RemovePriority(key))
            {
                AddPriorityCollection(newPriority, key);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 清空优先级队列里的数据
        /// </summary>
        public void Clear()
        {
            // Empties both collections but keeps them allocated.
            if (mKeyDataCollection != null)
            {
                mKeyDataCollection.Clear();
            }
            if (mPriorityKeyCollection != null)
            {
                mPriorityKeyCollection.Clear();
            }
        }

        /// <summary>
        /// 获取key集合
        /// </summary>
        public IEnumerable<Key> Keys
        {
            get
            {
                // Deferred: keys are read while the caller enumerates, and nothing is yielded
                // before the first Add.
                if (mKeyDataCollection == null) yield break;
                foreach (var k in mKeyDataCollection.Keys)
                {
                    yield return k;
                }
            }
        }

        #endregion
        #region + 优先级队列数据成员 +

        /// <summary>
        /// 基于排序字典的优先级1-N（N为无限）集合。
        /// 可以通过Key快速检索到上一级保存的具有某一相同优先级的CollectionKey - item
        /// </summary>
        SortedDictionary<int, List<Key>> mPriorityKeyCollection = null;

        /// <summary>
        /// 数据集合。
        /// 可以通过Key快速检索到这个Key对应的唯一的数据项。
        /// </summary>
        Dictionary<Key, DataType> mKeyDataCollection = null;

        /// <summary>
        /// 默认的优先级
        /// </summary>
        int mDefaultPriority = 0;

        #endregion

    }

    /// <summary>
    /// 简化版Queue ，默认类型为 int key值
    /// </summary>
    public class PriorityQueue
    {

        #region +默认的构造函数 + PriorityQueue() +

        /// <summary>
        /// Same role as in the generic queue: used when Add gets the -1 marker.
        /// </summary>
        public PriorityQueue(int DefaultPriority)
        {
            mDefaultPriority = DefaultPriority;
        }

        public PriorityQueue()
        {

        }

        #endregion

        #region + 索引器，用来获取 IntKey 对应的 Item +

        /// <summary>
        /// Throws for a missing key, and also before the first Add.
        /// </summary>
        public object this[int Key]
        {
            get { return mKeyDataCollection[Key]; }
        }

        #endregion

        #region +实例的具体操作 + EnQueue(T) + DeQueue() + [key!={null|int.MaxValue}数据插入] +

        /// <summary>
        /// 把指定的值加入这个队列。
        /// </summary>
        /// <param name="key">要添加到队列中的值。</param>
        /// <param name="item">IntKey，用于查找对应的数据。</param>
        public bool Add(int key, object item, int priority = -1)
        {
            #region 添加数据部分

            // Here -1 is the "no priority" marker, so -1 cannot be stored as a priority, unlike in
            // the generic queue where it can.
            if (mKeyDataCollection == null) mKeyDataCollection = new Dictionary<int, object>();

            //如果设置了默认优先级，则不按照ID添加，按默认优先级添加
            if (priority == -1) priority = mDefaultPriority;

            if (!mKeyDataCollection.ContainsKey(key))
                mKeyDataCollection.Add(key, item);
            else
                return false;

            #endregion


            AddPriorityCollection(priority, key);
            return true;
        }

        /// <summary>
        /// 添加到优先级的数据Key集合
        /// </summary>
        void AddPriorityCollection(int priority, int key)
        {
            #region 添加优先级部分

            // Same append-at-end rule as the generic AddPriorityCollection.
            if (mPriorityKeyCollection == null) mPriorityKeyCollection = new SortedDictionary<int, List<int>>();

            if (mPriorityKeyCollection.ContainsKey(priority))
            {
                if (mPriorityKeyCollection[priority] == null)
                    mPriorityKeyCollection[priority] = new List<int>();
                mPriorityKeyCollection[priority].Add(key);
            }
            else
                mPriorityKeyCollection.Add(priority, new List<int>() { key });

            #endregion
        }

        /// <summary>
        /// 返回具有最高优先级的数据项。
        /// </summary>
        /// <returns>具有最高优先级的数据项。
        /// 如果此队列为空，则为类型 T 的默认值。</returns>
        public object GetHighPriorityItem()
        {
            // With nothing queued, key stays 0 and the lookup below finds nothing, so null is
            // returned.
            if (mKeyDataCollection == null || mPriorityKeyCollection == null) return null;

            int key = 0;

            foreach (KeyValuePair<int, List<int>> kvp in mPriorityKeyCollection)
            {
                if (kvp.Value.Count > 0)
                {
                    // The inner break takes the oldest key of the first non-empty list, and the
                    // outer break stops there, giving the smallest priority.
                    foreach (int key1 in kvp.Value)
                    {
                        key = key1;
                        break;
                    }
                    break;
                }
            }

            // Checking ContainsKey first makes an empty queue give null rather than throw.
            if (mKeyDataCollection.ContainsKey(key))
                return mKeyDataCollection[key];
            else
                return null;
        }

        /// <summary>
        /// 返回最高优先级的数据项。数据项为数组的形式。
        /// </summary>
        /// <returns>具有最高优先级的数据项。
        /// 如果此队列为空，则为类型 T 的默认值。</returns>
        public object[] GetHighPriorityItems()
        {
            // The Count check matters because an empty index would leave Priority at 0, and
            // GetAllItemsOf would then throw.
            if (mKeyDataCollection == null || mPriorityKeyCollection == null || mPriorityKeyCollection.Count == 0) return null;

            int Priority = 0;

            foreach (KeyValuePair<int, List<int>> kvp in mPriorityKeyCollection)
            {
                if (kvp.Value.Count > 0)
                {
                    Priority = kvp.Key;
                    break;
                }
            }
            return GetAllItemsOf(Priority);
        }

        /// <summary>
        /// 返回具有最低优先级的数据项。
        /// </summary>
        /// <returns>具有最低优先级的数据项。
        /// 如果此队列为空，则为类型 T 的默认值。</returns>
        public object GetLowPriorityItem()
        {
            if (mKeyDataCollection == null || mPriorityKeyCollection == null) return null;

            int key = 0;

            // Walks every list and keeps the last key of each non-empty one, so it ends on the
            // newest key of the largest priority; for example, keys [7, 9] at priority 5 return
            // item 9, where the generic queue would return item 7.
            foreach (KeyValuePair<int, List<int>> kvp in mPriorityKeyCollection)
            {
                if (kvp.Value.Count > 0)
                {
                    int n = kvp.Value.Count - 1;
                    // Runs once: the break just reads index n.
                    for (; n >= 0; )
                    {
                        key = kvp.Value[n];
                        break;
                    }
                }
            }

            if (mKeyDataCollection.ContainsKey(key))
                return mKeyDataCollection[key];
            else
                return null;
        }

        /// <summary>
        /// 返回最低优先级的数据项。数据项为数组的形式。
        /// </summary>
        /// <returns>具有最高优先级的数据项。
        /// 如果此队列为空，则为类型 T 的默认值。</returns>
        public object[] GetLowPriorityItems()
        {
            if (mKeyDataCollection == null || mPriorityKeyCollection == null || mPriorityKeyCollection.Count == 0) return null;

            int Priority = 0;
            foreach (KeyValuePair<int, List<int>> kvp in mPriorityKeyCollection)
            {
                // There is no break, so the last non-empty list in ascending order, the largest
                // priority, wins.
                if (kvp.Value.Count > 0)
                {
                    Priority = kvp.Key;
                }
            }
            return GetAllItemsOf(Priority);

        }

        /// <summary>
        /// 通过优先级获取这个队列中相同的所有值
        /// </summary>
        /// <param name="Priority">查找的优先级</param>
        /// <returns></returns>
        public object[] GetAllItemsOf(int Priority)
        {
            if (mKeyDataCollection == null || mPriorityKeyCollection == null) return null;

            // Copies items in list order; an absent priority throws KeyNotFoundException.
            object[] datas = new object[mPriorityKeyCollection[Priority].Count];
            for (int i = 0; i < mPriorityKeyCollection[Priority].Count; i++)
            {
                datas[i] = mKeyDataCollection[mPriorityKeyCollection[Priority][i]];
            }

            return datas;
        }


        /// <summary>
        /// 删除根据优先级加入到队列中的key对应的数据项
        /// </summary>
        /// <param name="key">进入队列时的数据key</param>
        public bool Remove(int key)
        {
            if (mKeyDataCollection == null || mPriorityKeyCollection == null) return false;

            //1.根据 Key 删除一个数据项
            if (mKeyDataCollection.ContainsKey(key))
            {
                mKeyDataCollection.Remove(key);
                // The item goes first, then its key leaves the priority index.
                return RemovePriority(key);
            }
            else
                return false;
        }

        /// <summary>
        /// 移除优先级
        /// </summary>
        bool RemovePriority(int key)
        {
            //2.从Key的集合中移除
            int kpriority = 0;
            // The found flag, not kpriority, decides success, because 0 is a valid priority.
            bool found = false;
            foreach (KeyValuePair<int, List<int>> kvp in mPriorityKeyCollection)
            {
                if (kvp.Value.Contains(key))
                {
                    kpriority = kvp.Key;
                    found = true;
                    break;
                }
            }
            if (found)
            {
                //更新数据
                List<int> list = mPriorityKeyCollection[kpriority];
                list.Remove(key);

                // Emptied lists are dropped, as in the generic version.
                if (list != null && list.Count > 0)
                    mPriorityKeyCollection[kpriority] = list;
                else
                    mPriorityKeyCollection.Remove(kpriority);

                return true;
            }
            else
                return false;


        }

        /// <summary>
        /// 删除具有指定优先级的所有项。
        /// </summary>
        /// <param name="Priority">指定的优先级</param>
        /// <returns>True . 如果已成功找到并删除指定的优先级; 否则，为 false。
        /// 如果在这里中没有找到该优先级，那么该方法也返回 false。</returns>
        public bool RemoveAllItemsOf(int Priority)
        {
            if (mKeyDataCollection == null || mPriorityKeyCollection == null) return false;


            if (mPriorityKeyCollection.ContainsKey(Priority))
            {
                // Removes each item at that priority, then the list; an unknown priority returns
                // false.
                foreach (int key in mPriorityKeyCollection[Priority])
                {
                    mKeyDataCollection.Remove(key);
                }

                mPriorityKeyCollection.Remove(Priority);

                return true;
            }
            else
                return false;
        }

        #endregion

        #region + 属性 Count 为数据项的数量 +

        /// <summary>
        /// 获取此队列中的数据项数量。
        /// </summary>
        /// <returns>此队列中的数据项数量。</returns>
        public int Count
        {
            get
            {
                // Counts items, not priorities.
                if (mKeyDataCollection == null) return 0;
                else
                    return mKeyDataCollection.Count;
            }
        }

        /// <summary>
        /// 判断这个队列中是否存在指定的IntKey
        /// </summary>
        /// <param name="IntKey">指定的用于查找的IntKey</param>
        /// <returns></returns>
        public bool ContainsKey(int key)
        {
            if (mKeyDataCollection == null || mKeyDataCollection.Count == 0) return false;
            else return mKeyDataCollection.ContainsKey(key);
        }

        /// <summary>
        /// 更新优先级。
        /// 根据IntKey将对应的数据项移动到新的优先级集合中。
        /// </summary>
        /// <param name="newPriority">新的优先级</param>
        /// <param name="key">数据项的唯一id</param>
        public bool UpdatePriority(int newPriority, int key)
        {
            // Moves the key to the end of the new priority's list; returns false when the key is
            // in no list.
            if (mPriorityKeyCollection != null && RemovePriority(key))
            {
                AddPriorityCollection(newPriority, key);
                return true;
            }
            else
                return false;
        }

        #endregion
        #region + 优先级队列数据成员 +

        /// <summary>
        /// 基于排序字典的优先级1-N（N为无限）集合。
        /// 可以通过Key快速检索到上一级保存的具有某一相同优先级的CollectionKey - item
        /// </summary>
        SortedDictionary<int, List<int>> mPriorityKeyCollection = null;

        /// <summary>
        /// 数据集合。
        /// 可以通过Key快速检索到这个Key对应的唯一的数据项。
        /// </summary>
        Dictionary<int, object> mKeyDataCollection = null;

        /// <summary>
        /// 默认的优先级
        /// </summary>
        int mDefaultPriority = 0;

        #endregion
    }
}
