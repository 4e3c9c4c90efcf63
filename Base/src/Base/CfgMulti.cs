/*
 * Persists named configuration objects as indented JSON files in a configurable folder, one file
 * per type and name. A process-wide cache per type maps each name to one shared instance.
 * GetConfigOf loads lazily and falls back to a fresh object when the file is absent or unreadable.
 * SaveConfigOf serializes that same cached instance, so callers change the object they got and
 * then save it by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Base
{
    /// <summary>
    /// CfgMulti 的设置，由 AppBase 在启动时填入（Base 看不到 AppBase）
    /// </summary>
    public static class CfgMulti
    {
        // 配置目录，默认 程序目录/Config
        public static string Folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config");

        // 保存后的提示
        public static Action<string> OnSaveTips;
    }

    /// <summary>
    /// 按名字区分的多份配置：Config/类型名_名字.json（公开字段，Newtonsoft）
    /// </summary>
    public class CfgMulti<T> where T : CfgMulti<T>, new()
    {
        /// <summary>
        /// There is one dictionary per closed type T, because static fields of a generic class are
        /// separate for each T. Access is guarded by locking on the dictionary itself.
        /// </summary>
        static readonly Dictionary<string, T> configs = new Dictionary<string, T>();

        static string FilePathOf(string name)
        {
            // For example, type PlatUserCfg with name A gives Folder/PlatUserCfg_A.json.
            return Path.Combine(CfgMulti.Folder, $"{typeof(T).Name}_{name}.json");
        }

        /// <summary>
        /// Replace makes list and object members take the file's contents instead of being appended
        /// to the defaults from field initializers.
        /// </summary>
        static JsonSerializerSettings Settings => new JsonSerializerSettings
        {
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        /// <summary>
        /// 同一名字返回同一个实例；没有文件时新建
        /// </summary>
        public static T GetConfigOf(string name)
        {
            // Null is treated as the empty name, so null and empty share one cache entry and one
            // file.
            name = name ?? string.Empty;
            lock (configs)
            {
                if (configs.TryGetValue(name, out T cfg))
                    return cfg;
                try
                {
                    string path = FilePathOf(name);
                    if (File.Exists(path))
                        cfg = JsonConvert.DeserializeObject<T>(File.ReadAllText(path), Settings);
                }
                catch (Exception ex)
                {
                    // Read and parse errors are logged, and the name still gets a fresh default. A
                    // later save writes that default over the bad file.
                    GLogger.Warning($"读取配置失败: {name} {ex.Message}");
                }
                if (cfg == null)
                    cfg = new T();
                configs[name] = cfg;
                return cfg;
            }
        }

        public static void SaveConfigOf(string name, bool tips)
        {
            T cfg = GetConfigOf(name);
            try
            {
                Directory.CreateDirectory(CfgMulti.Folder);
                File.WriteAllText(FilePathOf(name ?? string.Empty), JsonConvert.SerializeObject(cfg, Formatting.Indented));
            }
            catch (Exception ex)
            {
                GLogger.Exception(ex.ToString());
                if (tips)
                    CfgMulti.OnSaveTips?.Invoke("保存失败");
                return;
            }
            if (tips)
                CfgMulti.OnSaveTips?.Invoke("保存成功");
        }
    }
}
