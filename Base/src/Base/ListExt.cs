/*
 * Extension helpers for lists and dictionaries: in-place de-duplication and shuffling, random
 * picks, JSON round-tripping of lists, null-tolerant dictionary lookup and a readable dictionary
 * dump. The random helpers all draw from one shared Random through NextRand, which locks it, so
 * they can be called from several threads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

namespace Base
{
    public static class ListExt
    {
        /// <summary>
        /// Random is not thread-safe, so every draw goes through NextRand, which locks on this
        /// instance.
        /// </summary>
        static readonly Random random = new Random();

        static int NextRand(int max)
        {
            lock (random)
                return random.Next(max);
        }

        /// <summary>
        /// 原地去重，保留首次出现的元素及顺序；key 为空时按元素本身比较
        /// </summary>
        public static void UnDuplicate<T>(this List<T> list, Func<T, object> key = null)
        {
            if (list == null)
                return;
            // Keys go into a HashSet<object>, so value types are boxed and compared by
            // Equals/GetHashCode, and a null key is kept once like any other; e.g. [3,1,3,2,1]
            // becomes [3,1,2].
            var seen = new HashSet<object>();
            var result = new List<T>();
            foreach (var item in list)
            {
                object k = key == null ? item : key(item);
                if (seen.Add(k))
                    result.Add(item);
            }
            // The same list instance is refilled, so callers holding a reference see the
            // de-duplicated contents.
            list.Clear();
            list.AddRange(result);
        }

        /// <summary>
        /// 随机取一个元素；空列表返回 default
        /// </summary>
        public static T RandElement<T>(this IList<T> list)
        {
            if (list == null || list.Count == 0)
                return default(T);
            return list[NextRand(list.Count)];
        }

        /// <summary>
        /// 原地打乱顺序，从 start 位置起
        /// </summary>
        public static void Disturb<T>(this IList<T> list, int start = 0)
        {
            if (list == null)
                return;
            if (start < 0)
                start = 0;
            // Fisher–Yates from the end down to start+1, so items before start stay put; e.g.
            // Count 5, start 2: i=4 swaps with j in [2,4], then i=3 with j in [2,3]. If start >=
            // Count-1, nothing moves.
            for (int i = list.Count - 1; i > start; --i)
            {
                int j = start + NextRand(i - start + 1);
                T tmp = list[i];
                list[i] = list[j];
                list[j] = tmp;
            }
        }

        /// <summary>
        /// Ent 为 JSON 文本；null 或错误内容得到空列表
        /// </summary>
        public static List<T> FromEnt<T>(string ent)
        {
            if (string.IsNullOrEmpty(ent))
                return new List<T>();
            try
            {
                // The JSON text "null" deserializes to null and is replaced by an empty list;
                // parse errors are swallowed the same way.
                return JsonConvert.DeserializeObject<List<T>>(ent) ?? new List<T>();
            }
            catch (Exception)
            {
                return new List<T>();
            }
        }

        public static string GetEnt<T>(IList<T> list)
        {
            // A null list is written as an empty JSON array rather than null.
            return JsonConvert.SerializeObject(list ?? new List<T>());
        }

        // 缺少的键返回 default
        public static TValue GetValue<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key)
        {
            if (dict == null || key == null)
                return default(TValue);
            // A missing key gives default(TValue), so for value types a missing entry and a stored
            // zero look the same.
            return dict.TryGetValue(key, out TValue value) ? value : default(TValue);
        }

        // 日志用的文本
        public static string ToStringExt<TKey, TValue>(this Dictionary<TKey, TValue> dict)
        {
            if (dict == null)
                return "null";
            var sb = new StringBuilder("{");
            bool first = true;
            foreach (var pair in dict)
            {
                if (!first)
                    sb.Append(", ");
                first = false;
                // Keys and values use ToString, and a null value appends nothing; e.g. two entries
                // print as {a:1, b:2}.
                sb.Append(pair.Key).Append(':').Append(pair.Value);
            }
            return sb.Append('}').ToString();
        }
    }
}
