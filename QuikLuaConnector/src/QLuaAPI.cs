using Connector;
using Newtonsoft.Json.Linq;
using QuikLuaConnector.DataStructures;
using StrategyInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace QuikLuaConnector
{
    public class QLuaAPI : QLuaService
    {
        /// <summary>
        /// Timeouts are in milliseconds; DefaultTimeout equals the 3000 that RunScript substitutes
        /// when given 0.
        /// </summary>
        public const int DefaultTimeout = 3000;
        public const int DefaultLongRequestTimeout = 10000;
        public const int DefaultMaxTimeout = 30000;

        /// <summary>
        /// Each helper is assigned once in the constructor; the private setters keep callers from
        /// replacing them.
        /// </summary>
        public IDepthOfMarket DepthOfMarket { get; private set; }
        public IServiceFunctions ServiceFunctions { get; private set; }
        public ISecuritiesHelper Securities { get; private set; }
        public IAllTradesHelper AllTrades { get; private set; }
        public ITransactionHelper Transaction { get; private set; }
        public IParamsHelper Params { get; private set; }
        public IStopOrdersHelper StopOrders { get; private set; }
        public IOrdersHelper Orders { get; private set; }
        public ITradesHelper Trades { get; private set; }
        public IChartFunctions ChartFunctions { get; private set; }

        public QLuaAPI() : base()
        {
            // The handler runs on every state change but only acts on Connected.
            StateChanged += QLuaAPI_StateChanged;


            // Each helper keeps a back-reference to this instance and builds Lua scripts that it
            // passes to RunScript.
            DepthOfMarket = new DepthOfMarket(this);
            ServiceFunctions = new ServiceFunctions(this);
            Securities = new SecuritiesHelper(this);
            AllTrades = new AllTradesHelper(this);
            Transaction = new TransactionHelper(this);
            Params = new ParamsHelper(this);
            StopOrders = new StopOrdersHelper(this);
            Orders = new OrdersHelper(this);
            Trades = new TradesHelper(this);
            ChartFunctions = new ChartFunctions(this);
        }

        /// <summary>
        /// Validates the Lua side right after connection; on any failed check it raises an error
        /// and stops, returning early so the later checks are skipped.
        /// </summary>
        private void QLuaAPI_StateChanged(object sender, Connector.ConnectorStateChangedEventArgs e)
        {
            if (State == ConnectorState.Connected)
            {
                Version assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version;
                Version luaScriptVersion = ServiceFunctions.getScriptVersion();
                // A null version means getScriptVersion returned nothing usable; this is the only
                // branch that passes true to Stop.
                if (luaScriptVersion == null)
                {
                    RaiseError("Не удается получить версию lua скрипта");
                    Stop(true);
                    return;
                }
                if (luaScriptVersion != assemblyVersion)
                {
                    RaiseError($"Для корректной работы требуется lua скрипт версии {assemblyVersion}. Возможно скрипт не был перезапущен после обновления.");
                    Stop();
                    return;
                }
                Version quikVersion = ServiceFunctions.getQuikVersion();
                Version needVersion = new Version("7.27.1.0");
                if (quikVersion == null)
                {
                    RaiseError("Не удается получить версию терминала QUIK");
                    Stop();
                    return;
                }
                else if (quikVersion < needVersion)
                {
                    RaiseError($"Для корректной работы требуется QUIK версии {needVersion} или выше");
                    Stop();
                    return;
                }
            }
        }

        /// <summary>
        /// Выполняет заданный lua код
        /// </summary>
        /// <typeparam name="T">Тип ожидаемого результата</typeparam>
        /// <param name="lua_code">Lua код</param>
        /// <param name="timeout">Таймаут выполнения в миллисекундах</param>
        /// <param name="priority">Приоритет задачи в очереди</param>
        public T RunScript<T>(string lua_code, int timeout = 3000, float priority = 4) where T : class
        {

            // Stays null when the response is missing, has no data or any exception is caught
            // below, so callers must handle null rather than exceptions.
            T result = null;
            // 0 selects the 3000 ms default; many callers pass 0 explicitly so they can set a
            // priority without choosing a timeout.
            if (timeout == 0)
                timeout = 3000;
            // The Lua source travels as the single "code" entry of the request parameters.
            Dictionary<string, string> param = new Dictionary<string, string>()
            {
                ["code"] = lua_code,
            };
            IResponseMessage response = null;
            try
            {
                response = ProcessCommand(new RequestMessage("RunScript", param, timeout, priority));
                // A successful response with empty data also yields null, which is how a Lua
                // script returning nil reaches the caller.
                if (response != null && response.Status == ResponseStatus.Success && response.Data != null && response.Data.Count > 0)
                {
                    result = response.Data.ToObject<T>(jsonSerializer);
                }
                else if (response != null && response.Status == ResponseStatus.Error)
                {
                    // This LuaException is caught by the handlers below in the same method, so a
                    // Lua error is reported through the error path and RunScript returns null
                    // instead of throwing.
                    throw new LuaException(response.Error);
                }
            }
            catch (InvalidCastException e)
            {
                // When the data did arrive but could not be converted to T, the raw JSON is added
                // to the message so the mismatch can be seen.
                if (response != null && response.Status == ResponseStatus.Success && response.Data != null)
                {
                    InvalidCastException ex = new InvalidCastException($"Заданное приведение является недопустимым. Response:{response.Data.ToJson()}", e);
                    RaiseErrorException(ex);
                }
                else
                    RaiseErrorException(e); 
            }
            catch(LuaException e) when (typeof(T) == typeof(PortfolioInfoEx) && e.Message.StartsWith("ACCESS VIOLATION at address"))
            {
                // For PortfolioInfoEx only, an error message starting with "ACCESS VIOLATION at
                // address" is swallowed without being reported and the result is null.
                result = default;
            }
            catch(Exception e)
            {
                // Every other exception, including LuaException from other calls, is reported
                // through RaiseErrorException and null is returned.
                RaiseErrorException(e);
            }

            return result;
        }

        /// <summary>
        /// Fetches rows by index in batches of part_size, one RunScript call per batch, each using
        /// the default timeout. Example: 45 indices with part_size 20 give batches starting at 0,
        /// 20 and 40 holding 20, 20 and 5 rows. A null index list yields an empty array; a null
        /// answer for any batch makes the whole call return null and drops rows already collected.
        /// </summary>
        internal T[] DownloadTable<T>(string table_name, long[] indx_list, int part_size, float priority) where T : class
        {
            var result = new List<T>();
            if (indx_list != null)
            {
                int count = indx_list.Count();
                for (int i = 0; i < count; i += part_size)
                {
                    // The batch's indices become a Lua table literal, and the Lua loop starts at 1
                    // because Lua tables are 1-based.
                    string script = string.Format(@"local ti = {{{0}}} local tbl = {{}} for i=1, #ti do tbl[i] = getItem(""{1}"", ti[i]) end return tbl", string.Join(",", indx_list.Skip(i).Take(part_size)), table_name);
                    var response = RunScript<T[]>(script, 0, priority);
                    if (response != null)
                    {
                        result.AddRange(response);
                    }
                    else
                    {
                        return null;
                    }

                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Получить количество бумаг и сумму комиссии, доступных к покупке/продаже по заданной цене
        /// </summary>
        /// <param name="class_code">Код Класса</param>
        /// <param name="sec_code">Код бумаги</param>
        /// <param name="client_code">Код клиента</param>
        /// <param name="account">Торговый счет</param>
        /// <param name="price">Цена покупки / продажи</param>
        /// <param name="operation">Операция покупки/продажи</param>
        /// <param name="is_market"> Исполнить заявку по рыночной цене (по лучшей котировке)</param>
        public MaxBuySell CalcBuySell(string class_code, string sec_code, string client_code, string account, decimal price, Operation operation, bool is_market = false)
        {

            // Forces "." as the decimal separator so the price is a valid Lua number whatever the
            // current culture; for example 123.45m becomes 123.45.
            var ci = new System.Globalization.NumberFormatInfo();
            ci.NumberDecimalSeparator = ".";
            // Booleans become the lowercase Lua literals true and false, with Buy mapped to true
            // and every other operation to false; the two Lua return values are packed into one
            // table with keys qty and comiss so they arrive as a single JSON object.
            string script = string.Format(@"local qty, comiss = CalcBuySell(""{0}"",""{1}"",""{2}"",""{3}"",{4},{5},{6}) local tbl={{qty=qty,comiss=comiss}} return tbl",
                                            class_code, sec_code, client_code, account, price.ToString(ci), (operation == Operation.Buy).ToString().ToLower(), is_market.ToString().ToLower());
            var result = RunScript<MaxBuySell>(script, 0, 2f);
            return result;
        }

        public MoneyLimitSimple getMoney(string firm_id, string client_code, string tag, string curr_code)
        {
            // The Lua call receives client_code before firm_id, the reverse of this method's
            // parameter order.
            string script = string.Format(@"return getMoney(""{0}"",""{1}"",""{2}"",""{3}"")", client_code, firm_id, tag, curr_code);
            return RunScript<MoneyLimitSimple>(script);
        }

        public MoneyLimit getMoneyEx(string firm_id, string client_code, string tag, string curr_code, int limit_kind)
        {
            string script = string.Format(@"return getMoneyEx(""{0}"",""{1}"",""{2}"",""{3}"",{4})", firm_id, client_code, tag, curr_code, limit_kind);
            return RunScript<MoneyLimit>(script);
        }

        /// <summary>
        /// Возвращает информацию по бумажным лимитам
        /// </summary>
        /// <param name="client_code">Код клиента </param>
        /// <param name="account">Торговый счет</param>
        /// <param name="firmid">Идентификатор фирмы</param>
        /// <param name="sec_code">Код бумаги</param>
        public DepoLimitSimple getDepo(string client_code, string account, string firmid, string sec_code)
        {
            // The Lua argument order is client_code, firmid, sec_code, account, which differs from
            // this method's parameter order.
            string script = string.Format(@"return getDepo(""{0}"",""{1}"",""{2}"",""{3}"")", client_code, firmid, sec_code, account);
            return RunScript<DepoLimitSimple>(script, 0, 0f);
        }

        /// <summary>
        /// Возвращает информацию по бумажным лимитам
        /// </summary>
        /// <param name="client_code">Код клиента </param>
        /// <param name="account">Торговый счет</param>
        /// <param name="firmid">Идентификатор фирмы</param>
        /// <param name="sec_code">Код бумаги</param>
        public DepoLimit getDepoEx(string client_code, string account, string firmid, string sec_code)
        {
            // The limit kind is fixed at 0 and cannot be chosen by the caller.
            int limit_kind = 0;
            string script = string.Format(@"return getDepoEx(""{0}"",""{1}"",""{2}"",""{3}"",{4})", firmid, client_code, sec_code, account, limit_kind);
            return RunScript<DepoLimit>(script, 0, 0f);
        }

        /// <summary>
        /// Возвращает информацию по лимитам на срочном рынке
        /// </summary>
        /// <param name="firmid">Идентификатор фирмы</param>
        /// <param name="account">Торговый счет</param>
        /// <param name="limit_type">Тип лимита</param>
        /// <param name="curr_code">Код расчетной валюты</param>
        public FuturesLimit getFuturesLimit(string firmid, string account, int limit_type, string curr_code = "SUR")
        {
            // curr_code defaults to "SUR" when the caller omits it.
            string script = string.Format(@"return getFuturesLimit(""{0}"",""{1}"",{2},""{3}"")", firmid, account, limit_type, curr_code);
            return RunScript<FuturesLimit>(script, 0, 0f);
        }

        /// <summary>
        /// Возвращает информацию по ФОРТС позиции по тикеру
        /// </summary>
        /// <param name="firmid">Идентификатор фирмы</param>
        /// <param name="account">Торговый счет</param>
        /// <param name="sec_code">Код Бумаги</param>
        /// <param name="pos_type">Тип позиции</param>
        public FuturesClientHolding getFuturesHolding(string firmid, string account, string sec_code, int pos_type)
        {
            string script = string.Format(@"return getFuturesHolding(""{0}"",""{1}"",""{2}"",{3})", firmid, account, sec_code, pos_type);
            return RunScript<FuturesClientHolding>(script, 0, 0f);
        }

        /// <summary>
        /// Возвращает информацию о позиции по денежным средствам
        /// </summary>
        /// <param name="firm_id">Идентификатор фирмы</param>
        /// <param name="client_code">Код клиента </param>
        public PortfolioInfo getPortfolioInfo(string firm_id, string client_code)
        {
            string script = string.Format(@"return getPortfolioInfo(""{0}"",""{1}"")", firm_id, client_code);
            return RunScript<PortfolioInfo>(script);
        }

        public PortfolioInfoEx getPortfolioInfoEx(string firm_id, string client_code, int limit_kind)
        {
            // Any non-table result from the terminal is turned into nil, so the caller gets null
            // instead of a value that cannot be converted.
            string script = $"local pf = getPortfolioInfoEx(\"{firm_id}\",\"{client_code}\",{limit_kind}) if type(pf) == \"table\" then return pf else return nil end";
            return RunScript<PortfolioInfoEx>(script);
        }

        /// <summary>
        /// Возвращает список счетов, на которых разрешена торговля.
        /// </summary>
        public TradeAccountInfo[] getTradeAccounts()
        {
            // Fetches the whole trade_accounts table in a single script, without batching, at the
            // default timeout and priority 4; a nil result becomes an empty array.
            string script = "local ti = SearchItems(\"trade_accounts\", 0, getNumberOf(\"trade_accounts\")-1, function(t) return true end) if ti then local tbl = {} for i=1, #ti do tbl[i] = getItem(\"trade_accounts\", ti[i]) end return tbl else return nil end";
            TradeAccountInfo[] accounts = RunScript<TradeAccountInfo[]>(script);
            if (accounts == null)
            {
                return new TradeAccountInfo[0];
            }
            else
            {
                return accounts;
            }
        }

        /// <summary>
        /// Возвращает информацию по указанному счету.
        /// </summary>
        /// <param name="account_id">Идентификатор счета торговой системы</param>
        public TradeAccountInfo getTradeAccount(string account_id)
        {
            // Filters rows by trdaccid inside the terminal and returns them as an array.
            string script = string.Format(@"local ti = SearchItems(""trade_accounts"", 0, getNumberOf(""trade_accounts"")-1,"+
                                            @"function(t) return t.trdaccid == ""{0}"" end) if ti then local tbl = {{}} for i=1, #ti do tbl[i] = getItem(""trade_accounts"", ti[i]) end return tbl else return nil end", account_id);
            TradeAccountInfo[] accounts = RunScript<TradeAccountInfo[]>(script, 0, 1f);
            // Only an exact single match is returned; no match or several rows with the same
            // trdaccid both give null.
            if (accounts != null && accounts.Count() == 1)
            {
                return accounts[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Возвращает таблицу лимитов по бумагам.
        /// </summary>
        public DepoLimit[] getDepoLimits()
        {
            // First round trip: the indices of every depo_limits row; the rows themselves come
            // from DownloadTable at the same priority 0.
            string script = @"local ti = SearchItems(""depo_limits"", 0, getNumberOf(""depo_limits"")-1,function(t) return true end) return ti";
            IEnumerable<long> indx_list = RunScript<long[]>(script, 0, 0f);
            if (indx_list == null)
            {
                return new DepoLimit[0];
            }
            return DownloadTable<DepoLimit>("depo_limits", indx_list.ToArray(), 20, 0f);
        }

        /// <summary>
        /// Возвращает таблицу фьючерсных позиций клиента.
        /// </summary>
        public FuturesClientHolding[] getFuturesClientHoldings()
        {
            // Same two-step pattern for futures_client_holding at priority 0.
            string script = @"local ti = SearchItems(""futures_client_holding"", 0, getNumberOf(""futures_client_holding"")-1,function(t) return true end) return ti";
            IEnumerable<long> indx_list = RunScript<long[]>(script, 0, 0f);
            if (indx_list == null)
            {
                return new FuturesClientHolding[0];
            }
            return DownloadTable<FuturesClientHolding>("futures_client_holding", indx_list.ToArray(), 20, 0f);
        }

        /// <summary>
        /// Возвращает таблицу фьючерсных лимитов и уровня риска клиента
        /// </summary>
        public FuturesLimit[] getFuturesClientLimits()
        {
            // Same two-step pattern for futures_client_limits at priority 1.
            string script = @"local ti = SearchItems(""futures_client_limits"", 0, getNumberOf(""futures_client_limits"")-1,function(t) return true end) return ti";
            IEnumerable<long> indx_list = RunScript<long[]>(script, 0, 1f);
            if (indx_list == null)
            {
                return new FuturesLimit[0];
            }
            return DownloadTable<FuturesLimit>("futures_client_limits", indx_list.ToArray(), 20, 1f);
        }

        /// <summary>
        /// Возвращает список фирм.
        /// </summary>
        public FirmInfo[] getFirms()
        {
            // Firms are requested at priority 4, the same value RunScript uses when no priority is
            // given.
            string script = "local ti = SearchItems(\"firms\", 0, getNumberOf(\"firms\")-1, function(t) return true end) return ti";
            IEnumerable<long> indx_list = RunScript<long[]>(script, 0, 4f);
            if (indx_list == null)
            {
                return new FirmInfo[0];
            }
            return DownloadTable<FirmInfo>("firms", indx_list.ToArray(), 20, 4f);
        }

        /// <summary>
        /// Возвращает таблицу денежных лимитов.
        /// </summary>
        public MoneyLimit[] getMoneyLimits()
        {
            // Same two-step pattern for money_limits at priority 1.
            string script = @"local ti = SearchItems(""money_limits"", 0, getNumberOf(""money_limits"")-1, function(t) return true end) return ti";
            IEnumerable<long> indx_list = RunScript<long[]>(script, 0, 1f);
            if (indx_list == null)
            {
                return new MoneyLimit[0];
            }
            return DownloadTable<MoneyLimit>("money_limits", indx_list.ToArray(), 20, 1f);
        }
    }
}
