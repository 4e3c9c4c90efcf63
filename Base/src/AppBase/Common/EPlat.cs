namespace AppBase.Common
{
    /// <summary>
    /// 平台
    /// </summary>
    public enum EPlat
    {
        /// <summary>
        /// SrcItemIdEnt indexes "PTMADL" by this value. Reordering changes the codes, and a new
        /// value needs its own letter.
        /// </summary>
        Pinduoduo,
        Taobao,
        Tmall,
        Ali1688,
        Duo,
        Ali,
    }
}
