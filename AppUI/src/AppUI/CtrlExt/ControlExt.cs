using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using AppBase.Common;
using AppBase.ItemAnalyze;

namespace AppUI.CtrlExt
{
    /// <summary>
    /// 树控件与下拉框的扩展方法
    /// </summary>
    public static class ControlExt
    {
        /// <summary>
        /// 按 Tag 查找节点, 包括各级子节点. 找不到返回 null
        /// </summary>
        public static TreeNode FindNodeByTag(this TreeNodeCollection nodes, object tag)
        {
            // The search is depth-first: a node is checked before its children, and the first
            // match wins. Tags are compared with Equals.
            foreach (TreeNode node in nodes)
            {
                if (Equals(node.Tag, tag)) return node;
                var found = node.Nodes.FindNodeByTag(tag);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// 设置选中项并触发 SelectedIndexChanged, 即使序号没有变化. 超出范围时选第一项(没有项时为 -1)
        /// </summary>
        public static void SetSelectedIndex(this ComboBox cbo, int index)
        {
            if (index < 0 || index >= cbo.Items.Count)
                index = cbo.Items.Count > 0 ? 0 : -1;
            // Setting the same index again raises no event. It is reset to -1 first, so handlers
            // see two changes, the first with -1.
            if (cbo.SelectedIndex == index && index != -1)
                cbo.SelectedIndex = -1;
            cbo.SelectedIndex = index;
        }

        /// <summary>
        /// 按平台填入商品分析方式, 顺序与枚举一致, 选中序号可直接转换为枚举
        /// </summary>
        public static void BindAnalyzeMethod(this ComboBox cbo, EPlat plat)
        {
            Type type;
            switch (plat)
            {
                case EPlat.Pinduoduo: type = typeof(EAnalyzeMethod_PinDD); break;
                case EPlat.Taobao: type = typeof(EAnalyzeMethod_TaoBao); break;
                case EPlat.Ali1688: type = typeof(EAnalyzeMethod_1688); break;
                // Other platforms return before Clear, so the combo box keeps its existing items.
                default: return;
            }
            cbo.Items.Clear();
            // Items follow Enum.GetValues order, which is by value. The index equals the enum
            // value only while values run 0, 1, 2 without gaps.
            foreach (var val in Enum.GetValues(type))
            {
                cbo.Items.Add(GetEnumText(type, val));
            }
        }

        /// <summary>
        /// 枚举项的显示文字: 有 Description 时用它, 否则用名字
        /// </summary>
        static string GetEnumText(Type type, object val)
        {
            string name = Enum.GetName(type, val);
            var attr = type.GetField(name).GetCustomAttribute<DescriptionAttribute>();
            return attr != null ? attr.Description : name;
        }
    }
}
