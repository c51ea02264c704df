/*
 * Queries class and security data from the terminal through QLuaAPI.RunScript. The list functions
 * receive a comma-separated string wrapped in a table and split it into an array. The info lookups
 * return a single converted object, while the full-table getters use SearchItems for indices and
 * then DownloadTable in batches of 20. An empty class or security code returns null or an empty
 * array without contacting the terminal. SearchSymbolsTVJson embeds an escaped query in a
 * single-quoted Lua literal and passes back the terminal's JSON string unchanged.
 */
using QuikLuaConnector.DataStructures;
using System;
using System.Collections.Generic;

namespace QuikLuaConnector
{
    internal class SecuritiesHelper : ISecuritiesHelper
    {
        private QLuaAPI qLua_api;

        public SecuritiesHelper(QLuaAPI qLua_api)
        {
            this.qLua_api = qLua_api;
        }

        /// <summary>
        /// Возвращает список идентификаторов площадок
        /// </summary>
        /// <returns>Список идентификаторов площадок</returns>
        public string[] getClassesList()
        {
            string[] classes_list = new string[0];
            // The list string is placed under the key "list" so it arrives as a JSON object that
            // converts to a dictionary.
            var response = qLua_api.RunScript<Dictionary<string, string>>(@"local tbl={list=getClassesList()} return tbl");
            if (response != null && response.ContainsKey("list"))
            {
                // RemoveEmptyEntries drops blanks, so "A,B," yields two entries, not three.
                classes_list = response["list"].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }
            return classes_list;
        }

        /// <summary>
        /// Возвращает параметры выбранной площадки
        /// </summary>
        /// <param name="class_code">Идентификатор площадки</param> 
        /// <returns>Параметры выбранной площадки</returns>
        public ClassInfo getClassInfo(string class_code)
        {
            // Only the empty string is checked here; any other value goes straight into the Lua
            // call.
            if (class_code == string.Empty)
            {
                return null;
            }
            string script = string.Format(@"return getClassInfo(""{0}"")", class_code);
            ClassInfo class_info = qLua_api.RunScript<ClassInfo>(script);

            return class_info;
        }

        /// <summary>
        /// Возвращает список параметров всех доступных площадок
        /// </summary>
        /// <returns>Список параметров всех доступных площадок</returns>
        public ClassInfo[] getClasses()
        {
            string script = @"local ti = SearchItems(""classes"", 0, getNumberOf(""classes"")-1, function(t) return true end) return ti";
            // Index search over the whole classes table at priority 4; the rows then come from
            // DownloadTable at the same priority.
            long[] indx_list = qLua_api.RunScript<long[]>(script, 0, 4f);
            if (indx_list == null)
            {
                return new ClassInfo[0];
            }
            return qLua_api.DownloadTable<ClassInfo>("classes", indx_list, 20, 4f);
        }

        /// <summary>
        /// Возвращает список идентификаторов всех инструментов выбранной площадки
        /// </summary>
        /// <param name="class_code">Идентификатор площадки</param>
        /// <returns>Список идентификаторов всех инструментов выбранной площадки</returns>
        public string[] getClassSecurities(string class_code)
        {
            string[] securities_list = new string[0];
            // An empty code returns an empty array instead of null, matching the result when the
            // terminal gives no list.
            if (class_code == string.Empty)
            {
                return securities_list;
            }

            // The code is concatenated into a double-quoted Lua literal and the result is split
            // the same way as in getClassesList.
            Dictionary<string, string> response = qLua_api.RunScript<Dictionary<string, string>>(@"local tbl={list=getClassSecurities(""" + class_code + @""")} return tbl");
            if (response != null && response.ContainsKey("list"))
            {
                securities_list = response["list"].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }
            return securities_list;
        }

        /// <summary>
        /// Возвращает параметры выбранного инструмента
        /// </summary>
        /// <param name="class_code">Идентификатор площадки</param> 
        /// <param name="sec_code">Код инструмента</param>
        /// <returns>Параметры выбранного инструмента</returns>
        public SecurityInfo getSecurityInfo(string class_code, string sec_code)
        {
            if (class_code == string.Empty || sec_code == string.Empty)
            {
                return null;
            }
            string script = string.Format(@"return getSecurityInfo(""{0}"",""{1}"")", class_code, sec_code);
            SecurityInfo sec_info = qLua_api.RunScript<SecurityInfo>(script);

            return sec_info;
        }

        /// <summary>
        /// Возвращает список параметров всех доступных инструментов выбранной площадки
        /// </summary>
        /// <param name="class_code">Идентификатор площадки</param>
        /// <returns>Список параметров инструментов выбранной площадки</returns>
        public SecurityInfo[] getSecurities(string class_code)
        {

            if (class_code == string.Empty)
            {
                return new SecurityInfo[0];
            }
            // The class filter runs inside the terminal, so only matching indices are sent back;
            // both the search and the download use priority 5.
            string script = string.Format(@"local ti = SearchItems(""securities"", 0, getNumberOf(""securities"")-1,function(t) return t.class_code == ""{0}"" end) return ti", class_code);
            long[] indx_list = qLua_api.RunScript<long[]>(script, 0, 5f);
            if (indx_list == null)
            {
                return new SecurityInfo[0];
            }
            return qLua_api.DownloadTable<SecurityInfo>("securities", indx_list, 20, 5f);
        }

        public string SearchSymbolsTVJson(string query, SymbolClassTV[] classes, int limit)
        {
            // The query is escaped for a single-quoted Lua string, the classes are serialized to
            // JSON inside another single-quoted literal, and limit is inserted as a plain number.
            string script_cmd = $"local tbl={{data=nil}} tbl.data = SearchSymbolsTVJson('{EscapeLuaString(query)}','{classes.ToJson()}',{limit}) return tbl";
            // Uses a 10000 ms timeout, longer than the 3000 ms default.
            var response = qLua_api.RunScript<Dictionary<string, string>>(script_cmd, 10000, 5f);
            // A missing response or key gives "[]", an empty JSON array, so callers always receive
            // parseable JSON.
            if ((response is null) || !response.ContainsKey("data"))
                return "[]";
            return response["data"];
        }

        /// <summary>
        /// Backslashes are doubled first so the backslashes added by the later replacements are not
        /// doubled again; for example it's becomes it\'s and a newline becomes \n. A null value is
        /// returned unchanged.
        /// </summary>
        private static string EscapeLuaString(string value)
        {
            if (value == null)
                return value;
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }
    }

}
