/*
 * Keeps the in-memory list of malls and mirrors changes to the database through MallDB.
 * CreateMallFromDB rebuilds a mall from stored fields, cookies and auth records without writing
 * back. CreateMall rejects a duplicate account and saves the new mall. Both paths go through
 * AddMall, which raises Mall.OnAddMall, while DeleteMall removes the mall, deletes it from the
 * database and raises Mall.OnDeleteMall. Login checks queue one task per mall on a single-slot
 * pool and show a message when that pool ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Base;
using Base.MTask;
using AppBase;
using static Logic.DataBase.DbWorkerExt;

namespace Logic.MallDef
{
    public class MallMgr : Singleton<MallMgr>
    {
        /// <summary>
        /// One slot, so login checks are processed one mall at a time.
        /// </summary>
        TaskPool Pool = new TaskPool(1);


        public List<Mall> AllMalls = new List<Mall>();


        public async void ReadMallListFromDB()
        {
            await MallDB.QueryMallList();
            // Login checks run automatically only for 20 malls or fewer. ToList passes a snapshot,
            // so later changes to AllMalls do not alter the queued set.
            if (AllMalls.Count <= 20) CheckLogin(AllMalls.ToList());
        }

        public void CreateMallFromDB(string account, string password, string name, string group, string cate, string merchant, string remarks, TCookies cookies, long loginStamp, string tmplName, string tmplId, List<Api.AuthInfo> auth)
        {
            Mall mall = new Mall(account)
            {
                Password = password,
                Name = name,
                Group = group,
                Cate = cate,
                Merchant = merchant,
                Remarks = remarks,
                LoginStamp = loginStamp,
                CostTmplName = tmplName,
                CostTmplId = tmplId,
            };
            mall.ResetCookies(cookies);
            mall.AuthInfos = auth;

            AddMall(mall);
        }

        public Mall CreateMall(string account, string password = null, string group = null)
        {
            // Returns null for an existing account, so callers must check the result; no database
            // write happens in that case.
            if (HasMall(account)) return null;
            Mall mall = new Mall(account)
            {
                Password = password,
                Group = group
            };

            AddMall(mall);

            // 写数据库
            MallDB.SaveAll(mall);

            return mall;
        }

        void AddMall(Mall mall)
        {
            AllMalls.Add(mall);
            Mall.OnAddMall?.Invoke(mall);
        }

        public void DeleteMall(Mall mall)
        {
            // Unknown malls are ignored: no database delete and no OnDeleteMall event.
            if (!AllMalls.Contains(mall)) return;

            AllMalls.Remove(mall);

            // 从数据库中删除
            MallDB.DeleteMall(mall);

            Mall.OnDeleteMall?.Invoke(mall);
        }

        public bool HasMall(string account)
        {
            return GetMall(account) != null;
        }

        public Mall GetMall(string account)
        {
            // Find returns the first match or null. Accounts are compared with string ==, which is
            // ordinal and case-sensitive.
            return AllMalls.Find(o => o.Account == account);
        }


        public string GetDisplayName(string account)
        {
            Mall mall = GetMall(account);
            // An unknown account yields an empty string rather than null.
            return mall == null ? string.Empty : mall.DisplayName;
        }



        public List<Mall> GetLoginedMalls() => AllMalls.Where(o => o.IsLogined).ToList();

        /// <summary>
        /// 获取已授权的Mall
        /// </summary>
        public List<Mall> GetAuthedMalls(Api.EApiFunc apiFunc) => AllMalls.Where(o => o.IsAuthed(apiFunc)).ToList();

        public Mall GetRandLoginedMall()
        {
            List<Mall> mallList = GetLoginedMalls();
            return mallList.RandElement();
        }






        public void CheckLogin(IList<Mall> list)
        {
            // An empty list returns here, before OnEnded is assigned, so no completion message
            // appears.
            if (list.Count == 0) return;

            foreach (var mall in list)
            {
                MallCheckLoginTask task = new MallCheckLoginTask()
                {
                    TargetMall = mall,
                    Delay = 200,
                };
                Pool.AddTask(task);
            }
            // Assigned after the tasks are added, and it replaces any handler set by an earlier
            // call.
            Pool.OnEnded = OnCheckEnded;
        }

        public void StopCheck()
        {
            // Interrupt is not awaited, so StopCheck returns before the pool has actually stopped.
            Pool.Interrupt();
        }

        void OnCheckEnded(TaskPool pool)
        {
            Displayer.Instance.MessageOk("检查完毕");
        }
    }
}
