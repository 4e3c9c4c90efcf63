/*
 * Stores shop accounts in a SQLite table, one row per account. Building an instance opens the
 * connection and creates the table if it is missing. QueryMallList reads every row and passes each
 * one to MallMgr to rebuild the shops in memory. Each save or delete first calls CheckRecord,
 * which inserts a bare row for an unknown account, so the following update always has a row to
 * change. Values are placed into the SQL text after Escape doubles their single quotes.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Threading.Tasks;
using AppBase.Common;
using AppBase.DataBase;
using Base;
using Logic.Api;
using Logic.MallDef;

namespace Logic.DataBase
{
    public class MallLocalDB : IMallData
    {
        static readonly string db_path = UtilFolder.LocalDB + "/mall.db";
        /// <summary>
        /// Static, so all instances share one connection, and each constructor replaces it.
        /// </summary>
        static SQLiteConnection Connection;

        public MallLocalDB()
        {
            Connection = SqliteHelper.GetConnection(db_path);
            InitTable();
        }

        /// <summary>
        /// Doubling quotes keeps a value inside its quoted SQL literal: a'b is written as 'a''b'. A
        /// null value gives null, which interpolation and string.Format write as nothing, so the
        /// column receives an empty string.
        /// </summary>
        private static string Escape(object value)
        {
            return value?.ToString().Replace("'", "''");
        }

        private async void InitTable()
        {
            // Returns early when the table already exists, so rows from earlier runs are kept.
            if (await SqliteHelper.HasTable(Connection, "malllist")) return;

            // back_0 to back_9 are spare text columns. This class uses back_0 for the serialized
            // auth list and back_1 for the merchant.
            string cmd = @"create table malllist (
account varchar(128), 
password varchar(128), 
nick varchar(128), 
groupName varchar(128),
catename varchar(128), 
remarks varchar(128), 
cookie text,
loginStamp bigint,
tmplName varchar(256),
tmplId varchar(128),
back_0 text,
back_1 text,
back_2 text,
back_3 text,
back_4 text,
back_5 text,
back_6 text,
back_7 text,
back_8 text,
back_9 text)";
            SqliteHelper.ExecuteNonQueryAsync(Connection, cmd);
        }

        /// <summary>
        /// Returns true when a row already exists or the insert added one. It returns false only
        /// when the insert changed no rows.
        /// </summary>
        private async Task<bool> CheckRecord(Mall mall)
        {
            string cmd = $"select count(*) from malllist where account='{Escape(mall.Account)}'";
            int n = await SqliteHelper.ExecuteScalarAsync<int>(Connection, cmd);
            if (n > 0) return true;

            cmd = $"insert into malllist(account) values('{Escape(mall.Account)}')";
            n = await SqliteHelper.ExecuteNonQueryAsync(Connection, cmd);
            return n > 0;
        }

        public async Task QueryMallList()
        {
            string cmd = "select * from malllist";
            DbDataReader reader = await SqliteHelper.ExecuteReaderAsync(Connection, cmd);
            while (await reader.ReadAsync())
            {
                string account = SqliteHelper.GetValue<string>(reader, "account");
                string pwd = SqliteHelper.GetValue<string>(reader, "password");
                string nick = SqliteHelper.GetValue<string>(reader, "nick");
                string group = SqliteHelper.GetValue<string>(reader, "groupName");
                string cate = SqliteHelper.GetValue<string>(reader, "cateName");
                // The merchant is read from back_1 and the auth list from back_0, matching the
                // columns SaveAll writes.
                string merchant = SqliteHelper.GetValue<string>(reader, "back_1");
                string remarks = SqliteHelper.GetValue<string>(reader, "remarks");
                string ent_cookie = SqliteHelper.GetValue<string>(reader, "cookie");
                long stamp = SqliteHelper.GetValue<long>(reader, "loginStamp");
                string tmplName = SqliteHelper.GetValue<string>(reader, "tmplName");
                string tmplId = SqliteHelper.GetValue<string>(reader, "tmplId");
                string ent_auth = SqliteHelper.GetValue<string>(reader, "back_0");

                // The cookie and back_0 columns hold the text that GetEnt produced when saving. It
                // is parsed back into objects here.
                TCookies cookies = TCookies.FromEnt(ent_cookie);
                List<AuthInfo> auth = ListExt.FromEnt<AuthInfo>(ent_auth);
                Singleton<MallMgr>.Instance.CreateMallFromDB(account, pwd, nick, group, cate, merchant, remarks,
                    cookies, stamp, tmplName, tmplId, auth);
            }
        }

        public async Task<bool> SaveAll(Mall mall)
        {
            if (!await CheckRecord(mall)) return false;

            string ent_cookie = mall.Cookies.GetEnt();
            string ent_auth = ListExt.GetEnt(mall.AuthInfos);
            // loginStamp is numeric, so it is written without quotes. Columns back_2 to back_9 are
            // left unchanged.
            string cmd = string.Format(@"update malllist set 
password='{0}',
nick='{1}',
groupName='{2}',
cateName='{3}',
remarks='{4}',
cookie='{5}',
loginStamp={6},
tmplName='{7}',
tmplId='{8}',
back_0='{9}',
back_1='{10}'
where account='{11}'", Escape(mall.Password), Escape(mall.Name), Escape(mall.Group), Escape(mall.Cate),
                Escape(mall.Remarks), Escape(ent_cookie), mall.LoginStamp, Escape(mall.CostTmplName), Escape(mall.CostTmplId), 
                Escape(ent_auth), Escape(mall.Merchant), Escape(mall.Account));
            int n = await SqliteHelper.ExecuteNonQueryAsync(Connection, cmd);
            // n is the number of rows that matched the account. Zero means nothing was updated.
            return n > 0;
        }

        public async Task<bool> SaveCookie(Mall mall)
        {
            if (!await CheckRecord(mall)) return false;

            string ent = mall.Cookies.GetEnt();
            string cmd = $"update malllist set cookie='{Escape(ent)}' where account='{Escape(mall.Account)}'";
            int n = await SqliteHelper.ExecuteNonQueryAsync(Connection, cmd);
            return n > 0;
        }

        public async Task<bool> SaveTmpl(Mall mall)
        {
            if (!await CheckRecord(mall)) return false;

            string cmd = $"update malllist set tmplName='{Escape(mall.CostTmplName)}',tmplId='{Escape(mall.CostTmplId)}' where account='{Escape(mall.Account)}'";
            return await SqliteHelper.ExecuteNonQueryAsync(Connection, cmd) > 0;
        }

        /// <summary>
        /// Because CheckRecord first inserts a missing row, deleting an unknown account inserts it
        /// and then removes it, returning true.
        /// </summary>
        public async Task<bool> DeleteMall(Mall mall)
        {
            if (!await CheckRecord(mall)) return false;
            string cmd = $"delete from malllist where account='{Escape(mall.Account)}'";
            int n = await SqliteHelper.ExecuteNonQueryAsync(Connection, cmd);
            return n > 0;
        }
    }
}
