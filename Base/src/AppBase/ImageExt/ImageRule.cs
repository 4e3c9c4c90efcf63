namespace AppBase.ImageExt
{
    /// <summary>
    /// 图片转换规则: 宽高范围(0 表示不限), 最大字节数, 是否要正方形
    /// </summary>
    public class ImageRule
    {
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        public int MinHeight { get; set; }
        public int MaxHeight { get; set; }
        /// <summary>
        /// 最大字节数, 0 表示不限
        /// </summary>
        public int MaxCapacity { get; set; }
        public bool NeedSquare { get; set; }
    }
}
