using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    /// <summary>
    /// Reads the terminal's stop_orders table by running Lua scripts through QLuaAPI, in the same
    /// way as OrdersHelper reads orders.
    /// </summary>
    internal class StopOrdersHelper : IStopOrdersHelper
    {
        private QLuaAPI qLua_api;

        public StopOrdersHelper(QLuaAPI qLua_api)
        {
            this.qLua_api = qLua_api;
        }

        /// <summary>
        /// Возвращает таблицу стоп-заявок.
        /// </summary>
        public StopOrder[] getStopOrders()
        {
            string script = @"local ti = SearchItems(""stop_orders"", 0, getNumberOf(""stop_orders"")-1, function(t) return true end) return ti";
            long[] indx_list = qLua_api.RunScript<long[]>(script, 0, 2f);
            if (indx_list == null)
            {
                return new StopOrder[0];
            }
            return qLua_api.DownloadTable<StopOrder>("stop_orders", indx_list, 20, 2f);
        }

        /// <summary>
        /// Возвращает таблицу стоп-заявок.
        /// </summary>
        /// <param name="client_code">Код клиента</param>
        /// <param name="account">Номер торгового счета</param>
        public StopOrder[] getStopOrders(string client_code, string account)
        {
            string script = string.Format(@"local ti = SearchItems(""stop_orders"", 0, getNumberOf(""stop_orders"")-1,function(t) return t.client_code == ""{0}"" and t.account == ""{1}"" end) return ti", client_code, account);
            long[] indx_list = qLua_api.RunScript<long[]>(script, 0, 2f);
            if (indx_list == null)
            {
                return new StopOrder[0];
            }
            return qLua_api.DownloadTable<StopOrder>("stop_orders", indx_list, 20, 2f);
        }

        /// <summary>
        /// Возвращает таблицу стоп-заявок.
        /// </summary>
        /// <param name="client_code">Код клиента</param>
        /// <param name="account">Номер торгового счета</param>
        /// <param name="class_code">Идентификатор площадки</param>
        /// <param name="sec_code">Код инструмента</param>
        public StopOrder[] getStopOrders(string client_code, string account, string class_code, string sec_code)
        {
            string script = string.Format(@"local ti = SearchItems(""stop_orders"", 0, getNumberOf(""stop_orders"")-1,function(t) return t.client_code == ""{0}"" and t.account == ""{1}"" and t.class_code == ""{2}"" and t.sec_code == ""{3}"" end) return ti", client_code, account, class_code, sec_code);
            long[] indx_list = qLua_api.RunScript<long[]>(script, 0, 2f);
            if (indx_list == null)
            {
                return new StopOrder[0];
            }
            return qLua_api.DownloadTable<StopOrder>("stop_orders", indx_list, 20, 2f);
        }

        /// <summary>
        /// Возвращает список активных стоп-заявок
        /// </summary>
        /// <param name="client_code">Код клиента</param>
        /// <param name="account">Номер торгового счета</param>
        /// <param name="class_code">Идентификатор площадки</param>
        /// <param name="sec_code">Код инструмента</param>
        public StopOrder[] getActiveStopOrders(string client_code, string account, string class_code, string sec_code)
        {
            // As for orders, bit 0 of flags marks an active stop order and the rows come back in
            // one script.
            string script = string.Format(@"local ti = SearchItems(""stop_orders"", 0, getNumberOf(""stop_orders"")-1,function(t) return t.client_code == ""{0}"" and t.account == ""{1}"" and t.class_code == ""{2}"" and t.sec_code == ""{3}"" and bit.band(t.flags,1) > 0 end) if ti then local tbl = {{}} for i=1, #ti do tbl[i] = getItem(""stop_orders"", ti[i]) end return tbl else return nil end", client_code, account, class_code, sec_code);
            StopOrder[] active_orders = qLua_api.RunScript<StopOrder[]>(script, 0, 1f);
            if (active_orders == null)
            {
                return new StopOrder[0];
            }
            else
            {
                return active_orders;
            }
        }

        /// <summary>
        /// Возвращает параметры стоп-заявки по идентификатору транзакции
        /// </summary>
        /// <param name="trans_id">Идентификатор транзакции</param>
        public StopOrder getStopOrderByTransID(long trans_id)
        {
            string script = string.Format(@"local ti = SearchItems(""stop_orders"", 0, getNumberOf(""stop_orders"")-1,function(t) return t.trans_id == {0} end)" +
                                          @"if ti then return getItem(""stop_orders"", ti[1]) else return nil end", trans_id);
            return qLua_api.RunScript<StopOrder>(script, 0, 1f);
        }

        /// <summary>
        /// Возвращает параметры стоп-заявки по её номеру
        /// </summary>
        /// <param name="order_num">Номер стоп-заявки</param>
        public StopOrder getStopOrderByOrderNumber(long order_num)
        {
            string script = string.Format(@"local ti = SearchItems(""stop_orders"", 0, getNumberOf(""stop_orders"")-1,function(t) return t.order_num == {0} end)" +
                                          @"if ti then return getItem(""stop_orders"", ti[1]) else return nil end", order_num);
            return qLua_api.RunScript<StopOrder>(script, 0, 1f);
        }
    }
}
