using Newtonsoft.Json;
using Base;
using Logic.DataBase;
using Logic.MallDef;

namespace Logic.Common
{
    //检查本服务状态
    public enum ELoginState
    {
        Login_Un, Login_Ing, Login_Success, Login_Failure, Login_Invalid
    }

    public enum EAvalParts
    {
        /// <summary>
        /// Powers of two, so several parts can be combined as flags in one int.
        /// </summary>
        Login = 1, ApiAny = 2, ApiItem = 4, ApiOrder = 8
    }

    //访问方式
    public enum ETouchMode
    {
        MmsOnly, ApiOnly, MmsFirst, ApiFirst
    }

    //属性控件类型
    /// <summary>
    /// 属性控制类型，决定了属性的配置方式
    /// </summary>
    public enum ECtrlType
    {
        /// <summary>
        /// 输入，如果属性没有选项，则允许用户输入属性值
        /// </summary>
        Input = 0,

        /// <summary>
        /// 可选，属性有选项
        /// </summary>
        Optional = 1,

        /// <summary>
        /// 输入并可选
        /// </summary>
        InputOrOptional = 3,

        /// <summary>
        /// 单时间--年月日
        /// </summary>
        SingleTimeYMD = 5,

        /// <summary>
        /// 双时间--年月日
        /// </summary>
        DoubleTimeYMD = 6,

        /// <summary>
        /// 单时间--年月
        /// </summary>
        SingleTimeYM = 7,

        /// <summary>
        /// 双时间--年月
        /// </summary>
        DoubletimeYM = 8,

        /// <summary>
        /// 调色板
        /// </summary>
        ColorPalette = 9,

        /// <summary>
        /// 尺寸选择器
        /// </summary>
        SizeSelector = 10,

        /// <summary>
        /// 输入范围
        /// </summary>
        InputRange = 11,

        /// <summary>
        /// 二维商品
        /// </summary>
        Product2D = 12,

        /// <summary>
        /// 三维商品
        /// </summary>
        Product3D = 13
    }

    //属性值类型
    /// <summary>
    /// 属性值类型
    /// </summary>
    public enum EValueType
    {
        /// <summary>
        /// Cast from value_type in the reply; the numbers must match the API, and 2 and 3 are
        /// unnamed.
        /// </summary>
        Text = 0, Number = 1, AbsoluteTime = 4, RelativeTime = 5
    }
}
