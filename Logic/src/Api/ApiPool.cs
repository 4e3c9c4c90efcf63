/*
 * Static registry that maps API program ids to their credential entities and is filled once by the
 * static constructor; only the Item program is registered, and GetApi looks ids up in that map.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Base;
using Base.Http;
using Logic.MallDef;

namespace Logic.Api
{
    public static class ApiPool
    {
        static Dictionary<EApiId, ApiEntity> ApiMap;

        static ApiPool()
        {
            ApiMap = new Dictionary<EApiId, ApiEntity>();
            ApiMap[EApiId.Item] = new ApiEntity(EApiId.Item, EApiFunc.Item, "示例应用", "YOUR_CLIENT_ID", "YOUR_CLIENT_SECRET", "http://redirect.example/", "0");
        }

        public static ApiEntity GetApi(EApiId apiId) { return ApiMap.GetValue(apiId); }
    }
}
