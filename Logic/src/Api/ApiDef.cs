/*
 * Codes for the API function area and the registered API program.
 */
namespace Logic.Api
{
    //API类型, 1拼多多主站，2商品API，3订单API
    public enum EApiFunc
    {
        Unknown, Any, Item, Order
    }
    
    //API程序
    public enum EApiId
    {
        Unknown, Item, Count
    }
}
