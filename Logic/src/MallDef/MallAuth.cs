using Base;
using Base.Http;
using Base.MTask;
using Logic.Api;
using Logic.Common;
using Logic.DataBase;
using System.Threading.Tasks;

namespace Logic.MallDef
{
    public class MallAuth
    {
        public static async Task<bool> ExchangeCode(string code)
        {
            // 既查updateItem又查onrder
            TaskPoolSelector<MallAuthInfo> selector = new TaskPoolSelector<MallAuthInfo>();
            selector.ParalCount = 4;
            // One token exchange runs for each registered id, from Item up to Count.
            for (EApiId apiId=EApiId.Item; apiId < EApiId.Count; apiId++)
            {
                ApiCreateToken task = new ApiCreateToken();
                task.ApiId = apiId;
                task.Code = code;
                selector.AddTaskRet(task);
            }
            // 为创建的账户等待
            await selector.AwaitDrive();

            // Fails unless the selector produced a successful result, showing the gateway's error;
            // the shop account comes from that result.
            if (!selector.RetInfo)
            {
                AppBase.Displayer.Instance.MessageError(selector.RetInfo.Message);
                return false;
            }
            MallAuthInfo info = selector.RetInfo.Result;
            Mall mall = MallMgr.Instance.GetMall(info.MallAccount);
            if (mall == null)
            {
                // A shop unknown locally is created from the authorization alone, with no password
                // or name.
                mall = MallMgr.Instance.CreateMall(info.MallAccount, null, null);
            }
            mall.SetAuthInfo(info.AuthInfo);
            // 请求
            ApiQueryMallInfo infoTask = new ApiQueryMallInfo();
            infoTask.Mall = mall;
            infoTask.ApiId = info.AuthInfo.ApiId;
            // 等待
            await infoTask.AwaitDrive();
            // A failed info query still keeps the authorization and saves the shop; only the name
            // and category fields stay empty.
            if (infoTask.IsSuccess)
            {
                mall.SetPlatInfo(infoTask.RetValue);
            }
            // 自动选择运费模板
            mall.AutoChoseCostTmpl();
            DbWorkerExt.MallDB.SaveAll(mall);
            return true;
        }
    }
}
