/*
 * Picks a PropOption for one property template from a raw attribute value. GetOption first narrows
 * the template's options to those allowed by the already filled parent property. It then tries, in
 * order: a random pick for empty input, four text passes in GetBasic, the special rules in
 * GetSpecial, a remote TouchItem query, the only option of a required property, and random
 * fallbacks. The alias table is loaded once, from prop_option_value_alias.json in the config
 * folder, and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Base;
using Logic.Common;
using Logic.ItemUpload;
using Logic.MallDef;
using AppBase.Common;
using AppBase.PlatItemDef;

namespace Logic.PropAdapter
{
    public class OptionExtracter
    {
        private PropTemplate TargetProp;
        private PlatItem TargetItem;
        private ItemUploadParam UploadParam;
        private List<PropUpload> FilledUpList;
        private Mall TargetMall;

        // 属性值别名清单
        private static Dictionary<string, List<string>> PropOptionValueAlias = new Dictionary<string, List<string>>();

        // 静态初始化函数
        static OptionExtracter()
        {
            // Each JSON entry maps an option value to a '|'-separated alias string; for example,
            // "A": "x | y" becomes A -> [x, y] after trimming.
            string fileName = UtilFolder.Config + "/prop_option_value_alias.json";
            var strDict = JsonExt.LoadFile<Dictionary<string, string>>(fileName, false);
            foreach (var kv in strDict)
            {
                var alias = kv.Value.Split('|');
                var aliasList = new List<string>();
                foreach (var ali in alias)
                    aliasList.Add(ali.Trim());
                PropOptionValueAlias[kv.Key] = aliasList;
            }
        }

        public OptionExtracter(PropTemplate prop, PlatItem item, ItemUploadParam param,
                List<PropUpload> filledUpList, Mall mall)
        {
            TargetProp = prop;
            TargetItem = item;
            UploadParam = param;
            FilledUpList = filledUpList;
            TargetMall = mall;
        }

        public async Task<PropOption> GetOption(string value)
        {
            // For a child property this list is empty when the parent has no filled option.
            // GetOption then returns null, even with random matching on.
            var optionsAval = GetAvalOptions(TargetProp.Options);
            if (optionsAval.Count == 0)
                return null;

            // 随机匹配
            if (string.IsNullOrEmpty(value) && UploadParam.RandPropOption)
                return optionsAval.RandElement();

            // 正常匹配
            value = PropOption.FormatValue(value);
            // The value is normalized by PropOption.FormatValue before any comparison, and the
            // same normalized value is sent to the remote query.
            var option = GetBasic(optionsAval, value);
            if (option != null)
                return option;
            option = GetSpecial(optionsAval, value);
            if (option != null)
                return option;

            // 接口查询匹配
            var retInfo = await Logic.Touch.TouchItem
                .QueryPropOption(TargetMall, TargetItem.LeafCateId, TargetProp.Pid, value, ETouchMode.ApiFirst);
            // Options from the query pass through the same parent filter, and the first one that
            // survives is taken.
            if (retInfo.Success)
            {
                var moreAval = GetAvalOptions(retInfo.Result);
                if (moreAval.Count > 0)
                    return moreAval[0];
                optionsAval.AddRange(moreAval);
            }

            // A required property with exactly one allowed option gets that option even when
            // nothing matched.
            if (TargetProp.IsRequired && optionsAval.Count == 1)
            {
                // 其实认为平台数据有错误，理论上平台太多这样由歧义的东西
                return optionsAval[0];
            }

            // 尝试随机匹配
            if (UploadParam.RandPropOption && optionsAval.Count > 0)
                return optionsAval.RandElement();

            // 品牌属性随机匹配
            if (TargetProp.Name == Define.AttrBrand
                && UploadParam.BrandProc == EBrandProc.Random)
            {
                // Reached only when RandPropOption is off, because the random branch above returns
                // whenever options exist, and the list is never empty here.
                return optionsAval.RandElement();
            }
            return null;
        }

        // 获取可用属性枚举
        private List<PropOption> GetAvalOptions(List<PropOption> rawList)
        {
            // Without a parent property every raw option is allowed. Otherwise an option is kept
            // only when its ParentVids contain the OptionVid chosen for the parent in
            // FilledUpList, so the parent must be filled before this property.
            if (TargetProp.HasPrent == false)
                return rawList;

            var retList = new List<PropOption>();
            foreach (var upProp in FilledUpList)
            {
                if (upProp.Template.Pid != TargetProp.ParentPid)
                    continue;
                if (upProp.OptionVid == 0)
                {
                    // 父属性没有填充，一般是不必填
                    continue;
                }
                foreach (var option in rawList)
                {
                    if (option.ParentVids.Contains(upProp.OptionVid))
                    {
                        retList.Add(option);
                    }
                }
            }
            return retList;
        }

        // 基本匹配函数
        private PropOption GetBasic(List<PropOption> options, string value)
        {
            // 完全匹配
            foreach (var one in options)
            {
                // The passes run from strictest to loosest across all options, so an exact match
                // anywhere beats a fuzzy match on an earlier option.
                if (one.Value == value) return one;
            }

            // 有内容匹配，用归一化处理后的内容匹配
            foreach (var one in options)
            {
                if (StringTool.IsPuzzyMatch(one.Value, value))
                    return one;
            }

            // 选项本身含有别名的匹配
            foreach (var one in options)
            {
                // Alias keys are option values, so an input equal to one of an option's aliases
                // selects that option; the next pass allows fuzzy alias matches.
                if (PropOptionValueAlias.ContainsKey(one.Value) && PropOptionValueAlias[one.Value].Contains(value))
                    return one;
            }

            // 别名字典里面的，匹配最后变成选项的内容
            foreach (var one in options)
            {
                if (!PropOptionValueAlias.ContainsKey(one.Value))
                    continue;
                foreach (var optAlias in PropOptionValueAlias[one.Value])
                {
                    if (StringTool.IsPuzzyMatch(optAlias, value))
                        return one;
                }
            }
            return null;
        }

        // 特殊匹配函数
        private PropOption GetSpecial(List<PropOption> options, string value)
        {
            // 通用
            if (value == "通用")
                return options.RandElement();
            // 成分占比
            if (TargetProp.Name == "成分含量")
            {
                // For 成分含量, the first percentage in the input is compared with the last percentage
                // in each option, and the closest option wins, with ties keeping the earlier one.
                // For example, input 棉95% against 棉100% and 棉90% differs by 5 from both, so 棉100%
                // is returned. Input without a percentage yields null.
                var numberStr = StringTool.RegexExtract(value, "(?<v>[0-9.]+)%");
                if (!float.TryParse(numberStr, out float number))
                    return null;

                float minValue = float.MaxValue;
                PropOption minOption = null;
                foreach (var option in options)
                {
                    var targetStr = StringTool.RegexExtractLast(option.Value, "(?<v>[0-9.]+)%");
                    if (!float.TryParse(targetStr, out float targetNumber))
                        continue;

                    var absValue = Math.Abs(targetNumber - number);
                    if (absValue < minValue)
                    {
                        minValue = absValue;
                        minOption = option;
                    }
                }
                if (minOption != null)
                    return minOption;
            }
            return null;
        }
    }
}
