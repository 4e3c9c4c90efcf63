/*
 * Turns a platform item's raw attribute map into a value for one property template. The static
 * constructor loads two tables from the config folder once per process: property-name aliases and
 * default values. The instance constructor then builds an expanded attribute map in which combined
 * keys, a size string and a material-composition string are also split into separate entries.
 * GetAttrValue searches that map by the template's alias name and then its name, each through
 * exact, alias and fuzzy matching. It then falls back to hard-coded special cases and finally,
 * when allowed, to the configured default.
 */
using AppBase;
using AppBase.Common;
using AppBase.PlatCateDef;
using AppBase.PlatItemDef;
using Base;
using Logic.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Logic.PropAdapter
{
    public class AttrExtracter
    {
        /// <summary>
        /// Maps a property name to alternative attribute keys, which GetFromAttrs tries in list
        /// order.
        /// </summary>
        static Dictionary<string, List<string>> PropNameAlias = new Dictionary<string, List<string>>();
        static Dictionary<string, string> PropDefaultValue = new Dictionary<string, string>();

        PropTemplate TargetProp;
        PlatItem TargetItem;
        bool UseDefault;
        /// <summary>
        /// Built once in the constructor and read by every lookup; holds the original attributes
        /// plus the split-out entries.
        /// </summary>
        Dictionary<string, string> FormatedAttrs;

        static AttrExtracter()
        {
            #region Load Json

            var filePath = UtilFolder.Config + "/prop_default_value.json";
            PropDefaultValue = JsonExt.LoadFile<Dictionary<string, string>>(filePath);

            filePath = UtilFolder.Config + "/prop_name_alias.json";
            var dict = JsonExt.LoadFile<Dictionary<string, string>>(filePath);
            foreach (var item in dict)
            {
                // Each alias-file value is a '|'-separated list, so "A | B" becomes ["A", "B"]
                // once each part is trimmed.
                var parts = item.Value.Split(new char[] { '|' });
                var alias = new List<string>();
                foreach (var it in parts) alias.Add(it.Trim());
                PropNameAlias[item.Key] = alias;
            }

            #endregion
        }

        public AttrExtracter(PropTemplate prop, PlatItem item, bool useDefault)
        {
            TargetProp = prop;
            TargetItem = item;
            UseDefault = useDefault;
            FormatedAttrs = FormatAttributes();
        }

        private Dictionary<string, string> FormatAttributes()
        {
            var attrs = new Dictionary<string, string>();
            foreach (var pair in TargetItem.Attributes)
            {
                #region 细化

                var key = pair.Key;
                var value = pair.Value;

                #region 事先保存一份

                // The raw pair is stored before any splitting, so it survives when the parsing
                // below throws and is only logged.
                attrs[key] = value;

                #endregion

                try
                {
                    var chSep = new List<char>() { '/', 'X', 'x' };
                    // Key and value are both cut on '/', 'X' and 'x'. When the key yields more
                    // than one piece and both yield the same count, piece i of the value is stored
                    // under piece i of the key: key "长/宽" with value "10/20" adds 长=10 and 宽=20.
                    var keys = StringTool.SplitString(key, chSep);
                    var vals = StringTool.SplitString(value, chSep);

                    if (keys.Length > 1 && keys.Length == vals.Length)
                    {
                        for (int i = 0; i < keys.Length; ++i)
                        {
                            // This is plain assignment, so a split name that equals a real
                            // attribute or an earlier split replaces it; the last writer in the
                            // item's attribute order wins.
                            attrs[keys[i]] = vals[i];
                        }
                    }
                    else if (key == "尺寸" && vals.Length > 1)
                    {
                        #region 根据分隔符拆分出各维度

                        // The trailing run of non-digits (group u) is taken as the unit and
                        // stripped so the dimensions can be split alone; "10x20x30cm" gives unit
                        // cm and pieces 10, 20 and 30.
                        var unit = StringTool.RegexExtract(value, @"(?<u>[^0-9]+$)");
                        value = StringTool.ReplaceString(value, "", unit);
                        vals = StringTool.SplitString(value, chSep);
                        var names = new List<string>() { "长", "宽", "高" };
                        // At most three pieces are named 长, 宽 and 高, and extra pieces are dropped.
                        // The unit is appended only to pieces that StringTool.IsInteger accepts,
                        // so the example above yields 长=10cm, 宽=20cm and 高=30cm.
                        for (int i = 0; i < vals.Length && i < names.Count; ++i)
                        {
                            attrs[names[i]] = StringTool.IsInteger(vals[i]) ? vals[i] + unit : vals[i];
                        }

                        #endregion
                    }
                    else if (key == "材质成分")
                    {
                        #region 材质 + 成分

                        // Only the text before the first space is parsed. Composition runs from
                        // the first digit, which must be followed by at least one more character,
                        // to the end, and material is what remains: "棉95%" gives 材质=棉 and 成分=95%.
                        // Nothing is added when no composition matches.
                        vals = value.Split(new char[] { ' ' });
                        value = vals[0];
                        var composition = StringTool.RegexExtract(value, @"(?<u>[0-9].+$)");
                        var material = StringTool.ReplaceString(value, "", composition);
                        if (!string.IsNullOrEmpty(composition))
                        {
                            attrs["材质"] = material;
                            attrs["成分"] = composition;
                        }

                        #endregion
                    }
                }
                catch (Exception err)
                {
                    // A malformed attribute is logged and skipped, so one bad entry does not stop
                    // the remaining attributes from being formatted.
                    GLogger.Exception(err.ToString());
                }

                #endregion
            }
            return attrs;
        }

        public string GetAttrValue()
        {
            // The lookup order is the alias name, then the plain name when it differs, then the
            // special cases, then the configured default; the first non-empty result wins.
            var val = GetFromAttrs(TargetProp.NameAlias);
            if (!string.IsNullOrEmpty(val)) return val;

            if (TargetProp.Name != TargetProp.NameAlias)
            {
                val = GetFromAttrs(TargetProp.Name);
                if (!string.IsNullOrEmpty(val)) return val;
            }

            val = GetSpecial();
            if (!string.IsNullOrEmpty(val)) return val;

            val = GetDefault();
            // The default is looked up every time but returned only when the extractor was built
            // with useDefault; otherwise an unmatched property yields an empty string rather than
            // null.
            if (!string.IsNullOrEmpty(val) && UseDefault) return val;

            return string.Empty;
        }

        string GetFromAttrs(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;

            // There are four passes, each stopping at its first hit: the exact key, exact alias
            // keys in alias-list order, a fuzzy match of the name against every key, then a fuzzy
            // match of each alias. An exact match therefore wins over any fuzzy one.
            if (FormatedAttrs.ContainsKey(name))
            {
                return FormatedAttrs[name];
            }
            if (PropNameAlias.ContainsKey(name))
            {
                foreach (var it in PropNameAlias[name])
                {
                    if (FormatedAttrs.ContainsKey(it))
                    {
                        return FormatedAttrs[it];
                    }
                }
            }

            // The fuzzy passes follow the dictionary's enumeration order, so when several keys
            // match, the first one enumerated is returned.
            foreach (var pair in FormatedAttrs)
            {
                if (StringTool.IsPuzzyMatch(name, pair.Key))
                {
                    return pair.Value;
                }
            }

            if (PropNameAlias.ContainsKey(name))
            {
                foreach (var it in PropNameAlias[name])
                {
                    foreach (var pair in FormatedAttrs)
                    {
                        if (StringTool.IsPuzzyMatch(it, pair.Key))
                        {
                            return pair.Value;
                        }
                    }
                }
            }
            return null;
        }

        string GetSpecial()
        {
            if (TargetProp.Name == "生产日期")
            {
                // This is the current local time in the default DateTime.ToString format, which
                // depends on the thread's culture.
                var now = DateTime.Now;
                return now.ToString();
            }
            else if (TargetProp.Name == "营养食品类型")
            {
                if (TargetItem.LeafCate == null) return null;
                var vals = new string[] { "普通膳食营养食品", "海外膳食营养补充食品", "保健食品" };
                // The first of the three type names found in the leaf category's full path is
                // chosen; when none appears, 普通膳食营养食品 is returned.
                var path = TargetItem.LeafCate.FullPath;
                foreach (var item in vals)
                {
                    if (path.Contains(item))
                    {
                        return item;
                    }
                }
                return vals[0];
            }
            return null;
        }

        string GetDefault()
        {
            // Name is checked before NameAlias, which is the reverse of the order GetAttrValue
            // uses for attribute lookup.
            if (PropDefaultValue.ContainsKey(TargetProp.Name))
            {
                return PropDefaultValue[TargetProp.Name];
            }
            else if (PropDefaultValue.ContainsKey(TargetProp.NameAlias))
            {
                return PropDefaultValue[TargetProp.NameAlias];
            }
            return null;
        }
    }
}
