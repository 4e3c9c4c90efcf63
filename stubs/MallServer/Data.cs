// Data (data.json) and in-memory state of the local replacement servers (MallServer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MallServer
{
    public class AppInfo
    {
        public string ClientId;
        public string ClientSecret;
    }

    public class Rules
    {
        public int MaxSkuCount = 20;
        public double MaxPriceRatio = 5;
        public int MaxTitleLength = 60;
        public int MaxGallery = 10;
        public int MaxDetail = 20;
        public int MaxImageBytes = 3 * 1024 * 1024;
        public int TokenDays = 365;
        public int RefreshDays = 395;
        public int CodeMinutes = 10;
    }

    public class CostTmpl
    {
        public string Id;
        public string Name;
    }

    public class Shop
    {
        public string Account;
        public string Password;
        public string OwnerId;
        public string MallId;
        public string MallName;
        public int MerchantType;
        public string Mobile;
        public string UserId;
        public string CompanyName;
        public string CateName;
        public List<CostTmpl> CostTemplates = new List<CostTmpl>();
    }

    public class Buyer
    {
        public string Nick;
        public string UserId;
    }

    public class Category
    {
        public string Id;
        public string Name;
        public string Tmpl;
        public List<Category> Children = new List<Category>();

        [JsonIgnore] public Category Parent;
        [JsonIgnore] public int Level;
        [JsonIgnore] public bool IsLeaf => Children.Count == 0;

        /// <summary>
        /// Root first, this category last.
        /// </summary>
        public List<Category> PathList()
        {
            var list = new List<Category>();
            for (var c = this; c != null; c = c.Parent) list.Insert(0, c);
            return list;
        }

        public string FullPath => string.Join(">", PathList().Select(c => c.Name));
    }

    public class PropValue
    {
        [JsonProperty("vid")] public long Vid;
        [JsonProperty("value")] public string Value;
        [JsonProperty("parent_vids")] public List<long> ParentVids = new List<long>();
    }

    /// <summary>
    /// One property of a category template, in the gateway's field names.
    /// </summary>
    public class PropTmpl
    {
        [JsonProperty("id")] public long Id;
        [JsonProperty("name")] public string Name;
        [JsonProperty("name_alias")] public string NameAlias;
        [JsonProperty("is_sale")] public bool IsSale;
        [JsonProperty("required")] public bool Required;
        [JsonProperty("control_type")] public int ControlType;
        [JsonProperty("value_type")] public int ValueType;
        [JsonProperty("value_unit")] public string ValueUnit = string.Empty;
        [JsonProperty("parent_id")] public long ParentId;
        [JsonProperty("values")] public List<PropValue> Values = new List<PropValue>();
    }

    public class CateTmpl
    {
        public List<string> Specs = new List<string>();
        public List<PropTmpl> Properties = new List<PropTmpl>();
    }

    public class Spec
    {
        public string Id;
        public string Name;
    }

    public class ServerData
    {
        public AppInfo App;
        public Rules Rules = new Rules();
        public List<Shop> Shops = new List<Shop>();
        public List<Buyer> Buyers = new List<Buyer>();
        public List<Category> Categories = new List<Category>();
        public Dictionary<string, CateTmpl> Templates = new Dictionary<string, CateTmpl>();
        public List<Spec> Specs = new List<Spec>();
        /// <summary>
        /// 1688 offers, kept as JSON: the page embeds them as they are (see OfferSite).
        /// </summary>
        public List<JObject> Offers = new List<JObject>();

        [JsonIgnore] public Dictionary<string, Category> CateMap = new Dictionary<string, Category>();

        public static ServerData Load(string file)
        {
            var data = JsonConvert.DeserializeObject<ServerData>(File.ReadAllText(file));
            foreach (var top in data.Categories) data.Index(top, null, 1);
            return data;
        }

        private void Index(Category c, Category parent, int level)
        {
            c.Parent = parent;
            c.Level = level;
            CateMap[c.Id] = c;
            foreach (var child in c.Children) Index(child, c, level + 1);
        }

        public Category GetCate(string id) => id != null && CateMap.TryGetValue(id, out var c) ? c : null;

        public Category GetLeaf(string id)
        {
            var c = GetCate(id);
            return c != null && c.IsLeaf ? c : null;
        }

        public CateTmpl TmplOf(Category leaf) => leaf?.Tmpl != null && Templates.TryGetValue(leaf.Tmpl, out var t) ? t : null;

        public Spec GetSpec(string id) => Specs.Find(s => s.Id == id);

        public Shop ShopByAccount(string account) => Shops.Find(s => s.Account == account);

        public JObject GetOffer(string id) => Offers.Find(o => (string)o["offerId"] == id);

        /// <summary>
        /// Leaves ranked by the names of their path found in the title: a found leaf name counts
        /// twice its length, a found ancestor name its length. Best first; leaves scoring 0 are left out.
        /// </summary>
        public List<Category> MatchTitle(string title)
        {
            var scored = new List<KeyValuePair<Category, int>>();
            if (string.IsNullOrEmpty(title)) return new List<Category>();
            foreach (var c in CateMap.Values.Where(c => c.IsLeaf))
            {
                int score = 0;
                foreach (var node in c.PathList())
                {
                    if (title.IndexOf(node.Name, StringComparison.OrdinalIgnoreCase) < 0) continue;
                    score += node == c ? node.Name.Length * 2 : node.Name.Length;
                }
                if (score > 0) scored.Add(new KeyValuePair<Category, int>(c, score));
            }
            // OrderByDescending is stable: equal scores keep the tree order.
            return scored.OrderByDescending(p => p.Value).Select(p => p.Key).ToList();
        }
    }

    public class AuthCode
    {
        public string Code;
        public string ClientId;
        public Shop Shop;
        public long ExpireAt;
    }

    public class Token
    {
        public string AccessToken;
        public string RefreshToken;
        public string ClientId;
        public Shop Shop;
        public long ExpiresAt;
        public long RefreshExpiresAt;
    }

    public class StoredImage
    {
        public byte[] Bytes;
        public string ContentType;
    }

    public class Goods
    {
        public long GoodsId;
        public Shop Shop;
        public string Name;
        public string CatId;
        public JObject Params;
    }

    /// <summary>
    /// In-memory state; every access holds Lock.
    /// </summary>
    public class State
    {
        public readonly object Lock = new object();
        public Dictionary<string, AuthCode> Codes = new Dictionary<string, AuthCode>();
        public Dictionary<string, Token> Tokens = new Dictionary<string, Token>();
        /// <summary>PASS_ID -> shop</summary>
        public Dictionary<string, Shop> MmsSessions = new Dictionary<string, Shop>();
        /// <summary>cookie2 -> buyer</summary>
        public Dictionary<string, Buyer> BuyerSessions = new Dictionary<string, Buyer>();
        /// <summary>name of img.pddpic.com/open/NAME.jpeg -> image</summary>
        public Dictionary<string, StoredImage> Images = new Dictionary<string, StoredImage>();
        /// <summary>"parent\nname" -> spec id, and spec id -> parent spec id</summary>
        public Dictionary<string, long> SpecIds = new Dictionary<string, long>();
        public Dictionary<long, string> SpecParent = new Dictionary<long, string>();
        public long NextSpecId = 20000001;
        public List<Goods> Goods = new List<Goods>();
        // Goods ids differ between runs of the server.
        public long NextGoodsId = 300000000000 + (Util.NowS % 100000000) * 1000;
    }
}
