using System.Text.RegularExpressions;

namespace AppBase.Common
{
    /// <summary>
    /// 平台与商品链接
    /// </summary>
    public static class PlatTool
    {
        // 商品页链接 -> 平台与商品 ID (ID 在分组 id)
        static readonly (EPlat plat, Regex regex)[] LinkRules =
        {
            (EPlat.Ali1688, new Regex(@"^https?://(detail|m)\.1688\.com/offer/(?<id>\d+)\.html", RegexOptions.IgnoreCase)),
            (EPlat.Taobao, new Regex(@"^https?://(item|h5)\.taobao\.com/item\.htm\?(.*&)?id=(?<id>\d+)", RegexOptions.IgnoreCase)),
            (EPlat.Tmall, new Regex(@"^https?://detail\.(m\.)?tmall\.com/item\.htm\?(.*&)?id=(?<id>\d+)", RegexOptions.IgnoreCase)),
            (EPlat.Pinduoduo, new Regex(@"^https?://mobile\.(yangkeduo|pinduoduo)\.com/goods\d?\.html\?(.*&)?goods_id=(?<id>\d+)", RegexOptions.IgnoreCase)),
        };

        /// <summary>
        /// Values outside the switch fall back to the enum's own name.
        /// </summary>
        public static string ECPlatToName(EPlat plat)
        {
            switch (plat)
            {
                case EPlat.Pinduoduo: return "拼多多";
                case EPlat.Taobao: return "淘宝";
                case EPlat.Tmall: return "天猫";
                case EPlat.Ali1688: return "1688";
                case EPlat.Duo: return "多多";
                case EPlat.Ali: return "阿里";
            }
            return plat.ToString();
        }

        /// <summary>
        /// 简要显示, 如 [1688]705747622293
        /// </summary>
        public static string ItemToBrief(this EPlat plat, string itemId)
        {
            return $"[{ECPlatToName(plat)}]{itemId}";
        }

        /// <summary>
        /// 商品页链接; 无商品页的平台给空串
        /// </summary>
        public static string ItemToLink(this EPlat plat, string itemId)
        {
            // Each link built here matches its platform's pattern in LinkRules, so LinkToItem
            // reverses it. Duo and Ali have no pattern and no link.
            switch (plat)
            {
                case EPlat.Pinduoduo: return $"https://mobile.yangkeduo.com/goods.html?goods_id={itemId}";
                case EPlat.Taobao: return $"https://item.taobao.com/item.htm?id={itemId}";
                case EPlat.Tmall: return $"https://detail.tmall.com/item.htm?id={itemId}";
                case EPlat.Ali1688: return $"https://detail.1688.com/offer/{itemId}.html";
            }
            return string.Empty;
        }

        public static bool IsItemLink(string link)
        {
            // These are placeholders only: ref needs initialised variables, and the result is
            // discarded.
            EPlat plat = EPlat.Pinduoduo;
            string itemId = null;
            return LinkToItem(link, ref plat, ref itemId);
        }

        /// <summary>
        /// 解析商品链接; 不是商品链接时返回 false, 参数不变
        /// </summary>
        public static bool LinkToItem(string link, ref EPlat plat, ref string itemId)
        {
            if (string.IsNullOrEmpty(link)) return false;
            // Surrounding whitespace is allowed. Matching ignores case and is anchored only at the
            // start, so trailing text and fragments still match.
            link = link.Trim();
            // The first matching rule wins. In the query patterns, id must follow "?" or "&", so
            // "?spm=x&id=5" gives 5 while a lone "?itemid=5" does not match. Pinduoduo accepts
            // goods.html and goods followed by one digit.
            foreach (var rule in LinkRules)
            {
                var m = rule.regex.Match(link);
                if (!m.Success) continue;
                plat = rule.plat;
                itemId = m.Groups["id"].Value;
                return true;
            }
            return false;
        }
    }
}
