using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.IO;
using System;

namespace IxriLia.Components
{
    /// <summary>
    /// Работа с базой SQLite
    /// </summary>
    public abstract class SQLiteDatabase
    {
        /// <summary>
        /// Строка соединения
        /// </summary>
        public string connectionString { get; }

        /// <summary>
        /// Путь к файлу БД
        /// </summary>
        public string DBFile { get; }

        /// <summary>
        /// Устанавливает соединение с локальной БД
        /// </summary>
        /// <param name="dbPath">Путь к директории, где создается БД</param>
        /// <param name="dbFileName">Название файла базы данных</param>
        public SQLiteDatabase(string dbPath, string dbFileName)
        {
            // The connection string is built from the file's full path in the given directory.
            DBFile = Path.Combine(dbPath, dbFileName);
            this.connectionString = $"Data Source={DBFile};Version=3;New=true;Compress=false;";
        }

        /// <summary>
        /// Устанавливает соединение с внешним файлом БД
        /// </summary>
        /// <param name="inputFile">Полный путь к файлу БД</param>
        public SQLiteDatabase(String inputFile)
        {
            // Only the data source is set, so every other connection option keeps the provider's
            // default.
            this.connectionString = $"Data Source={inputFile}";
        }

        /// <summary>
        /// Устанавливает соединение с помощью строки, в которой записаны параметры подключения
        /// </summary>
        /// <param name="connectionOpts"></param>
        public SQLiteDatabase(Dictionary<String, String> connectionOpts)
        {
            // Options are joined as "key=value; " pairs, in the dictionary's enumeration order.
            String str = "";
            foreach (KeyValuePair<String, String> row in connectionOpts)
                str += $"{row.Key}={row.Value}; ";
            str = str.Trim().Substring(0, str.Length - 1);
            this.connectionString = str;
        }

        /// <summary>
        /// Получаем таблицу по SQL-запросу
        /// </summary>
        /// <param name="sql"></param>
        /// <returns>Table (DataTable)</returns>
        public DataTable GetDataTable(string sql)
        {
            // On error, the table comes back empty rather than null. Callers cannot tell a failed
            // query from a query that returned no rows.
            DataTable dt = new DataTable();
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                try
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        using (SQLiteDataReader r = cmd.ExecuteReader())
                        {
                            dt.Load(r);
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.LogHelper.ErrorException(e.Message, e);
                }
            }

            return dt;
        }

