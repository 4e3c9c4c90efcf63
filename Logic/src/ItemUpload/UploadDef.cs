using System;

namespace Logic.ItemUpload
{
    /// <summary>
    /// 归并
    /// </summary>
    public enum ECateMethod
    {
        AutoMatch, UseSource, FixOne
    }

    /// <summary>
    /// 品牌处理
    /// </summary>
    public enum EBrandProc
    {
        FollowSource, IgnoreIfNotRequired, IgnoreForce, Random, Custom
    }

    /// <summary>
    /// 发货时间
    /// </summary>
    public enum ESendTimeProc
    {
        None, RejectExceed2Days, RejectExceed3Days
    }

    /// <summary>
    /// 运费
    /// </summary>
    public enum EPostageProc
    {
        None, Filter, AddtoPrice
    }

    /// <summary>
    /// 分配
    /// </summary>
    public enum EMallAllot
    {
        /// <summary>
        /// Ways of spreading copied products over target shops.
        /// </summary>
        Sequence, Loop, Random, Each
    }
}
