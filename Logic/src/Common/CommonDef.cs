/*
 * Holds shared data types for malls, categories, SKU templates and properties, plus helpers used
 * around them. CateAgent crawls the platform category tree through logged-in malls, adding each
 * second-level category and its descendants to PinDDCateTree and saving after each one.
 * ItemImageExt gives image upload rules and gathers the images an item needs. UtilTool records the
 * clock offset to the server, and PropOption normalises option text.
 */
using AppBase;
using AppBase.ImageExt;
using AppBase.PlatCateDef;
using AppBase.PlatItemDef;
using Base;
using Logic.Api;
using Logic.MallDef;
using Logic.Mms;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Logic.Common
{
    public class MallPlatInfo
    {
        public string account;
        public string mobile;
        public string nick_name;
        public string mall_id;
        public string user_id;
        public string company_name;
        public string cate_name;
        public int merchant_type;
        public string merchant_name
        {
            get
            {
                // Codes 1 to 6 map to store kinds; any other value gives an empty string.
                switch (merchant_type)
                {
                    case 1: return "个人店";
                    case 2: return "企业店";
                    case 3: return "旗舰店";
                    case 4: return "专卖店";
                    case 5: return "专营店";
                    case 6: return "普通店";
                    default: return "";
                }
            }
        }
    }
    public class MallAuthInfo
    {
        public string MallAccount;
        public string MallPlatId;
        /// <summary>
        /// Created together with the object so ApiCreateToken can set its fields directly.
        /// </summary>
        public AuthInfo AuthInfo = new AuthInfo();
    }
    public class CostTemplate
    {
        public string Id;
        public string Name;
        public long UpdateStamp;
        public override string ToString () { return Id + "," + Name; }
    }
    public class ModelTmpl
    {
        public string Id;
        public string Name;
        public override string ToString () { return Id + "," + Name; }
    }
    public class CommitBrief
    {
        public string CommitId;
        public string ItemId;
    }
    /// <summary>
    /// 类目选取
    /// </summary>
    public class CateAgent : Singleton<CateAgent>
    {
        /// <summary>
        /// Only one crawl runs at a time: IsRunning gates entry and is reset on every early return
        /// and at the end. For each staple the root child is set by id. Each second-level child not
        /// yet stored is expanded recursively and added only if its whole subtree succeeded, so a
        /// failed child is tried again by a later run.
        /// </summary>
        public async void DoGenerate (bool additional = true)
        {
            if (IsRunning)  {  return; }// 正在执行

            IsRunning = true;

            //获取一个已登录的店铺
            Mall mall = MallMgr.Instance.GetRandLoginedMall();

            if (mall == null)
            {
                Displayer.Instance.MessageWarn("请确保至少一个店铺在登录状态");
                IsRunning = false;
                return;
            }

            TRetList<PlatCate> ret = await MmsCalls.Mms_QueryStaples (mall);

            if (!ret.Success)
            {
                Displayer.Instance.MessageWarn (ret.Message);
                IsRunning = false;
                return;
            }

            //1 - 通过一级类目,暴力查询二级类目
            foreach (PlatCate sta in ret.Result)
            {
                // 姑且认为同 ID 一定同 NAME
                PlatCate staple = PinDDCateTree.Instance.Root.SetChild (sta.Id, sta.Name);

                foreach (PlatCate cate in sta.Children)
                {
                    // 需要检查子类目是否已经存档
                    if (staple.HasChild (cate.Id))
                    {
                        continue;
                    }

                    if (!await DoPackage (cate))
                    {
                        continue;
                    }

                    //添加并再次保存
                    staple.AddChild (cate);
                    // Saving after each category keeps finished work if the crawl stops or fails
                    // later.
                    PinDDCateTree.Instance.SaveConfig();
                }

            }

            IsRunning = false;
        }
        /// <summary>
        /// 找下一级
        /// </summary>
        private async Task<bool> DoPackage (PlatCate parent)
        {
            // StopGenerate clears IsRunning; every recursive call then returns false, so
            // unfinished subtrees are not added.
            if (!IsRunning) { return false; }

            GLogger.Info("正在请求: " + parent.Name);

            // A mall is fetched again at each level rather than reusing the caller's.
            Mall mall = MallMgr.Instance.GetRandLoginedMall();

            if (mall == null)
            {
                GLogger.Error("请求失败: " + parent.Name + " 无店铺可用");
                return false;
            }

            TRetList<PlatCate> ret = await MmsCalls.Mms_QueryChidCates (mall, parent.Id);

            if (!ret.Success)
            {
                GLogger.Error("组装失败: " + parent.Name + " " + ret.Message);
                return false;
            }


            //操作这一批子类目
            foreach (PlatCate cate in ret.Result)
            {
                // parent 的 parent 同样不检查
                if (parent.HasChild (cate.Id))
                {
                    continue;
                }

                // Recursion stops at a leaf (tmp_Leaf 1) or at level 4; one failing descendant
                // fails this parent, though siblings already added stay attached to the parent
                // object.
                if (!(cate.tmp_Leaf == 1 || cate.tmp_Level == 4) &&
                    !await DoPackage (cate))
                {
                    GLogger.Error("组装失败: " + parent.Name + " 子类目 " + cate.Name + " 失败");
                    return false;
                }

                parent.AddChild (cate);
            }

            GLogger.Warning("组装成功: " + parent.Name);
            //到达暴力终止，递归无条件返回
            return true;
        }

        public void StopGenerate()
        {
            IsRunning = false;
        }

        /// <summary>
        /// Uses the Mms path with a logged-in mall, not ApiCalls.Api_AnalyzeCate.
        /// </summary>
        public async Task<TRetList<PlatCate>> AnalyzeCate (string title)
        {
            Mall mall = MallMgr.Instance.GetRandLoginedMall();

            if (mall == null) { return "无店铺可使用"; }

            var ret = await MmsCalls.Mms_AnalyzeCate (mall, title);
            if (!ret.Success) return ret.Message;

            return ret.Result;
        }

        /// <summary>
        /// 自动判断
        /// </summary>
        public PlatCate GetBestCate (Mall mall, List<PlatCate> cateList)
        {
            // Prefers the first category whose staple name equals the mall's pdd_cate_name, else
            // the first entry; an empty list throws ArgumentOutOfRangeException.
            foreach (PlatCate cate in cateList)
            {
                if (cate.Staple.Name == mall.pdd_cate_name)
                {
                    return cate;
                }
            }

            return cateList[0];
        }

        /// <summary>
        /// The setter is private; StopGenerate is the outside way to clear it.
        /// </summary>
        public bool IsRunning { private set; get; } = false;
    }

    /// <summary>
    /// SkuRule refers to the same ImageRule instance as GalleryRule, so changing one changes the
    /// other.
    /// </summary>
    public static class ItemImageExt
    {
        //图片说明：https://open.pinduoduo.com/application/document/api?id=pdd.goods.add&version=V1&modelId=941

        //真人拓展：支持jpeg、bmp、png等基本图片格式，宽高不小于480像素，大小5M以内
        public static readonly ImageRule GalleryRule = new ImageRule () { MinWidth = 480, MaxWidth = 1500, MinHeight = 480, MaxHeight = 1500, MaxCapacity = Base.Define.MegaByte, NeedSquare = true };

        //最佳实践：可不正方形，大小不限
        public static readonly ImageRule DetailRule = new ImageRule () { MinWidth = 480, MaxWidth = 1200, MinHeight = 0, MaxHeight = 1500, MaxCapacity = Base.Define.MegaByte, NeedSquare = false };

        //最佳实践：正方形（长宽比1：1），大小不限。与图（x1）同
        public static readonly ImageRule SkuRule = GalleryRule;
        /// <summary>
        /// Collects gallery, detail and SKU images in that order; SKUs without an image add null,
        /// which is removed below, and the rest is passed to ListExt.UnDuplicate.
        /// </summary>
        public static List<ItemImage> GetCareImages (this PlatItem item)
        {
            List<ItemImage> result = new List<ItemImage>();

            item.Gallerys.ForEach (i => result.Add (i));
            item.Details.ForEach (i => result.Add (i));
            item.SkuProducts.ForEach (s => result.Add (s.Image));

            result.RemoveAll (i => i == null);

            Base.ListExt.UnDuplicate (result);

            return result;
        }
    }

    public static class UtilTool
    {
        /// <summary>
        /// 同步一次本机和服务器的时间
        /// </summary>
        public static async void SyncNetTime()
        {
            TRetInfo<System.DateTime> ret = await ApiCalls.Api_QueryTime();
            // On failure the previous offset is kept.
            if (!ret.Success) return;

            // The offset is local time minus server time, e.g. local 10:00:05 against server
            // 10:00:00 stores +5 seconds.
            TimeTool.TimeSpan_Local_Net = System.DateTime.Now - ret.Result;
        }
    }

    public class PropOption
    {
        public long Vid;

        /// <summary>
        /// Set only through SetValue, so every stored value has passed FormatValue.
        /// </summary>
        public string Value { private set; get; }

        public List<long> ParentVids = new List<long>();

        public void SetValue (string value)
        {
            Value = FormatValue (value);
        }

        public override string ToString ()
        {
            return string.Format ("{0}({1})", Value, Vid);
        }

        /// <summary>
        /// Unifies the variant spellings of 其它 first, then swaps the Chinese numerals one to ten
        /// for digits, replacing ten last, e.g. "三件" becomes "3件".
        /// </summary>
        public static string FormatValue (string value)
        {
            value = value.Replace ("其他", "其它");
            value = value.Replace ("其她", "其它");

            value = value.Replace ("一", "1");
            value = value.Replace ("二", "2");
            value = value.Replace ("三", "3");
            value = value.Replace ("四", "4");
            value = value.Replace ("五", "5");
            value = value.Replace ("六", "6");
            value = value.Replace ("七", "7");
            value = value.Replace ("八", "8");
            value = value.Replace ("九", "9");
            value = value.Replace ("十", "10");

            return value;
        }
    }

    public class PropTemplate
    {
        public long Pid;
        public string Name;
        public string NameAlias;
        public bool IsRequired;
        public ECtrlType CtrlType;
        public EValueType ValueType;
        public long ParentPid;
        /// <summary>
        /// A ParentPid of zero or below marks a main property.
        /// </summary>
        public bool HasPrent { get { return ParentPid > 0; } }

        public List<string> Units = new List<string>();

        public List<PropOption> Options = new List<PropOption>();

        /// <summary>
        /// e.g. Name Size, alias S, Pid 5 and ParentPid 0 give "(主)Size(S,5)".
        /// </summary>
        public override string ToString ()
        {
            var prefix = HasPrent ? "(次)" : "(主)";
            return prefix + string.Format ("{0}({1},{2})", Name, NameAlias, Pid);
        }
    }
}