        /// <summary>
        /// Выполняет SQL-запрос и возвращает количество обработанных строк без возврата результирующих данных
        /// </summary>
        /// <param name="sql">Sql-запрос</param>
        /// <returns>
        /// -1 - в случае ошибки
        /// Количество задействованных строк</returns>
        public int ExecuteNonQuery(string sql)
        {
            // Each call opens and closes its own connection, so consecutive calls do not share a
            // transaction.
            int rowsUpdated = 0;
            using (var conn = new SQLiteConnection(connectionString))
            {
                try
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(sql, conn))
                    {
                        rowsUpdated = cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    // -1 signals failure to callers such as Update, Insert, Delete and ClearTable,
                    // which turn it into false.
                    rowsUpdated = -1;
                    Log.LogHelper.ErrorException(e.Message, e);
                }
            }
            return rowsUpdated;
        }

        /// <summary>
        /// Выполняет параметризованный SQL-запрос без возврата результирующих данных
        /// </summary>
        /// <param name="sql">Sql-запрос</param>
        /// <param name="parameters">Параметры запроса (имя параметра - значение)</param>
        /// <returns>
        /// -1 - в случае ошибки
        /// Количество задействованных строк</returns>
        private int ExecuteNonQuery(string sql, Dictionary<string, string> parameters)
        {
            int rowsUpdated = 0;
            using (var conn = new SQLiteConnection(connectionString))
            {
                try
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(sql, conn))
                    {
                        foreach (KeyValuePair<string, string> p in parameters)
                            cmd.Parameters.AddWithValue(p.Key, p.Value);
                        rowsUpdated = cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    rowsUpdated = -1;
                    Log.LogHelper.ErrorException(e.Message, e);
                }
            }
            return rowsUpdated;
        }

        /// <summary>
        /// Выполняет SQL-запрос и возвращает первое поле результата запроса
        /// </summary>
        /// <param name="sql">Sql-запрос</param>
        /// <returns>Первое поле результата запроса</returns>
        public object ExecuteScalar(string sql)
        {
            object val = null;
            using (var conn = new SQLiteConnection(connectionString))
            {
                try
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(sql, conn))
                    {
                        val = cmd.ExecuteScalar();
                    }
                }
                catch (Exception e)
                {
                    Log.LogHelper.ErrorException(e.Message, e);
                }
            }
            return val;
        }

        #region Методы 

        /// <summary>
        /// Обновление данных
        /// </summary>
        /// <param name="tableName">Имя таблицы для обновления.</param>
        /// <param name="data">Ассоциативный массив обновляемых данных, где ключ - имя столбца</param>
        /// <param name="where">Условие для обновления записей</param>
        /// <returns></returns>
        public bool Update(string tableName, Dictionary<String, String> data, String where)
        {
            String vals = String.Empty;
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            if (data.Count >= 1)
            {
                int n = 0;
                foreach (KeyValuePair<String, String> val in data)
                {
                    // Column names, the table name and the where clause are placed into the SQL
                    // verbatim. Only the values are passed as parameters @p0, @p1 and so on.
                    vals += $" {val.Key.ToString()} = @p{n},";
                    parameters.Add($"@p{n}", val.Value ?? string.Empty);
                    n++;
                }
                // This drops the trailing comma left by the loop.
                vals = vals.Substring(0, vals.Length - 1);
            }
            return this.ExecuteNonQuery($"update {tableName} set {vals} where {where};", parameters) != -1;
        }

        /// <summary>
        /// Вставить запись в БД
        /// </summary>
        /// <param name="tableName">Имя таблицы для вставки.</param>
        /// <param name="data">Ассоциативный массив данных вставляемых в таблицу (имя колонки - значение)</param>
        /// <returns></returns>
        public bool Insert(String tableName, Dictionary<String, String> data)
        {
            String columns = string.Join(",", data.Keys);
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            int n = 0;
            foreach (String s in data.Values)
            {
                // A null value is stored as an empty string, not as NULL. This means NOT NULL text
                // columns accept it.
                parameters.Add($"@p{n}", s ?? string.Empty);
                n++;
            }
            // The parameter names line up with the columns because both come from enumerating the
            // same dictionary.
            String values = string.Join(",", parameters.Keys);

            return this.ExecuteNonQuery($"insert into {tableName}({columns}) values({values});", parameters) != -1;
        }

        /// <summary>
        /// Вставляет несколько записей в БД
        /// </summary>
        /// <param name="sqlQueryList">Список sql-запросов</param>
        /// <returns></returns>
        public bool InsertMany(IEnumerable<string> sqlQueryList)
        {
            // All statements run in one transaction. The first failure skips Commit, so none of
            // the rows are kept and false is returned.
            bool res = true;
            int rowsCount = 0;
            using (var conn = new SQLiteConnection(connectionString))
            {
                try
                {
                    conn.Open();
                    using (SQLiteTransaction sqlTransaction = conn.BeginTransaction())
                    {
                        foreach (var sql in sqlQueryList)
                        {
                            using (var cmd = new SQLiteCommand(sql, conn))
                            {
                                rowsCount += cmd.ExecuteNonQuery();
                            }
                        }
                        sqlTransaction.Commit();
                    }
                }
                catch (Exception e)
                {
                    Log.LogHelper.ErrorException(e.Message, e);
                    res = false;
                }
            }
            return res;
        }

        /// <summary>
        /// Удаление записи из БД
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        /// <param name="where">Идентификатор строки</param>
        /// <returns></returns>
        public bool Delete(String tableName, String where)
        {
            // The where clause is inserted as given. An empty where produces invalid SQL, and the
            // method then returns false.
            return this.ExecuteNonQuery($"delete from {tableName} where {where};") != -1;
        }

        /// <summary>
        /// Очищает все таблицы в БД
        /// </summary>
        /// <returns></returns>
        public bool ClearDB()
        {
            // The list of tables comes from sqlite_master, so it includes every table in the file.
            // The loop stops at the first table that fails to clear, leaving the tables before it
            // already emptied.
            DataTable tables = this.GetDataTable("select NAME from SQLITE_MASTER where type='table' order by NAME;");
            foreach (DataRow table in tables.Rows)
            {
                if (!this.ClearTable(table["NAME"].ToString())) return false;
            }
            return true;
        }

        /// <summary>
        /// Очищение указанной таблицы
        /// </summary>
        /// <param name="table">Имя таблицы</param>
        /// <returns></returns>
        public bool ClearTable(String table)
        {
            // Rows are deleted but the table and its indexes remain. AUTOINCREMENT counters are
            // kept in sqlite_sequence and are not reset unless that table is cleared too.
            return this.ExecuteNonQuery($"delete from {table};") != -1;
        }

        /// <summary>
        /// Оптимизация базы данных
        /// </summary>
        public void Vacuum()
        {
            // VACUUM returns no value. ExecuteScalar is used only to run it, and any error is
            // logged.
            this.ExecuteScalar("VACUUM;");
        }

        /// <summary>
        /// Проверка на наличие указанных столбцов в таблице
        /// </summary>
        /// <param name="table">Имя таблицы для проверки</param>
        /// <param name="column_name">Имя проверяемого столбца</param>
        /// <returns>True в случаем, если столбец есть</returns>
        protected bool isColumnExists(string table, string column_name)
        {
            DataTable dt = this.GetDataTable($"PRAGMA table_info('{table}')");

            if (dt != null)
            {
                foreach (var rows in dt.Rows)
                {

                    // The comparison is exact and case-sensitive, so the name must match the
                    // spelling used in the schema.
                    if ((string)((DataRow)rows)["name"] == column_name)
                    {
                        return true;
                    }

                }
            }

            return false;
        }

        #endregion
    }
}
