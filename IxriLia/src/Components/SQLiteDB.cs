/*
 * Sets up the application's two local SQLite files and keeps their schemas current. The static
 * SQLiteDB holder creates one FTDatabase for trade records and one QuotesDatabase for historical
 * quotes when its fields are first touched. Each constructor opens a short-lived connection,
 * creates missing tables and indexes, and logs any error instead of throwing. FTDatabase may also
 * rebuild Trades to add the broker commission column. QuotesDatabase then fills the TimeFrames
 * lookup table with one row per minute of the day, holding the bucket index of that minute for
 * each frame size.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace IxriLia.Components
{
    /// <summary>
    /// Both fields are set by static initializers, so each database's constructor, with its schema
    /// work, runs once when SQLiteDB is first used.
    /// </summary>
    static class SQLiteDB
    {
        /// <summary>
        /// Основная база с данными торговли
        /// </summary>
        public static FTDatabase db = new FTDatabase();

        /// <summary>
        /// База с историческими котировками
        /// </summary>
        public static QuotesDatabase quotes_db = new QuotesDatabase();
    }

    public class FTDatabase : SQLiteDatabase
    {
        /// <summary>
        /// The base constructor places the file at Program.ConfigPath/IxriLia.db and builds
        /// connectionString, which every statement below uses.
        /// </summary>
        public FTDatabase() : base(Program.ConfigPath, "IxriLia.db") {
            // Each CREATE uses IF NOT EXISTS, so running this on every start leaves existing
            // tables and rows untouched.
            string tables_sql = @"
            CREATE TABLE IF NOT EXISTS [Trades] (
                [id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
                [account] text NOT NULL,
                [clientcode] text NOT NULL,
                [classcode] text NOT NULL,
                [seccode] text NOT NULL,
                [date_time] datetime NOT NULL,
                [number] integer NOT NULL,
                [order_number] integer NOT NULL,
                [price] decimal NOT NULL,
                [type] int NOT NULL,
                [quantity] int NOT NULL,
                [volume] decimal NOT NULL,
                [broker_comission] decimal NOT NULL DEFAULT 0,
                [clearing_commission] decimal NOT NULL DEFAULT 0,
                [exchange_commission] decimal NOT NULL DEFAULT 0,
                [trading_system_commission] decimal NOT NULL DEFAULT 0,
                [use_calculation] int NOT NULL DEFAULT 1,
                [emulator] int NOT NULL DEFAULT 0
            );           
            CREATE INDEX IF NOT EXISTS [IX_account_clientcode] ON [Trades] ([account], [clientcode]);
            CREATE INDEX IF NOT EXISTS [IX_use_calculation] ON [Trades] ([use_calculation]);
            CREATE INDEX IF NOT EXISTS [IX_seccode] ON [Trades] ([seccode]);
            CREATE INDEX IF NOT EXISTS [IX_emulator] ON [Trades] ([emulator]);
            CREATE INDEX IF NOT EXISTS [IX_number] ON [Trades] ([number]);

            CREATE TABLE IF NOT EXISTS [Commission] (
                [id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
                [account] text NOT NULL,
                [clientcode] text NOT NULL,
                [seccode] text NOT NULL,
                [emulator] int NOT NULL,
                [type] int NOT NULL DEFAULT 0,
                [brocker_open] decimal NOT NULL DEFAULT 0,
                [brocker_close] decimal NOT NULL DEFAULT 0,
                [ts_open] decimal NOT NULL DEFAULT 0,
                [ts_close] decimal NOT NULL DEFAULT 0,
                [ts_use] int NOT NULL DEFAULT 0
            );
            CREATE INDEX IF NOT EXISTS [IX_account_clientcode_seccode_emulator] ON [Commission] ([account], [clientcode], [seccode], [emulator]);
            ";

            //обновление структуры таблицы Trades
            string trades_update_sql = @"
                BEGIN TRANSACTION;
                CREATE TABLE sqlitestudio_temp_table AS SELECT * FROM Trades;
                DROP TABLE Trades;
                CREATE TABLE Trades (
                    id                        INTEGER  PRIMARY KEY AUTOINCREMENT NOT NULL,
                    account                   TEXT     NOT NULL,
                    clientcode                TEXT     NOT NULL,
                    classcode                 TEXT     NOT NULL,
                    seccode                   TEXT     NOT NULL,
                    date_time                 DATETIME NOT NULL,
                    number                    INTEGER  NOT NULL,
                    order_number              INTEGER  NOT NULL,
                    price                     DECIMAL  NOT NULL,
                    type                      INT      NOT NULL,
                    quantity                  INT      NOT NULL,
                    volume                    DECIMAL  NOT NULL,
                    broker_comission          DECIMAL  NOT NULL DEFAULT 0,
                    clearing_commission       DECIMAL  NOT NULL DEFAULT 0,
                    exchange_commission       DECIMAL  NOT NULL DEFAULT 0,
                    trading_system_commission DECIMAL  NOT NULL DEFAULT 0,
                    use_calculation           INT      NOT NULL DEFAULT 1,
                    emulator                  INT      NOT NULL DEFAULT 0
                );

                INSERT INTO Trades (
                    id,
                    account,
                    clientcode,
                    classcode,
                    seccode,
                    date_time,
                    number,
                    order_number,
                    price,
                    type,
                    quantity,
                    volume,
                    broker_comission,
                    clearing_commission,
                    exchange_commission,
                    trading_system_commission,
                    use_calculation,
                    emulator)
                SELECT id,
                    account,
                    clientcode,
                    classcode,
                    seccode,
                    date_time,
                    number,
                    order_number,
                    price,
                    type,
                    quantity,
                    volume,
                    0,
                    clearing_commission,
                    exchange_commission,
                    trading_system_commission,
                    use_calculation,
                    emulator
                FROM sqlitestudio_temp_table;

                DROP TABLE sqlitestudio_temp_table;

                CREATE INDEX IX_account_clientcode ON Trades (account, clientcode);
                CREATE INDEX IX_use_calculation ON Trades (use_calculation);
                CREATE INDEX IX_seccode ON Trades (seccode);
                CREATE INDEX IX_emulator ON Trades (emulator);
                CREATE INDEX IX_number ON Trades (number);
                
                COMMIT;
            ";

            // The constructor uses its own connection, separate from the helper methods, because
            // several statements run together in one command.
            using (var conn = new SQLiteConnection(connectionString))
            {
                try
                {
                    conn.Open();
                    // All CREATE statements in the string run in this single ExecuteNonQuery call.
                    using (var cmd = new SQLiteCommand(tables_sql, conn))
                    {
                        cmd.ExecuteNonQuery();
                    }

                    //обновляем при необходимости
                    if(!isColumnExists("Trades", "broker_comission"))
                    {
                        // Trades is rebuilt only when an older table lacks broker_comission; a
                        // table just created above already has it and skips this step.
                        using (var cmd = new SQLiteCommand(trades_update_sql, conn))
                        {
                            // The script copies Trades to a temporary table, recreates Trades,
                            // copies the rows back with broker_comission set to 0, and restores
                            // the indexes dropped with the old table. The BEGIN/COMMIT pair keeps
                            // those steps in one transaction.
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors are only logged, so the object is still built and later calls work
                    // against whatever schema exists.
                    Log.LogHelper.ErrorException(e.Message, e);
                }
            }
        }
    }

    public class QuotesDatabase : SQLiteDatabase
    {
        /// <summary>
        /// The quotes live in a separate file, Quotes.db, in the same directory as the trade
        /// database.
        /// </summary>
        public QuotesDatabase() : base(Program.ConfigPath, "Quotes.db")
        {
            // TimeFrames maps a minute-of-day string to the bucket number of that minute for each
            // frame size from m5 to h4.
            string tables_sql = @"
            CREATE TABLE IF NOT EXISTS [QuotesHistory] (
                [date_time] integer NOT NULL,
                [secid] integer NOT NULL,
                [open] decimal NOT NULL,
                [close] decimal NOT NULL,
                [low] decimal NOT NULL,
                [high] decimal NOT NULL,
                [volume] decimal NOT NULL
            );
            CREATE INDEX IF NOT EXISTS [IX_secid_date_time] ON [QuotesHistory] ([secid], [date_time]);

            CREATE TABLE IF NOT EXISTS [Securities] (
                [id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
                [seccode] text NOT NULL UNIQUE
            );

            CREATE TABLE IF NOT EXISTS [TimeFrames] (
                [time] text NOT NULL UNIQUE,
                [m5] integer NOT NULL,
                [m10] integer NOT NULL,
                [m15] integer NOT NULL,
                [m30] integer NOT NULL,
                [h1] integer NOT NULL,
                [h2] integer NOT NULL,
                [h4] integer NOT NULL
            );
            CREATE UNIQUE INDEX IF NOT EXISTS [IX_time] ON [TimeFrames] ([time]);
            ";

            // Schema errors are logged and the constructor continues, so FillTimeFramesTable still
            // runs afterwards.
            using (var conn = new SQLiteConnection(connectionString))
            {
                try
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(tables_sql, conn))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    Log.LogHelper.ErrorException(e.Message, e);
                }
            }

            // Runs after the tables exist, because it counts and fills TimeFrames.
            FillTimeFramesTable();
        }

        // заполнение таблицы фреймов
        private void FillTimeFramesTable()
        {
            bool need_update = false;
            try
            {
                // If the query fails, GetDataTable returns an empty table and Rows[0] throws, so
                // the catch below logs the error and the fill is skipped.
                var items_count = Convert.ToInt32(GetDataTable("SELECT COUNT(*) AS count FROM TimeFrames").Rows[0]["count"]);
                //очищаем в случае, если что-то есть, но не в полном объеме
                if(items_count > 0 && items_count != 1440)
                {
                    // A partial table is emptied so the rebuild below does not collide with the
                    // UNIQUE constraint on time.
                    ClearTable("TimeFrames");
                }
                //заполняем, если пусто, или если удалили выше
                if(items_count != 1440)
                {
                    // 1440 is the number of minutes in a day, which is one row per minute. Any
                    // other count, including zero, triggers a refill.
                    need_update = true;
                }
            }
            catch (Exception e)
            {
                Log.LogHelper.ErrorException(e.Message, e);
                // Nothing is written when the row count could not be read.
                return;
            }

            # region GenerateData
            if (need_update)
            {
                //названия фреймов и их размер в минутах
                Dictionary<string, int> timeframes_info = new Dictionary<string, int>()
                {
                    {"m5", 5},
                    {"m10", 10},
                    {"m15", 15},
                    {"m30", 30},
                    {"h1", 60},
                    {"h2", 120},
                    {"h4", 240},
                };

                //время и значения фреймов
                Dictionary<string, List<string>> items = new Dictionary<string, List<string>>();
                //временные интервалы дня, для уже заполненных фреймов, например, для m10, будут заранее заполнены интервалы для 5-минутного
                foreach (var LL in timeframes_info)
                {
                    //интервалы для текущегот фрейма
                    List<TimeSpan[]> intervals = new List<TimeSpan[]>();
                    //заполняем интервалами текущий фрейм
                    TimeSpan i = new TimeSpan(0, 0, 0);
                    // The loop includes 24:00, so the last interval runs past midnight. For m5
                    // that gives 289 intervals, for h4 seven (0, 4 … 24 hours). Minute 1439 still
                    // falls in a real interval.
                    while (i <= new TimeSpan(24, 0, 0))
                    {
                        // Intervals are half-open [start, start+size), so neighbours share an
                        // endpoint but no minute.
                        intervals.Add(new TimeSpan[] { i, i.Add(new TimeSpan(0, LL.Value, 0)) });
                        i = i.Add(new TimeSpan(0, LL.Value, 0));
                    }

                    //заполняем информацию по фреймам для каждой минуты
                    for (int j = 0; j < 1440; j++)
                    {
                        TimeSpan min_ts = new TimeSpan(0, j, 0);
                        // TimeSpan.ToString gives "hh:mm:ss", e.g. j = 75 yields "01:15:00", which
                        // is stored as the time value.
                        String key = min_ts.ToString();

                        // Only the pass for the first frame creates the 1440 lists. Later frames
                        // append to them, so each list ends with seven values.
                        if (!items.ContainsKey(min_ts.ToString()))
                        {
                            items.Add(key, new List<string>());
                        }

                        //получаем интервал для текущего фрейма, в который попадает текущая минута
                        var interval = intervals.Single(a => a[0] <= min_ts && a[1] > min_ts);
                        // и определяем его индекс
                        var index = intervals.IndexOf(interval);

                        //заполняем данными
                        //ключом является минута, у которой проверяется вхождение в фрейм, к ней добавляется значения для нужного фрейма, таким образом добавляя по одному значению для каждого с таким ключом
                        items[key].Add(index.ToString());
                    }
                }
                # endregion

                using (var conn = new SQLiteConnection(connectionString))
                {
                    try
                    {
                        // All 1440 inserts share one transaction, so the table is either filled
                        // completely or, on an error, left without these rows.
                        conn.Open();
                        using (SQLiteTransaction sqlTransaction = conn.BeginTransaction())
                        {
                            // Each entry becomes one row holding the time key plus one value per
                            // frame.
                            foreach (var a in items)
                            {
                                Dictionary<string, string> data = new Dictionary<string, string>();
                                data.Add("time", a.Key);
                                int j = 0;
                                // This loop walks the same unmodified timeframes_info as the
                                // generation loop. The j-th value in each list therefore lines up
                                // with the j-th frame column.
                                foreach (var LL in timeframes_info)
                                {
                                    data.Add(LL.Key, a.Value[j]);
                                    j++;
                                }

                                string columns = string.Join(",", data.Keys);
                                // Every value is written as a quoted text literal. The integer
                                // columns' type affinity stores digit strings such as '15' as the
                                // integer 15.
                                string values = string.Join(",", from s in data.Values
                                                                 select $"'{s}'");

                                using (var cmd = new SQLiteCommand($"INSERT INTO TimeFrames ({columns}) VALUES ({values})", conn))
                                {
                                    cmd.ExecuteNonQuery();
                                }
                            }
                            // Without this commit, disposing the transaction at the end of the
                            // using block rolls back every insert.
                            sqlTransaction.Commit();
                        }
                    }
                    catch (Exception e)
                    {
                        Log.LogHelper.ErrorException(e.Message, e);
                    }
                }
            }
        }
    }
}
