/*
 * Stores the Pinduoduo category tree as nested JSON objects and rebuilds it as PlatCate nodes
 * under the shared root. The Instance getter creates the tree and loads the file on first access;
 * if the file does not exist the tree starts empty. SaveConfig writes the root's children back in
 * the same shape, so a saved tree loads into the same structure.
 */
using System.IO;
using System.Text;
using AppBase.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AppBase.PlatCateDef
{
    /// <summary>
    /// 拼多多类目树, 存于 Config/pdd_cate_tree.json (有此文件时首次使用载入; 由 CateAgent.DoGenerate 填充).
    /// 文件: 一级类目的数组, 每个类目 {"id":"..","name":"..","children":[...]}, 叶子类目没有 children.
    /// </summary>
    public class PinDDCateTree : PlatCateTree
    {
        static PinDDCateTree instance;
        public static PinDDCateTree Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PinDDCateTree();
                    instance.LoadConfig();
                }
                return instance;
            }
        }

        static string FilePath => UtilFolder.Config + "/pdd_cate_tree.json";

        public string GetBriefPath(string cateId)
        {
            // Unknown or empty ids give an empty string rather than null.
            return GetCate(cateId)?.BriefPath ?? string.Empty;
        }

        void LoadConfig()
        {
            if (!File.Exists(FilePath)) return;
            foreach (JObject j in JArray.Parse(File.ReadAllText(FilePath, Encoding.UTF8)))
                Root.AddChild(FromJson(j));
        }

        public void SaveConfig()
        {
            var arr = new JArray();
            foreach (var staple in Root.Children)
                arr.Add(ToJson(staple));
            // Overwrites the file with compact JSON; the tmp_ fields are not written.
            File.WriteAllText(FilePath, arr.ToString(Formatting.None), Encoding.UTF8);
        }

        static PlatCate FromJson(JObject j)
        {
            var cate = new PlatCate() { Id = (string)j["id"], Name = (string)j["name"] };
            if (j["children"] is JArray children)
            {
                foreach (JObject c in children)
                    cate.AddChild(FromJson(c));
            }
            return cate;
        }

        static JObject ToJson(PlatCate cate)
        {
            var j = new JObject() { ["id"] = cate.Id, ["name"] = cate.Name };
            // Leaves get no children key, which FromJson reads back as a leaf.
            if (!cate.IsLeaf)
            {
                var children = new JArray();
                foreach (var c in cate.Children)
                    children.Add(ToJson(c));
                j["children"] = children;
            }
            return j;
        }
    }
}
