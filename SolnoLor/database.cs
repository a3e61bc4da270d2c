using SQLite;
using System;
using System.Threading.Tasks;

namespace SolnoLor
{
    public class Database
    {
        public SQLiteAsyncConnection con2;
        string dbPath = "";
        private async Task Init(string dbPath)
        {
            con2 = new SQLiteAsyncConnection(dbPath);
            // CreateTableAsync only adds missing tables or columns, so this can run on every
            // start.
            await con2.CreateTableAsync<Stok>();
            await con2.CreateTableAsync<Sayim>();
        }
        public Database(string _dbPath)
        {
            dbPath = _dbPath;

            // Waits for the tables, so no query runs before they exist and an error in Init is
            // thrown here. App builds this on a worker thread, where Init's awaits do not need the
            // main thread.
            Init(dbPath).Wait();
          
        }

    }

}
