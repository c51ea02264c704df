using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace QuikLuaConnector
{
    /// <summary>
    /// Service functions of the terminal and of the bridge script, run as Lua scripts through
    /// QLuaAPI.
    /// </summary>
    internal class ServiceFunctions : IServiceFunctions
    {
        private QLuaAPI qLua_api;

        public ServiceFunctions(QLuaAPI qLua_api)
        {
            this.qLua_api = qLua_api;
        }

        private static string LuaEscape(string value)
        {
            if (value == null)
                return value;
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\0", "\\000");
        }

        /// <summary>
        /// Выводит сообщение в терминале
        /// </summary>
        public bool showMessage(string message, MessageIcon icon_type)
        {
            bool[] res = qLua_api.RunScript<bool[]>(string.Format(@"local tbl={{}} table.insert(tbl, message(""{0}"",{1}) == 1) return tbl", LuaEscape(message), (int)icon_type));
            if (res == null || res.Length != 1)
                return false;

            return res[0];
        }

        /// <summary>
        /// Возвращает True, если терминал подключен к серверу
        /// </summary>
        public bool isConnected()
        {
            bool[] res = qLua_api.RunScript<bool[]>(@"local tbl={} table.insert(tbl, isConnected() == 1) return tbl", 0, 1f);
            if (res == null || res.Length != 1)
                return false;

            return res[0];
        }

        /// <summary>
        /// Возвращает путь, по которому находится запускаемый скрипт
        /// </summary>
        public string getScriptPath()
        {
            var response = qLua_api.RunScript<Dictionary<string, string>>(@"local tbl={path=getScriptPath()} return tbl");
            if (response == null || !response.ContainsKey("path"))
                return null;

            return response["path"];
        }

        /// <summary>
        /// Возвращает путь, по которому находится терминал
        /// </summary>
        public string getWorkingFolder()
        {
            var response = qLua_api.RunScript<Dictionary<string, string>>(@"local tbl={path=getWorkingFolder()} return tbl");
            if (response == null || !response.ContainsKey("path"))
                return null;

            return response["path"];
        }

        /// <summary>
        /// Возвращает значение параметра информационного окна
        /// </summary>
        public string getInfoParam(InfoParams param)
        {
            // The terminal's names are the member names in upper case, except IpPport, which is
            // IPPORT there.
            string param_name = param == InfoParams.IpPport ? "IPPORT" : param.ToString().ToUpper();
            var response = qLua_api.RunScript<Dictionary<string, string>>(string.Format(@"local tbl={{value=getInfoParam(""{0}"")}} return tbl", param_name), 0, 1f);
            if (response == null || !response.ContainsKey("value"))
                return null;

            return response["value"];
        }

        /// <summary>
        /// Версия терминала; null if it can't be read.
        /// </summary>
        public Version getQuikVersion()
        {
            Version version;
            return Version.TryParse(getInfoParam(InfoParams.Version), out version) ? version : null;
        }

        /// <summary>
        /// Версия lua скрипта (the bridge's getScriptVersion); null if it can't be read.
        /// </summary>
        public Version getScriptVersion()
        {
            var response = qLua_api.RunScript<Dictionary<string, string>>(@"local tbl={version=getScriptVersion()} return tbl", 0, 0f);
            Version version;
            if (response == null || !response.ContainsKey("version") || !Version.TryParse(response["version"], out version))
                return null;

            return version;
        }

        /// <summary>
        /// Дата торгов и время сервера; null if either is missing.
        /// </summary>
        public DateTime? getServerTime()
        {
            var response = qLua_api.RunScript<Dictionary<string, string>>(@"local tbl={date=getInfoParam(""TRADEDATE""),time=getInfoParam(""SERVERTIME"")} return tbl", 0, 1f);
            DateTime server_time;
            if (response == null || !response.ContainsKey("date") || !response.ContainsKey("time") ||
                !DateTime.TryParseExact(response["date"] + " " + response["time"], "dd.MM.yyyy H:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out server_time))
                return null;

            return server_time;
        }

        /// <summary>
        /// Round-trip times in milliseconds of count empty scripts; -1 for one with no reply.
        /// </summary>
        public long[] Ping(int count)
        {
            long[] result = new long[count];
            for (int i = 0; i < count; i++)
            {
                Stopwatch sw = Stopwatch.StartNew();
                long[] res = qLua_api.RunScript<long[]>(@"return {1}", 0, 0f);
                result[i] = res != null ? sw.ElapsedMilliseconds : -1;
            }
            return result;
        }
    }
}
