using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    /// <summary>
    /// Reads the terminal's orders table by running Lua scripts through QLuaAPI.
    /// </summary>
    internal class OrdersHelper: IOrdersHelper
    {
        private QLuaAPI qLua_api;

        public OrdersHelper(QLuaAPI qLua_api)
        {
            this.qLua_api = qLua_api;
        }

        /// <summary>
        /// Возвращает таблицу заявок.
        /// </summary>
        public Order[] getOrders()
        {
            // SearchItems returns row indexes only; rows are then fetched in batches of 20 by
            // DownloadTable so that no single script returns the whole table.
            string script = @"local ti = SearchItems(""orders"", 0, getNumberOf(""orders"")-1, function(t) return true end) return ti";
            long[] indx_list = qLua_api.RunScript<long[]>(script, 0, 2f);
            // A null result, which can mean no matching rows or a failed call, is turned into an
            // empty array.
            if (indx_list == null)
            {
                return new Order[0];
            }
            // DownloadTable returns null if any batch fails, so this overload can return null.
            return qLua_api.DownloadTable<Order>("orders", indx_list, 20, 2f);
        }

        /// <summary>
        /// Возвращает таблицу заявок.
        /// </summary>
        /// <param name="client_code">Код клиента</param>
        /// <param name="account">Номер торгового счета</param>
        public Order[] getOrders(string client_code, string account)
        {
            // Values are placed inside Lua string literals as they are; a quote in client_code or
            // account ends the literal early.
            string script = string.Format(@"local ti = SearchItems(""orders"", 0, getNumberOf(""orders"")-1,function(t) return t.client_code == ""{0}"" and t.account == ""{1}"" end) return ti", client_code, account);
            long[] indx_list = qLua_api.RunScript<long[]>(script, 0, 2f);
            if (indx_list == null)
            {
                return new Order[0];
            }
            return qLua_api.DownloadTable<Order>("orders", indx_list, 20, 2f);
        }

        /// <summary>
        /// Возвращает таблицу заявок.
        /// </summary>
        /// <param name="client_code">Код клиента</param>
        /// <param name="account">Номер торгового счета</param>
        /// <param name="class_code">Идентификатор площадки</param>
        /// <param name="sec_code">Код инструмента</param>
        public Order[] getOrders(string client_code, string account, string class_code, string sec_code)
        {
            string script = @"local ti = SearchItems(""orders"", 0, getNumberOf(""orders"")-1,function(t) return t.client_code == """+ client_code + @""" and t.account == """+account+ @""" and t.class_code == """ + class_code + @""" and t.sec_code == """ + sec_code + @""" end) return ti";
            long[] indx_list = qLua_api.RunScript<long[]>(script, 0, 2f);
            if (indx_list == null)
            {
                return new Order[0];
            }
            return qLua_api.DownloadTable<Order>("orders", indx_list, 20, 2f);
        }

        /// <summary>
        /// Возвращает список активных заявок
        /// </summary>
        /// <param name="client_code">Код клиента</param>
        /// <param name="account">Номер торгового счета</param>
        /// <param name="class_code">Идентификатор площадки</param>
        /// <param name="sec_code">Код инструмента</param>
        /// <returns>Список активных заявок</returns>
        public Order[] getActiveOrders(string client_code, string account, string class_code, string sec_code)
        {
            // Bit 0 of flags is tested to keep only active orders; the matched rows are returned
            // in one script instead of in batches.
            string script = @"local ti = SearchItems(""orders"", 0, getNumberOf(""orders"")-1,function(t) return t.client_code == """ + client_code + @""" and t.account == """ + account + @""" and t.class_code == """ + class_code + @""" and t.sec_code == """ + sec_code + @""" and bit.band(t.flags,1) > 0 end) if ti then local tbl = {} for i=1, #ti do tbl[i] = getItem(""orders"", ti[i]) end return tbl else return nil end";
            Order[] active_orders = qLua_api.RunScript<Order[]>(script, 0, 1f);
            if (active_orders == null)
            {
                return new Order[0];
            }
            else
            {
                return active_orders;
            }
        }

        /// <summary>
        /// Возвращает параметры заявки по её номеру в торговой системе
        /// </summary>
        /// <param name="class_code">Идентификатор площадки</param>
        /// <param name="order_id">Номер заявки в торговой системе</param>
        /// <returns>Параметры заявки</returns>
        public Order getOrderByNumber(string class_code, long order_id)
        {
            // order_id is written as a Lua number literal.
            string script = string.Format(@"return getOrderByNumber(""{0}"",{1})", class_code, order_id);
            return qLua_api.RunScript<Order>(script, 0, 1f);
        }

        /// <summary>
        /// Возвращает параметры заявки по идентификатору транзакции
        /// </summary>
        /// <param name="trans_id">Идентификатор транзакции</param>
        /// <returns>Параметры заявки</returns>
        public Order getOrderByTransID(long trans_id)
        {
            // Only the first matching row is returned when several orders share the same trans_id.
            string script = string.Format(@"local ti = SearchItems(""orders"", 0, getNumberOf(""orders"")-1,function(t) return t.trans_id == {0} end)"+
                                          @"if ti then return getItem(""orders"", ti[1]) else return nil end", trans_id);
            return qLua_api.RunScript<Order>(script, 0, 1f);
        }

    }
}
