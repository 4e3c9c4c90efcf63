/*
 * Helpers that read JSON without throwing. LoadFile turns a missing, unreadable or null-valued
 * file into a new T. The JToken extensions let callers walk optional paths by returning an empty
 * array or a default value instead of null.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Base
{
    public static class JsonExt
    {
        /// <summary>
        /// 读取 JSON 文件；文件不存在或内容错误时返回 new T()。warn 为 true 时记下警告
        /// </summary>
        public static T LoadFile<T>(string path, bool warn = true) where T : new()
        {
            try
            {
                if (!File.Exists(path))
                {
                    if (warn)
                        GLogger.Warning($"文件不存在: {path}");
                    return new T();
                }
                var obj = JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
                // A file holding only null deserializes to null, which is also replaced by a new
                // T.
                return obj == null ? new T() : obj;
            }
            catch (Exception ex)
            {
                if (warn)
                    GLogger.Warning($"读取失败: {path} {ex.Message}");
                return new T();
            }
        }

        /// <summary>
        /// 取子节点；缺少或为 null 时返回空 JArray，可直接链式调用和遍历
        /// </summary>
        public static JToken GetChild(this JToken token, string key)
        {
            var obj = token as JObject;
            // Non-objects, including an empty JArray returned by an earlier call, give another
            // empty JArray. Chains such as a.GetChild("x").GetChild("y") therefore never throw and
            // iterate zero times.
            if (obj == null)
                return new JArray();
            JToken child = obj[key];
            if (child == null || child.Type == JTokenType.Null)
                return new JArray();
            return child;
        }

        /// <summary>
        /// 取子节点的值；缺少、为 null 或无法转换时返回 def（数字可读成字符串）
        /// </summary>
        public static T GetValue<T>(this JToken token, string key, T def = default(T))
        {
            var obj = token as JObject;
            if (obj == null)
                return def;
            JToken child = obj[key];
            if (child == null || child.Type == JTokenType.Null)
                return def;
            try
            {
                // Value<T> converts from the token's own type, so the number 12 read as a string
                // gives "12". A token such as "abc" read as int throws and falls back to def.
                return child.Value<T>();
            }
            catch (Exception)
            {
                return def;
            }
        }
    }
}
