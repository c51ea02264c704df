/*
 * Subscribes to, unsubscribes from and downloads anonymous trades by sending Lua script text
 * through QLuaAPI.RunScript and reading the deserialized result. Caller strings are escaped before
 * being placed inside Lua string literals. getAllTrades counts the all_trades table, then searches
 * it in windows of 1000 rows for the requested class and security codes. It collects the matching
 * row indexes and fetches those rows in a single DownloadTable call.
 */
using QuikLuaConnector.DataStructures;
using System.Collections.Generic;
using System.Linq;

namespace QuikLuaConnector
{
    internal class AllTradesHelper : IAllTradesHelper
    {
        #region Поля и .ctor

        private QLuaAPI qLua_api;

        public AllTradesHelper(QLuaAPI qLua_api)
        {
            this.qLua_api = qLua_api;
        }

        private static string LuaEscape(string value)
        {
            if (value == null)
                return value;
            // Backslashes are doubled first so the backslashes added by the later replacements are
            // not doubled again; for example, a"b becomes a\"b. A null input is returned as null.
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\0", "\\000");
        }

        #endregion

        #region IAllTradesHelper

        /// <summary>
        /// Подписка на обезличенные сделки.
        /// </summary>
        /// <param name="class_code">Код класса</param>
        /// <param name="sec_code">Код бумаги</param>
        /// <returns>true - в случае успешного выполнения; в противном случае - false</returns>
        public bool Subscribe(string class_code, string sec_code)
        {
            // The Lua result is wrapped in a table so it deserializes as a one-element bool array.
            // A null result or any other length gives false.
            bool[] res = qLua_api.RunScript<bool[]>(string.Format(@"local tbl={{}} table.insert(tbl, SubscribeOnAllTrade(""{0}"",""{1}"")) return tbl", LuaEscape(class_code), LuaEscape(sec_code)), QLuaAPI.DefaultTimeout, 1.0F);
            if (res == null || res.Length != 1)
                return false;

            return res[0];
        }

        /// <summary>
        /// Отмена подписки на обезличенные сделки.
        /// </summary>
        /// <param name="class_code">Код класса</param>
        /// <param name="sec_code">Код бумаги</param>
        /// <returns>true - в случае успешного выполнения; в противном случае - false</returns>
        public bool UnSubscribe(string class_code, string sec_code)
        {
            bool[] res = qLua_api.RunScript<bool[]>(string.Format(@"local tbl={{}} table.insert(tbl, UnSubscribeOnAllTrade(""{0}"",""{1}"")) return tbl", LuaEscape(class_code), LuaEscape(sec_code)), QLuaAPI.DefaultTimeout, 4.0F);
            if (res == null || res.Length != 1)
                return false;

            return res[0];
        }

        /// <summary>
        /// Получение обезличенных сделок.
        /// </summary>
        /// <param name="class_code">Код класса</param>
        /// <param name="sec_code">Код бумаги</param>
        /// <returns>Обезличенные сделки</returns>
        public AllTrade[] getAllTrades(string class_code, string sec_code)
        {
            // If the reply is null or has no count key, count stays 0. The search loop is then
            // skipped and DownloadTable receives an empty index array.
            Dictionary<string, int> response = qLua_api.RunScript<Dictionary<string, int>>(@"local tbl={} tbl.count=getNumberOf(""all_trades"") return tbl", 0, QLuaAPI.DefaultLongRequestTimeout);
            int count = 0;
            if (response != null && response.ContainsKey("count"))
                count = response["count"];

            List<long> trades_indexes = new List<long>();
            for (int i = 0; i < count; i += 1000)
            {
                // Each window's end index is inclusive and is clipped to count - 1. With count
                // 2500 the windows are 0–999, 1000–1999 and 2000–2499.
                string lua_script = string.Format(@"local ti = SearchItems(""all_trades"", {0}, {1},function(t) return t.class_code == ""{2}"" and t.sec_code == ""{3}"" end) return ti"
                    , i, i + 1000 > count ? count - 1 : i + 1000 - 1
                    , LuaEscape(class_code), LuaEscape(sec_code));

                long[] indexes = qLua_api.RunScript<long[]>(lua_script, 0, QLuaAPI.DefaultLongRequestTimeout);
                if (indexes != null)
                {
                    trades_indexes.AddRange(indexes);
                }
            }

            // The indexes from every window are combined, so all matching rows are fetched in one
            // request.
            return qLua_api.DownloadTable<AllTrade>("all_trades", trades_indexes.ToArray(), 20, QLuaAPI.DefaultLongRequestTimeout);
        }

        #endregion
    }
}
