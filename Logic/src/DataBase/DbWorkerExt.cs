/*
 * Holds the mall data store, which Init sets to a new MallLocalDB.
 */
using Base;

namespace Logic.DataBase
{
    public static class DbWorkerExt
    {
        public static IMallData MallDB { get; private set; }

        public static void Init()
        {
            MallDB = new MallLocalDB();
        }
    }
}
