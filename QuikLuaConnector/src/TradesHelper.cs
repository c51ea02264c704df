using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    /// <summary>
    /// Reads the terminal's trades table by running Lua scripts through QLuaAPI, in the same way
    /// as OrdersHelper reads orders.
    /// </summary>
    internal class TradesHelper : ITradesHelper
    {
        private QLuaAPI qLua_api;

        public TradesHelper(QLuaAPI qLua_api)
        {
            this.qLua_api = qLua_api;
        }

        /// <summary>
        /// Возвращает таблицу сделок.
        /// </summary>
        public Trade[] getTrades()
        {
            string script = @"local ti = SearchItems(""trades"", 0, getNumberOf(""trades"")-1, function(t) return true end) return ti";
            long[] indx_list = qLua_api.RunScript<long[]>(script, 0, 2f);
            if (indx_list == null)
            {
                return new Trade[0];
            }
            return qLua_api.DownloadTable<Trade>("trades", indx_list, 20, 2f);
        }

        /// <summary>
        /// Возвращает таблицу сделок.
        /// </summary>
        /// <param name="client_code">Код клиента</param>
        /// <param name="account">Номер торгового счета</param>
        public Trade[] getTrades(string client_code, string account)
        {
            string script = string.Format(@"local ti = SearchItems(""trades"", 0, getNumberOf(""trades"")-1,function(t) return t.client_code == ""{0}"" and t.account == ""{1}"" end) return ti", client_code, account);
            long[] indx_list = qLua_api.RunScript<long[]>(script, 0, 2f);
            if (indx_list == null)
            {
                return new Trade[0];
            }
            return qLua_api.DownloadTable<Trade>("trades", indx_list, 20, 2f);
        }

        /// <summary>
        /// Возвращает таблицу сделок.
        /// </summary>
        /// <param name="client_code">Код клиента</param>
        /// <param name="account">Номер торгового счета</param>
        /// <param name="class_code">Идентификатор площадки</param>
        /// <param name="sec_code">Код инструмента</param>
        public Trade[] getTrades(string client_code, string account, string class_code, string sec_code)
        {
            string script = string.Format(@"local ti = SearchItems(""trades"", 0, getNumberOf(""trades"")-1,function(t) return t.client_code == ""{0}"" and t.account == ""{1}"" and t.class_code == ""{2}"" and t.sec_code == ""{3}"" end) return ti", client_code, account, class_code, sec_code);
            long[] indx_list = qLua_api.RunScript<long[]>(script, 0, 2f);
            if (indx_list == null)
            {
                return new Trade[0];
            }
            return qLua_api.DownloadTable<Trade>("trades", indx_list, 20, 2f);
        }
    }
}
