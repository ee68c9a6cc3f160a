/*
 * Stores items under composite category keys made by joining category names with '|', and finds
 * them by any single category. Add builds one key from all given categories, and GetData splits
 * every stored key and merges the matching lists. The non-generic class offers the same join as a
 * helper.
 */
namespace LorreVia.Utils.Dictionary
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class MultiCategoryDictionary
    {
        /// <summary>
        /// 生成多类别字符串，每一个类别用‘|’符号连接
        /// </summary>
        /// <param name="categories">类别列表</param>
        /// <returns>连接的类别字符串</returns>
        public static string GenerateCategoryString(params string[] categories)
        {
            // The branches avoid Aggregate on an empty array, which throws; for example
            // ("a","b","c") gives "a|b|c", one name comes back unchanged and no names give an
            // empty string.
            if (categories.Length > 1)
            {
                return categories.Aggregate((c1, c2) => c1 + "|" + c2);
            }
            else if (categories.Length == 1)
            {
                return categories[0];
            }
            else
                return string.Empty;
        }
    }

    /// <summary>
    /// 同一个数据可以拥有多个类目
    /// 
    /// 用法：
    /// 如果在一个类别中添加下数据对象的话可以使用：Add(your data object,your category)
    /// 如果同时在多个类别中添加下数据对象的话可以使用：Add(your data object,your multi categories)
    /// 如果当前类别不存在数据对象数组的话，它会先创建一个新的数组，否则把数据对象直接添加到数组中。
    /// 
    /// 查询数据：
    /// GetData(your category)方法用来返回指定类别的数据对象列表（如果有的话）。
    /// 
    /// 删除数据：
    /// Remove(your data object);
    /// </summary>
    /// <typeparam name="DataType"></typeparam>
    public class MultiCategoryDictionary<DataType>
    {
        /// <summary>
        /// 数据字典类对象
        /// </summary>
        Dictionary<string, List<DataType>> mDataCollection = null;

        #region + 构造函数 + MultiCategoryDictionary() +

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public MultiCategoryDictionary()
        {
            // The dictionary is created here, so the null checks in Count and Clear never fire
            // after construction.
            mDataCollection = new Dictionary<string, List<DataType>>();
        }

        #endregion
        #region + 属性 Count 返回类型数量 +

        /// <summary>
        /// 返回类别数量 (如果有的话).
        /// </summary>
        public int Count
        {
            get
            {
                // Counts distinct category keys, not items.
                if (mDataCollection == null) return 0;
                else return mDataCollection.Count;
            }
        }

        #endregion

        #region + 添加一个数据 +

        /// <summary>
        /// 添加指定的类别
        /// </summary>
        /// <param name="item">数据项</param>
        /// <param name="category">类别列表</param>
        /// <returns>True 表示添加成功，
        /// 如果指定的category已经存在，
        /// 或者category列表为空，
        /// 或者数据项已经为空，
        /// 或数据项已经存在，
        /// 则返回false.</returns>
        public bool Add(DataType item, params string[] category)
        {
            if (category == null || category.Length == 0) return false;
            // Order matters: ("a","b") and ("b","a") become the different keys "a|b" and "b|a",
            // and a name that contains '|' acts like several names. The duplicate check below is
            // per key, so one item can sit under several keys.
            String scategory = category.Aggregate((c1, c2) => c1 + "|" + c2);

            List<DataType> tempDatas;

            if (mDataCollection.TryGetValue(scategory, out tempDatas))
            {
                // Contains uses the item type's default equality.
                if (!tempDatas.Contains(item))
                {
                    tempDatas.Add(item);
                    return true;
                }
                else
                    return false;
            }
            else
            {
                tempDatas = new List<DataType>();

                tempDatas.Add(item);

                mDataCollection.Add(scategory, tempDatas);

                //完成
                return true;
            }
        }

        #endregion

        #region + 按数据项删除 +

        /// <summary>
        /// 移除指定的数据项
        /// </summary>
        /// <param name="item">一个数据项.</param>
        /// <returns>如果移除成功，则返回True</returns>
        public bool Remove(DataType item)
        {
            // Count runs the predicate on every entry, so the item is removed once from each list
            // that holds it, and true means at least one list changed. Emptied lists stay, so
            // Count does not drop.
            return mDataCollection.Count(x => x.Value.Remove(item)) > 0;
        }

        #endregion

        #region + 根据key获取列表项 +

        /// <summary>
        /// 根据给定的类别返回数据项。
        /// 如果没有找到，则返回null.
        /// </summary>
        /// <param name="category">类别</param>
        /// <returns>数据项，如果没找到，则返回null.</returns>
        public List<DataType> GetData(string category)
        {
            List<DataType> datas = null;
            for (int i = 0; i < mDataCollection.Count; i++)
            {
                // For example, with keys "a|b" and "b|c", GetData("b") matches both and unions
                // their lists, dropping duplicates; with no match the result stays null rather
                // than an empty list.
                if (mDataCollection.ElementAt(i).Key.Split('|').Contains(category))
                {
                    datas = (datas ?? new List<DataType>()).Union(mDataCollection.ElementAt(i).Value).ToList();
                }
            }
            return datas;
        }

        #endregion

        #region + 判断某个数据项是否存在 +

        /// <summary>
        /// 确定是否存在这个类别里指定的数据项.
        /// </summary>
        /// <param name="item">一个数据项.</param>
        /// <returns>存在为True，不存在为false.</returns>
        public bool ContainsValue(DataType item)
        {
            // True if any list under any key holds the item.
            return mDataCollection.Any(x => x.Value.Contains(item));
        }

        #endregion
        #region + 清空数据集合 +

        /// <summary>
        /// 清空数据集合
        /// </summary>
        public void Clear()
        {
            if (mDataCollection != null)
            {
                mDataCollection.Clear();
            }
        }

        #endregion

    }
}
