using System.Data.SQLite;
using System.Threading.Tasks;
using Base;
using Logic.MallDef;

namespace Logic.DataBase
{
    /// <summary>
    /// 多个店铺数据
    /// </summary>
    public interface IMallData
    {
        //查询店铺列表，加到Engine的 MallMap 中
        Task QueryMallList();

        //存储所有：基础信息、模板
        Task<bool> SaveAll(Mall mall);

        //存储cookie
        Task<bool> SaveCookie(Mall mall);

        //存储模板：基础信息、类目属性、关键词、标题冲关
        Task<bool> SaveTmpl(Mall mall);

        //删除一个店铺并断开连接
        Task<bool> DeleteMall(Mall mall);
    }
}
