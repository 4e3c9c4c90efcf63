/*
 * Builds one PropUpload for a property template from an item's attributes. DoFill filters out
 * brand and some optional properties and reads the raw value with AttrExtracter. It then
 * dispatches on the template's CtrlType through Methods to a filler that writes Value, Value2,
 * ValueUnit or OptionVid. A skipped property, missing value or failed filler yields null instead
 * of an entry. Optional properties use OptionExtracter, which reads FilledUpList, so parent
 * properties need to be in that list before their children are filled.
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
using System.Text.RegularExpressions;

namespace Logic.PropAdapter
{
    public class UpPropFiller
    {
        private PropTemplate TargetProp;
        private PlatItem TargetItem;
        private ItemUploadParam UploadParam;
        private List<PropUpload> FilledUpList;
        private Mall TargetMall;

        /// <summary>
        /// Maps each CtrlType to its filler; a CtrlType with no entry makes DoFill skip the
        /// property. Input and InputOrOptional share the input filler.
        /// </summary>
        private Dictionary<ECtrlType, BAction<Task<bool>, PropUpload, string>> Methods
            = new Dictionary<ECtrlType, BAction<Task<bool>, PropUpload, string>>();

        public UpPropFiller(PropTemplate prop, PlatItem item, ItemUploadParam param,
                List<PropUpload> filledUpList, Mall mall)
        {
            Methods[ECtrlType.Input] = DoFill_Input;
            Methods[ECtrlType.InputOrOptional] = DoFill_Input;
            Methods[ECtrlType.Optional] = DoFill_Optional;
            Methods[ECtrlType.SingleTimeYM] = DoFill_SingleTimeYM;
            Methods[ECtrlType.SingleTimeYMD] = DoFill_SingleTimeYMD;
            Methods[ECtrlType.Product2D] = DoFill_Product2D;

            TargetProp = prop;
            TargetItem = item;
            UploadParam = param;
            FilledUpList = filledUpList;
            TargetMall = mall;
        }

        // 填充属性
        public async Task<PropUpload> DoFill()
        {
            // 品牌忽略处理
            if (TargetProp.Name == Define.AttrBrand)
            {
                // IgnoreForce always drops the brand, while IgnoreIfNotRequired drops it only when
                // the template is optional.
                if (UploadParam.BrandProc == EBrandProc.IgnoreForce)
                    return null;
                if (UploadParam.BrandProc == EBrandProc.IgnoreIfNotRequired && !TargetProp.IsRequired)
                    return null;
            }

            // 其他属性的忽略
            if (!FixPlatformBug(TargetProp))
            {
                return null;
            }

            if (!Methods.ContainsKey(TargetProp.CtrlType))
            {
                return null;
            }

            // 查询属性值
            AttrExtracter extracter = new AttrExtracter(TargetProp, TargetItem, UploadParam.UseDefaultProp);
            // An empty value is accepted only for Optional controls with RandPropOption set, where
            // OptionExtracter may then pick a random option.
            var value = extracter.GetAttrValue();
            if (string.IsNullOrEmpty(value) &&
                (TargetProp.CtrlType != ECtrlType.Optional || !UploadParam.RandPropOption))
            {
                GLogger.Warning($"属性适配: {TargetProp} 查询属性值失败");
                return null;
            }

            // 属性填充处理
            var up = new PropUpload();
            up.Template = TargetProp;
            // A failed filler discards the partly filled PropUpload.
            if (!await Methods[TargetProp.CtrlType](up, value))
                return null;
            return up;
        }

        // 输入控件
        public async Task<bool> DoFill_Input(PropUpload up, string value)
        {
            // 有单位的属性特殊处理
            if (TargetProp.Units.Count > 0)
            {
                // With units, the value must split into a number and a unit through
                // ExtractNumAndUnit, and ValueType is not consulted.
                if (!ExtractNumAndUnit(value, TargetProp.Units, out string number, out string unit))
                {
                    return false;
                }
                up.Value = number;
                up.ValueUnit = unit;
                return true;
            }

            // string不以ValueType为准开展解析动作,方便按平台本身的需求走
            switch (TargetProp.ValueType)
            {
                // 跟dataType == DataType.String有重复，但保险起见还是放一起
                case EValueType.Text:
                    up.Value = value;
                    return true;
                // 数值
                case EValueType.Number:
                    // Number values must pass StringTool.IsInteger, while absolute and relative
                    // time values are never filled.
                    if (!StringTool.IsInteger(value)) return false;
                    up.Value = value;
                    return true;
                // 绝对时间
                case EValueType.AbsoluteTime:
                // 相对时间
                case EValueType.RelativeTime:
                    return false;
                default:
                    return false;
            }
        }

        // 单时间选择 - 年月
        public async Task<bool> DoFill_SingleTimeYM(PropUpload up, string value)
        {
            var dateStr = StringTool.ExtractDate(value);
            if (string.IsNullOrEmpty(dateStr)) return false;

            // Relies on ExtractDate returning text that Convert.ToDateTime can parse; otherwise
            // the conversion throws.
            var dateTime = Convert.ToDateTime(dateStr);
            up.Value = dateTime.ToString("yyyy-MM");
            return true;
        }

        // 单时间选择 - 年月日
        public async Task<bool> DoFill_SingleTimeYMD(PropUpload up, string value)
        {
            var dateStr = StringTool.ExtractDate(value);
            if (string.IsNullOrEmpty(dateStr)) return false;

            var dateTime = Convert.ToDateTime(dateStr);
            up.Value = dateTime.ToString("yyyy-MM-dd");
            return true;
        }

        // 填充二维参数：规格数字，单位
        public async Task<bool> DoFill_Product2D(PropUpload up, string value)
        {
            // For example, "10x20cm" gives Value 10, Value2 20 and unit cm, which MmsAddItem later
            // sends as "10,20".
            if (!ExtractStandUnit(value, out var num_1, out var num_2, out var unit))
                return false;

            up.Value = num_1;
            up.Value2 = num_2;
            up.ValueUnit = unit;
            return true;
        }

        public async Task<bool> DoFill_Optional(PropUpload up, string value)
        {
            var extracter = new OptionExtracter(TargetProp, TargetItem,
                                UploadParam, FilledUpList, TargetMall);
            var option = await extracter.GetOption(value);
            if (option == null)
                return false;
            up.OptionVid = option.Vid;
            return true;
        }

        /// <summary>
        /// Returns false to skip a property. 3C认证证书编号 is always kept, but its shared template
        /// object is changed to optional. Other required properties are kept, while optional 厂址 and
        /// 厂名 are skipped.
        /// </summary>
        private bool FixPlatformBug(PropTemplate tmpl)
        {
            // 非必填项没有填对，不上传置空
            if (tmpl.Name == "3C认证证书编号")
            {
                tmpl.IsRequired = false;
                return true;
            }
            if (tmpl.IsRequired)
                return true;

            // 没必要怎么填写的厂地和厂名的不生代表了
            if (tmpl.Name == "厂址") return false;
            if (tmpl.Name == "厂名") return false;

            return true;
        }

        // 单位换算
        private bool ExtractNumAndUnit(string value, List<string> standUnitList,
                out string standNumber, out string standUnit)
        {
            standNumber = string.Empty;
            standUnit = string.Empty;

            // 单位相对于1000的倍率的定义
            var unitMultiDict = new Dictionary<string, float>()
            {
                { "l", 1000 },
                { "mL", 1 },
                { "kg", 1000 },
                { "g", 1 },
                { "km", 1000 },
                { "m", 1 },
                { "cm", 0.01f },
                { "mm", 0.001f },
                { "元", 1 },
                { "美元", 7 },
                { "天", 1 },
                { "月", 30 },
                { "年", 365 },
            };

            // 提取value的内容，和单位
            var strNum = StringTool.RegexExtract(value, "(?<u>[0-9.]+)");
            var strUnit = StringTool.RegexExtract(value, "(?<u>[^0-9.]+$)");
            // Trailing non-numeric text longer than two characters is rejected.
            if (strUnit.Length > 2)
            {
                return false;
            }

            // 判断数字是否规范
            if (!float.TryParse(strNum, out float floatNum))
            {
                return false;
            }

            // 直接匹配
            foreach (var stdUnit in standUnitList)
            {
                // A unit already on the platform list is kept with the number unchanged, compared
                // without regard to case.
                if (stdUnit.ToLower() == strUnit.ToLower())
                {
                    standNumber = strNum;
                    standUnit = stdUnit;
                    return true;
                }
            }

            // 匹配成功后, 系数被处理成需要乘除基础系数。
            // 比如要上传单位的系数都是相对 0.01 的系数，那个value的单位是0.001,现在匹配出来
            // 如果上传的是0.001 直接乘标准系数 1
            // 如果上传的是0.01 就是一个value的单位 / 标准系数，也就是1/10
            // 如果上传的是0.0001 就是一个value的单位 * 标准系数，1 * 10
            // 最后的结果是就是 1000(标准系数) / 标准系数(单位系数)
            var valueMulti = 1f; // value的系数
            // An input unit that is not in the table keeps factor 1.
            foreach (var pair in unitMultiDict)
            {
                if (pair.Key.ToLower() == strUnit.ToLower())
                {
                    valueMulti = pair.Value;
                    break;
                }
            }
            var standMulti = 1f; // 标准的系数
            standUnit = string.Empty;
            // The target is the first table entry, in enumeration order, that also appears in
            // standUnitList; if none does, the conversion fails.
            foreach (var pair in unitMultiDict)
            {
                bool found = false;
                foreach (var stdUnit in standUnitList)
                {
                    if (stdUnit.ToLower() == pair.Key.ToLower())
                    {
                        standUnit = stdUnit;
                        standMulti = pair.Value;
                        found = true;
                        break;
                    }
                }
                if (found) break;
            }
            if (string.IsNullOrEmpty(standUnit))
            {
                return false;
            }
            // For example, 1.5kg with units [g] has no direct match. kg has factor 1000 and g has
            // factor 1, so the number becomes 1500 with unit g.
            standNumber = (floatNum * valueMulti / standMulti).ToString();
            return true;
        }

        // 提取平台的标准多数字单位属性
        private bool ExtractStandUnit(string value, out string num_1, out string num_2, out string unit)
        {
            unit = num_2 = num_1 = string.Empty;

            // Only digits count here: the first run is num_1 and the second is num_2, which
            // defaults to num_1. For example, 500ml gives 500, 500 and ml. The unit must be
            // trailing Latin letters, so a value ending in a digit or a non-Latin unit fails.
            Regex regex = new Regex("[0-9]+");
            var match = regex.Match(value);
            if (!match.Success)
                return false;

            num_1 = match.Groups[0].Value;
            var match2 = match.NextMatch();
            num_2 = match2.Success ? match2.Groups[0].Value : num_1;

            regex = new Regex("[a-zA-Z]+$");
            match = regex.Match(value);
            if (!match.Success)
                return false;

            unit = match.Groups[0].Value;
            return true;
        }
    }
}
