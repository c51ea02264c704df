using Newtonsoft.Json.Linq;
using QuikLuaConnector.DataStructures;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuikLuaConnector
{
    /// <summary>
    /// Chart, candle and data-source requests to the terminal. Every call builds a Lua script or a
    /// named command and maps the reply to .NET types and getCandlesErrors codes.
    /// </summary>
    internal class ChartFunctions : IChartFunctions
    {
        #region Поля и .ctor

        private QLuaAPI qLua_api;

        public ChartFunctions(QLuaAPI qLua_api)
        {
            this.qLua_api = qLua_api;
        }

        /// <summary>
        /// Same escaping as in the trade helper: backslash first, then quotes, newlines and NUL.
        /// Null passes through unchanged.
        /// </summary>
        private static string LuaEscape(string value)
        {
            if (value == null)
                return value;
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\0", "\\000");
        }

        #endregion

        #region IChartFunctions

        /// <summary>
        /// Возвращает кол-во окон данных текущего отображения в графической области окна.
        /// </summary>
        /// <param name="indicator_id"></param>
        /// <returns></returns>
        public int getLinesCount(string indicator_id)
        {
            int count = 0;
            // If the reply is null or has no "count" key, the method returns 0. A zero result
            // therefore also covers a failed request, not only an empty chart.
            Dictionary<string, int> res = qLua_api.RunScript<Dictionary<string, int>>(string.Format(@"local tbl={{count=getLinesCount(""{0}"")}} return tbl", LuaEscape(indicator_id)), QLuaAPI.DefaultTimeout, 4.0F);
            if (res != null && res.ContainsKey("count"))
                count = res["count"];

            return count;
        }

        /// <summary>
        /// Возвращает кол-во свечей в графике.
        /// </summary>
        /// <param name="indicator_id"></param>
        /// <returns></returns>
        public int getNumCandles(string indicator_id)
        {
            int count = 0;
            Dictionary<string, int> res = qLua_api.RunScript<Dictionary<string, int>>(string.Format(@"local tbl={{count=getNumCandles(""{0}"")}} return tbl", LuaEscape(indicator_id)), QLuaAPI.DefaultTimeout, 4.0F);
            if (res != null && res.ContainsKey("count"))
                count = res["count"];

            return count;
        }

        /// <summary>
        /// !!! Для работы данной функции должен быть добавлен графикю!!! Возвращает значения индикаторов выбранных графиков.
        /// </summary>
        /// <param name="indicator_id">Название запрашиваемого индикатора</param>
        /// <param name="count">Кол-во свечей.Когда параметр имеет значение 0, то в результирующую таблицу будут записаны значения с первой свечи индикатора.
        /// В противном случае, count последних значений записанных в индикатор</param>
        /// <param name="doesExistOnly">Искать значения только для существующих свечей.</param>
        /// <param name="error">Возвращает код ошибки в случае ее возникновения.</param>
        /// <returns>Возвращает null в случае ошибки. В противном случае, массив объектов IndicatorValue. Возвращаемое значение является пустым массивом
        /// если оно является определено для существующих свечей и doesExistOnly=true, или в противном случае если значение не определено.</returns>
        public IndicatorValue[] getIndicatorValues(string indicator_id, int count, bool doesExistOnly, out getCandlesErrors error)
        {
            // The error starts as UnknownError and is changed only by the branches below. A
            // terminal error code not listed in the switch keeps it at UnknownError.
            IndicatorValue[] result = null; error = getCandlesErrors.UnknownError;

            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "name", indicator_id },
                { "count", count.ToString() },
                { "de", doesExistOnly.ToString() }
            };

            IResponseMessage response = qLua_api.ProcessCommand(new RequestMessage("getIndicatorValues", parameters, QLuaAPI.DefaultTimeout, 4.0F) { Priority = 2.0F });

            if (response != null && response.Status == ResponseStatus.Success && response.Data != null)
            {
                try
                {
                    IndicatorValue[] values = response.Data.ToObject<IndicatorValue[]>();
                    if (values != null && values.Length > 0)
                    {
                        // Results are returned newest first, whatever order the terminal used. If
                        // the deserialized array is empty, result stays null and error stays
                        // UnknownError.
                        result = values.OrderByDescending(a => a.DateTime).ToArray();
                        error = getCandlesErrors.Success;
                    }
                }
                catch (Exception e)
                {
                    // Deserialization faults are passed to the API's error handler instead of
                    // being thrown to the caller.
                    qLua_api.RaiseErrorException(e);

                    error = getCandlesErrors.UnknownError;
                }
            }
            else if (response != null && response.Status == ResponseStatus.Success && response.Data == null)
            {
                // Success with no data means no values, so the caller gets an empty array rather
                // than null.
                result = new IndicatorValue[0];
                error = getCandlesErrors.Success;
            }
            else if (response != null && response.Status == ResponseStatus.Error && response.Error != null)
            {
                switch (response.Error)
                {
                    case "ERROR_UNKNOWN_IND_ID":
                        error = getCandlesErrors.UnknownIndicatorId; break;
                    case "ERROR_IND_IS_EMPTY":
                        error = getCandlesErrors.IndicatorIsEmpty; break;
                    case "ERROR_GET_CANDLES_IS_NULL":
                        error = getCandlesErrors.GetCandlesIsNull; break;
                }
            }

            return result;
        }

        /// <summary>
        /// !!! Для работы данной функции должен быть добавлен графикю !!! Возвращает значения индикаторов выбранных графиков.
        /// </summary>
        /// <param name="indicator_id">Название запрашиваемого индикатора</param>
        /// <param name="from">Дата и время первой свечи</param>
        /// <param name="to">Дата и время последней свечи</param>
        public IndicatorValue[] getIndicatorValues(string indicator_id, DateTime from, DateTime to, out getCandlesErrors error)
        {
            IndicatorValue[] result = null; error = getCandlesErrors.UnknownError;
            
            // Поиск всех свечей
            int count = getNumCandles(indicator_id);
            // A zero count is reported as an empty indicator. This also happens when the count
            // request itself failed.
            if (count == 0)
            {
                error = getCandlesErrors.IndicatorIsEmpty;
                return result;
            }

            // Charts larger than 360 candles are read in slices of this size. Each slice's Lua
            // script walks every line of the indicator, so large single requests are split.
            const int request_max_count = 360;
            if (count <= request_max_count)
            {
                result = getIndicatorValues(indicator_id, from, to, 0, count, out error);
            }
            else
            {
                List<IndicatorValue> all_values = new List<IndicatorValue>();

                // The start index stays below count. With count = 1000 the slices
                // start at 0, 360 and 720. Each slice asks for 360 candles even when fewer remain.
                for (int i = 0; i < count; i += request_max_count)
                {
                    getCandlesErrors error_tmp = getCandlesErrors.UnknownError;
                    IndicatorValue[] result_tmp = getIndicatorValues(indicator_id, from, to, i, request_max_count, out error_tmp);

                    // The first failing slice aborts the whole read. Values already gathered are
                    // dropped and null is returned with that slice's error.
                    if (error_tmp != getCandlesErrors.Success)
                    {
                        error = error_tmp;
                        return result;
                    }

                    all_values.AddRange(result_tmp);
                }

                error = getCandlesErrors.Success;
                result = all_values.ToArray();
            }

            return result;
        }

        /// <summary>
        /// Reads one slice, starting at first_candle and count candles long, from every line of the
        /// indicator. It keeps only candles whose time lies within [from, to]. Each output row
        /// holds one value per line, matched by candle time.
        /// </summary>
        private IndicatorValue[] getIndicatorValues(string indicator_id, DateTime from, DateTime to, int first_candle, int count, out getCandlesErrors error)
        {
            IndicatorValue[] result = new IndicatorValue[0]; error = getCandlesErrors.UnknownError;

            // The first line defines the set of timestamps; later lines only add to keys the first
            // line created. timeframe starts at one day and shrinks to the smallest gap seen
            // between kept keys. The final walk from first_key to finish_key in timeframe steps
            // emits rows in chronological order. Any key not on that step grid is left out.
            string lua_script = string.Format(@"local tbl={{error=nil,data=nil}} local lines_count=getLinesCount(""{0}"") if lines_count==nil or lines_count==0 then tbl.error=""ERROR_UNKNOWN_IND_ID"" return tbl end
local NumCandles=getNumCandles(""{0}"") if NumCandles==0 then tbl.error=""ERROR_IND_IS_EMPTY"" return tbl end local from=os.time({{year={1},month={2},day={3},hour={4},min={5},sec={6}}}) local to=os.time({{year={7},month={8},day={9},hour={10},min={11},sec={12}}}) local tab,is_first_line,first_key,finish_key,last_key,timeframe={{}},true,0,0,0,86400
for i=1, lines_count do local t,n,l=getCandlesByIndex(""{0}"",i-1,{13},{14}) if t==nil then tbl.error=""ERROR_GET_CANDLES_IS_NULL"" return tbl end
if first_key==0 then first_key=os.time(t[0].datetime)end
if finish_key==0 then finish_key=os.time(t[n-1].datetime)end
for k=0, n-1 do local key=os.time(t[k].datetime) if from<=key and key<=to then
if is_first_line then tab[key]={{datetime=t[k].datetime,values={{{{val=t[k].close,de=t[k].doesExist}}}}}}if last_key~=0 and key-last_key<timeframe then timeframe=key-last_key end last_key=key
elseif tab[key] then table.insert(tab[key].values, {{val=t[k].close,de=t[k].doesExist}}) end end end is_first_line=false
end if last_key~=0 then tbl.data={{}}
for i=first_key, finish_key, timeframe do if tab[i] then table.insert(tbl.data, tab[i]) end end
else tbl.error=""INFO_INTERVAL_IS_EMPTY"" end return tbl",
                LuaEscape(indicator_id), from.Year, from.Month, from.Day, from.Hour, from.Minute, from.Second, to.Year, to.Month, to.Day, to.Hour, to.Minute, to.Second, first_candle, count);

            // Scanning every line can be slow, so the wait is ten times the default timeout.
            getIndicatorValuesResponse response = qLua_api.RunScript<getIndicatorValuesResponse>(lua_script, QLuaAPI.DefaultTimeout * 10, QLuaAPI.DefaultMaxTimeout);
            if (response != null)
            {
                if (response.Error != null)
                {
                    switch (response.Error)
                    {
                        case "ERROR_UNKNOWN_IND_ID":
                            error = getCandlesErrors.UnknownIndicatorId; break;
                        case "ERROR_IND_IS_EMPTY":
                            error = getCandlesErrors.IndicatorIsEmpty; break;
                        case "ERROR_GET_CANDLES_IS_NULL":
                            error = getCandlesErrors.GetCandlesIsNull; break;
                        // An empty interval is not an error. The caller gets Success with an empty
                        // array, so chunk loops continue past empty slices.
                        case "INFO_INTERVAL_IS_EMPTY":
                            error = getCandlesErrors.Success; break;
                    }
                    // Any reported error returns the empty array, never null, together with the
                    // mapped code.
                    return result;
                }

                if (response.Values != null)
                {
                    error = getCandlesErrors.Success;
                    result = response.Values;
                }
            }

            return result;
        }

        /// <summary>
        /// !!! Для работы данной функции должен быть добавлен графикю !!! Возвращает все цены свечей выбранного графика.
        /// </summary>
        /// <param name="indicator_id">Название запрашиваемого индикатора</param>
        /// <param name="count">Кол-во свечей.Когда параметр имеет значение 0, то в результирующую таблицу будут записаны все свечи индикатора.
        /// В противном случае, count последних значений записанных в индикатор</param>
        /// <param name="doesExistOnly">Искать значения только для существующих свечей.</param>
        public CandleInfo[] getPriceCandles(string indicator_id, int count, bool doesExistOnly, out getCandlesErrors error)
        {
            // Mirrors the count-based getIndicatorValues overload: newest first, an empty array on
            // Success without data, and UnknownError for unmapped codes.
            CandleInfo[] result = null; error = getCandlesErrors.UnknownError;

            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "name", indicator_id },
                { "count", count.ToString() },
                { "de", doesExistOnly.ToString() }
            };

            IResponseMessage response = qLua_api.ProcessCommand(new RequestMessage("getCandles", parameters, QLuaAPI.DefaultTimeout, 4.0F) { Priority = 2.0F });

            if (response != null && response.Status == ResponseStatus.Success && response.Data != null)
            {
                try
                {
                    CandleInfo[] values = response.Data.ToObject<CandleInfo[]>();
                    if (values != null && values.Length > 0)
                    {
                        result = values.OrderByDescending(a => a.DateTime).ToArray();
                        error = getCandlesErrors.Success;
                    }
                }
                catch (Exception e)
                {
                    qLua_api.RaiseErrorException(e);

                    error = getCandlesErrors.UnknownError;
                }
            }
            else if (response != null && response.Status == ResponseStatus.Success && response.Data == null)
            {
                result = new CandleInfo[0];
                error = getCandlesErrors.Success;
            }
            else if (response != null && response.Status == ResponseStatus.Error && response.Error != null)
            {
                switch (response.Error)
                {
                    case "ERROR_UNKNOWN_IND_ID":
                        error = getCandlesErrors.UnknownIndicatorId; break;
                    case "ERROR_IND_IS_EMPTY":
                        error = getCandlesErrors.IndicatorIsEmpty; break;
                    case "ERROR_GET_CANDLES_IS_NULL":
                        error = getCandlesErrors.GetCandlesIsNull; break;
                }
            }

            return result;
        }

        /// <summary>
        /// !!! Для работы данной функции должен быть добавлен графикю !!! Возвращает все цены свечей выбранного графика.
        /// </summary>
        /// <param name="indicator_id">Название запрашиваемого индикатора</param>
        /// <param name="from">Дата и время первой свечи</param>
        /// <param name="to">Дата и время последней свечи</param>
        public CandleInfo[] getPriceCandles(string indicator_id, DateTime from, DateTime to, out getCandlesErrors error)
        {
            CandleInfo[] result = null; error = getCandlesErrors.UnknownError;

            // Поиск всех свечей
            int count = getNumCandles(indicator_id);
            if (count == 0)
            {
                error = getCandlesErrors.IndicatorIsEmpty;
                return result;
            }

            // Price candles come from one line only, so slices can be twice as large as the
            // indicator slices (720 against 360).
            const int request_max_count = 720;
            if (count <= request_max_count)
            {
                result = getPriceCandles(indicator_id, from, to, 0, count, out error);
            }
            else
            {
                List<CandleInfo> all_candles = new List<CandleInfo>();

                // As with indicator values, the index runs to count inclusive and the first
                // failing slice discards everything gathered so far.
                for (int i = 0; i <= count; i += request_max_count)
                {
                    getCandlesErrors error_tmp = getCandlesErrors.UnknownError;
                    CandleInfo[] result_tmp = getPriceCandles(indicator_id, from, to, i, request_max_count, out error_tmp);

                    if (error_tmp != getCandlesErrors.Success)
                    {
                        error = error_tmp;
                        return result;
                    }

                    all_candles.AddRange(result_tmp);
                }

                error = getCandlesErrors.Success;
                result = all_candles.ToArray();
            }

            return result;
        }

        /// <summary>
        /// Reads one slice from line 0 and keeps candles whose time lies within [from, to].
        /// INFO_INTERVAL_IS_EMPTY is turned into Success with an empty array below.
        /// </summary>
        private CandleInfo[] getPriceCandles(string indicator_id, DateTime from, DateTime to, int first_candle, int count, out getCandlesErrors error)
        {
            CandleInfo[] result = new CandleInfo[0]; error = getCandlesErrors.UnknownError;

            string lua_script = string.Format(@"local tbl={{error=nil,data=nil}} local lines_count=getLinesCount(""{0}"") if lines_count==nil or lines_count==0 then tbl.error=""ERROR_UNKNOWN_IND_ID"" return tbl end
local NumCandles=getNumCandles(""{0}"") if NumCandles==0 then tbl.error=""ERROR_IND_IS_EMPTY"" return tbl end
local t, n, l = getCandlesByIndex(""{0}"", 0, {13}, {14}) if t==nil then tbl.error=""ERROR_GET_CANDLES_IS_NULL"" return tbl end
local from=os.time({{year={1},month={2},day={3},hour={4},min={5},sec={6}}}) local to=os.time({{year={7},month={8},day={9},hour={10},min={11},sec={12}}}) tbl.data={{}} local count=0 for k=0, n-1 do if os.time(t[k].datetime)>=from and os.time(t[k].datetime)<=to then table.insert(tbl.data,t[k]) count=count+1 end end
if count==0 then tbl.data=nil tbl.error=""INFO_INTERVAL_IS_EMPTY"" end return tbl",
                LuaEscape(indicator_id), from.Year, from.Month, from.Day, from.Hour, from.Minute, from.Second, to.Year, to.Month, to.Day, to.Hour, to.Minute, to.Second, first_candle, count);

            getCandlesResponse response = qLua_api.RunScript<getCandlesResponse>(lua_script, QLuaAPI.DefaultTimeout * 10, QLuaAPI.DefaultMaxTimeout);
            if (response != null)
            {
                if (response.Error != null)
                {
                    switch (response.Error)
                    {
                        case "ERROR_UNKNOWN_IND_ID":
                            error = getCandlesErrors.UnknownIndicatorId; break;
                        case "ERROR_IND_IS_EMPTY":
                            error = getCandlesErrors.IndicatorIsEmpty; break;
                        case "ERROR_GET_CANDLES_IS_NULL":
                            error = getCandlesErrors.GetCandlesIsNull; break;
                        case "INFO_INTERVAL_IS_EMPTY":
                            error = getCandlesErrors.Success; break;
                    }
                    return result;
                }

                if (response.Candles != null)
                {
                    error = getCandlesErrors.Success;
                    result = response.Candles;
                }
            }

            return result;
        }

        /// <summary>
        /// Получить массив свечей. Для подсказок использовать getCandlesAsync.
        /// </summary>
        /// <param name="class_code">Код класса</param>
        /// <param name="sec_code">Код бумаги</param>
        /// <param name="count">Количество свечей (должно быть положительным), первая свеча самая старая - возвращаются последние count свечей</param>
        /// <param name="interval">Таймфрейм свечей</param>
        /// <param name="error">Если возникла ошибка при запросе, то её описание будет находиться в параметре error</param>
        /// <returns></returns>
        private CandleInfo[] getCandles(string class_code, string sec_code, CandleInterval interval, uint count, out string error)
        {
            // Returns the last count candles of a fresh data source. An interval not defined in
            // DataSourceInterval gives null with an empty error string, and no request is sent.
            CandleInfo[] candles = null; error = String.Empty;
            int interval_int = (int)interval;
            if (Enum.IsDefined(typeof(DataSourceInterval), interval_int))
            {
                string converted_interval = ((DataSourceInterval)interval_int).ToString();
                // count - 1 is passed as {3}, so the loop runs from Size - (count - 1) to Size,
                // which is count candles. With Size = 100 and count = 10 that is indices 91..100.
                // If the source has fewer candles, it starts from 1. Because count is uint, count
                // = 0 wraps around instead of going negative.
                getCandlesResponse response = qLua_api.RunScript<getCandlesResponse>(String.Format(@"local tbl={{error=nil,data=nil}} local ds, err = CreateDataSource(""{0}"",""{1}"",{2}) if err then tbl.error=err elseif ds:Size() == 0 then tbl.error=""DS_IS_EMPTY"" else tbl.data={{}} s=1 if ds:Size()-{3}>1 then s=ds:Size()-{3} end for i=s, ds:Size() do local c={{datetime=ds:T(i),open=ds:O(i),high=ds:H(i),low=ds:L(i),close=ds:C(i),volume=ds:V(i)}} table.insert(tbl.data,c) end end return tbl",
                    LuaEscape(class_code), LuaEscape(sec_code), converted_interval, count - 1), QLuaAPI.DefaultTimeout * 10, QLuaAPI.DefaultMaxTimeout);
                if (response != null)
                {
                    if (response.Error != null)
                    {
                        error = response.Error;
                    }
                    else if (response.Candles != null)
                    {
                        candles = response.Candles;
                    }
                }
            }
            return candles;
        }

        /// <summary>
        /// Получить массив свечей. Для подсказок использовать getCandlesAsync.
        /// </summary>
        /// <param name="class_code">Код класса</param>
        /// <param name="sec_code">Код бумаги</param>
        /// <param name="from">Дата и время начала периода свечей</param>
        /// <param name="to">Дата и время конца периода свечей</param>
        /// <param name="interval">Таймфрейм свечей</param>
        /// <param name="error">Если возникла ошибка при запросе, то её описание будет находиться в параметре error</param>
        /// <returns></returns>
        private CandleInfo[] getCandles(string class_code, string sec_code, DateTime from, DateTime to, CandleInterval interval, out string error)
        {
            // Returns the candles whose time lies within [from, to], both ends inclusive. As
            // above, an undefined interval gives null with an empty error.
            CandleInfo[] candles = null; error = String.Empty;
            int interval_int = (int)interval;
            if (Enum.IsDefined(typeof(DataSourceInterval), interval_int))
            {
                string converted_interval = ((DataSourceInterval)interval_int).ToString();
                getCandlesResponse response = qLua_api.RunScript<getCandlesResponse>(String.Format(@"local tbl={{error=nil,data={{}}}} local ds, err = CreateDataSource(""{0}"",""{1}"",{2}) if err then tbl.error=err
elseif ds:Size() == 0 then tbl.error=""DS_IS_EMPTY"" else tbl.size=ds:Size() local from=os.time({{year={3},month={4},day={5},hour={6},min={7},sec={8}}}) local to=os.time({{year={9},month={10},day={11},hour={12},min={13},sec={14}}}) local cnt=0
for i=1, ds:Size() do if os.time(ds:T(i))>=from and os.time(ds:T(i))<=to then local c={{datetime=ds:T(i),open=ds:O(i),high=ds:H(i),low=ds:L(i),close=ds:C(i),volume=ds:V(i)}} table.insert(tbl.data,c)
cnt=cnt+1 end end if cnt==0 then tbl.data=nil end end return tbl",
                    LuaEscape(class_code), LuaEscape(sec_code), converted_interval, from.Year, from.Month, from.Day, from.Hour, from.Minute, from.Second, to.Year, to.Month, to.Day, to.Hour, to.Minute, to.Second), QLuaAPI.DefaultTimeout * 10, QLuaAPI.DefaultMaxTimeout);
                if (response != null)
                {
                    if (response.Error != null)
                    {
                        error = response.Error;
                    }
                    else if (response.Candles != null)
                    {
                        candles = response.Candles;
                    }
                }
            }
            return candles;
        }

        /// <summary>
        /// Counts the candles of the data source that fall inside [from, to] and records the first
        /// and last of their times. Size = -1 marks that no reply was received or that the source
        /// could not be created. The default object is returned so that callers never see null.
        /// </summary>
        private getDSInfoResponse getDSInfo(string class_code, string sec_code, DateTime from, DateTime to, CandleInterval interval)
        {
            getDSInfoResponse response = new getDSInfoResponse() { Size = -1, Count = 0 };
            getDSInfoResponse res = qLua_api.RunScript<getDSInfoResponse>(String.Format(@"local tbl={{size=-1,count=0,first=nil,last=nil}} local ds, err = CreateDataSource(""{0}"",""{1}"",{2}) if err then tbl.error=err else tbl.size=ds:Size() local from=os.time({{year={3},month={4},day={5},hour={6},min={7},sec={8}}}) local to=os.time({{year={9},month={10},day={11},hour={12},min={13},sec={14}}}) for i=1, ds:Size() do if os.time(ds:T(i))>=from and os.time(ds:T(i))<=to then tbl.count=tbl.count+1
if tbl.first==nil then tbl.first=ds:T(i) end
tbl.last=ds:T(i) end end end return tbl",
                LuaEscape(class_code), LuaEscape(sec_code), interval.ToDataSourceInterval(), from.Year, from.Month, from.Day, from.Hour, from.Minute, from.Second, to.Year, to.Month, to.Day, to.Hour, to.Minute, to.Second), QLuaAPI.DefaultTimeout * 10, QLuaAPI.DefaultMaxTimeout);
            if (res != null)
            {
                response = res;
            }
            return response;
        }

        /// <summary>
        /// Получить массив свечей в асинхронном режиме.
        /// </summary>
        /// <param name="class_code">Код класса</param>
        /// <param name="sec_code">Код бумаги</param>
        /// <param name="from">Дата и время начала периода свечей</param>
        /// <param name="to">Дата и время конца периода свечей</param>
        /// <param name="interval">Таймфрейм свечей</param>
        /// <param name="callback"></param>
        public void getCandlesAsync(string class_code, string sec_code, DateTime from, DateTime to, CandleInterval interval, Action<CandleInfo[]> callback)
        {
            CancellationTokenSource cTokenSource = new CancellationTokenSource();
            CancellationToken cToken = cTokenSource.Token;
            getCandlesAsync(class_code, sec_code, from, to, interval, callback, cToken, null);
        }

        /// <summary>
        /// Получить массив свечей в асинхронном режиме.
        /// </summary>
        /// <param name="class_code">Код класса</param>
        /// <param name="sec_code">Код бумаги</param>
        /// <param name="from">Дата и время начала периода свечей</param>
        /// <param name="to">Дата и время конца периода свечей</param>
        /// <param name="interval">Таймфрейм свечей</param>
        /// <param name="callback">Делегат, вызываемый обработчиком в случае успешного формирования контейнера свечей и завершения работы асинхронного метода. Например, (CandleInfo[] candles) =&gt; { textBox1.Text = candles.Length.ToString(); }</param>
        /// <param name="cToken">Токен состояния, подаваемый потоку, осуществляющему и работу метода, с целью возможного досрочного прекращения выполнения.</param>
        /// <param name="progress">Делегат, вызываемый обработчиком после каждой части свечей, которая была получена для текущего запроса. Используется для отображения процесса выполнения асинхронного метода.</param>
        public void getCandlesAsync(string class_code, string sec_code, DateTime from, DateTime to, CandleInterval interval, Action<CandleInfo[]> callback, CancellationToken cToken, Action<int> progress)
        {
            // Checked on the calling thread, so the exception reaches the caller directly instead
            // of being lost inside the task.
            if (from >= to)
                throw new ArgumentException(string.Format("Аргумент from ({0}) не может быть больше или равен to ({1}).", from, to), "from");

            Task<CandleInfo[]>.Factory.StartNew(() =>
            {
                getDSInfoResponse getDSInfoResponse = null;
                progress?.Invoke(0);

                // A newly created data source may still be empty while the terminal loads history.
                // The method retries up to 5 times, one second apart, until Size is positive. Size
                // = -1 also ends the wait, because it means the request failed and more retries
                // would not help.
                for (int currentAttempt = 1; currentAttempt <= 5; currentAttempt++)
                {
                    if (cToken.IsCancellationRequested)
                        return null;

                    getDSInfoResponse = getDSInfo(class_code, sec_code, from, to, interval);
                    if (getDSInfoResponse.Error != null)
                    {
                        qLua_api.RaiseError($"Ошибка получения исторических данных для {sec_code}. ({getDSInfoResponse.Error})");
                    }

                    if ((getDSInfoResponse.Size > 0 || getDSInfoResponse.Size==-1))
                        break;

                    Thread.Sleep(1000);
                }

                // Count = 0, whether because nothing is in range or because the request failed,
                // ends in an empty array, not null.
                if (getDSInfoResponse != null && getDSInfoResponse.Count > 0)
                {
                    // Up to 720 candles are fetched in one script. Larger ranges are split into
                    // time windows that each hold at most this many candles.
                    const long maxCountCandles = 720;
                    if (getDSInfoResponse.Count <= maxCountCandles)
                    {
                        string error = String.Empty;
                        CandleInfo[] candles = getCandles(class_code, sec_code, from, to, interval, out error);
                        // A single-request failure falls through to the empty array at the end of
                        // the task.
                        if (error == String.Empty && candles != null)
                        {
                            return candles;
                        }
                    }
                    else
                    {
                        // Если в таймфрейме слишком много свечей, то разбиваем его на более маленькие запросы
                        List<CandleInfo> candlesList = new List<CandleInfo>();
                        double totalMinutes = (getDSInfoResponse.Last - getDSInfoResponse.First).TotalMinutes; // кол-во минут в интервале получения свечей
                        // The total span, in minutes, between the first and last candle is the
                        // divisor for progress below. A span under a minute returns no candles.
                        if (totalMinutes < 1)  // во избежание деления на ноль, если Start==Finish
                            return new CandleInfo[] { };

                        // The interval's numeric value is used as its length in minutes. An unset
                        // interval (0) counts as one minute so that the window size is not zero.
                        int intervalInt = (int)(interval == 0 ? CandleInterval.M1 : interval); // важно! для расчетов в минутах: условие,если не задан интервал (подписка Ticks&Depth), то есть 0 (при передаче в QUIK 1)
                        // With M5 the window is 720 × 5 = 3600 minutes.
                        int countMinutesInMaxCountCandles = (int)maxCountCandles * intervalInt; // кол-во минут, в которых может уместиться maxCountCandles свечей

                        for (DateTime tStart = getDSInfoResponse.First; tStart < getDSInfoResponse.Last; tStart = tStart.AddMinutes(countMinutesInMaxCountCandles))
                        {
                            if (cToken.IsCancellationRequested)
                                return null;

                            DateTime tFinish = tStart.AddMinutes(countMinutesInMaxCountCandles);
                            // The last window is stretched to one second past the last candle.
                            // Together with the -1 second below, this keeps the last candle inside
                            // the range.
                            if (tFinish >= getDSInfoResponse.Last)
                                tFinish = getDSInfoResponse.Last.AddSeconds(1);

                            // костыль, чтобы исключить повторяющиеся свечи на стыке запросов
                            string error = String.Empty;
                            // Each window asks for [tStart, tFinish - 1 second]. The next window
                            // starts exactly at tFinish, so a candle on the boundary is returned
                            // only once.
                            CandleInfo[] candles = getCandles(class_code, sec_code, tStart, tFinish.AddSeconds(-1), interval, out error);
                            // A failed window is skipped, not retried, and the rest of the range
                            // still loads.
                            if (error == String.Empty && candles != null) // если ошибок нет
                            {
                                candlesList.AddRange(candles);
                            }

                            // Прогресс в процентах
                            var y = (tFinish - getDSInfoResponse.First).TotalMinutes;
                            // Percent of the span covered so far. The last window can exceed 100
                            // because tFinish is placed one second past Last.
                            int percent = Convert.ToInt32(Math.Floor((y / totalMinutes) * 100));

                            progress?.Invoke(percent);
                        }

                        return candlesList.ToArray();
                    }
                }

                return new CandleInfo[] { };
            }, cToken).ContinueWith(a =>
            {
                // The callback runs only if the operation was not cancelled. After a cancellation,
                // progress is reset to 0 and the callback is never invoked.
                if (!cToken.IsCancellationRequested)
                {
                    progress?.Invoke(100);
                    callback.Invoke(a.Result);
                }
                else
                {
                    progress?.Invoke(0);
                }
            });
        }


        /// <summary>
        /// Асинхронный запуск создания источника данных, либо получения дескриптора ранее созданного источника.
        /// При окончании работы с источником данных его необходимо закрывать методом CloseDataSource.
        /// </summary>
        /// <param name="class_code">Код класса</param>
        /// <param name="sec_code">Название (код) бумаги</param>
        /// <param name="interval">Интервалы свечей для построения графика</param>
        /// <param name="param">Параметр, который будет являться объектом для расчетов.</param>
        /// <param name="error">Возвращает описание ошибки.</param>
        /// <returns>Возвращает описание созданного или уже существующего источника данных в случае успешного выполнения; в противном случае - null.</returns>
        public DataSourceInfo CreateDataSource(string class_code, string sec_code, CandleInterval interval, ParamName? param, out string error)
        {
            // Status "1" or "2" counts as success. The returned object only describes the source;
            // the terminal owns it, and it must later be closed with CloseDataSource.
            error = string.Empty;
            Dictionary<string, string> response = qLua_api.RunScript<Dictionary<string, string>>(string.Format(@"return MakeDataSource(""{0}"",""{1}"",{2},{3})",
                LuaEscape(class_code), LuaEscape(sec_code), interval.ToDataSourceInterval(), param.HasValue ? "\"" + param.ToString() + "\"" : "nil"), QLuaAPI.DefaultTimeout, 4.0F);
            if (response != null && response.ContainsKey("status"))
            {
                if (response["status"] == "1" || response["status"] == "2")
                {
                    return new DataSourceInfo(class_code, sec_code, interval, param);
                }
                else if (response["status"] == "0" && response.ContainsKey("err"))
                {
                    error = response["err"];
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Проверка статуса заполненности источника данных.
        /// </summary>
        /// <param name="ds">Источник данных, описание которого можно получить при вызове метода CreateDataSource</param>
        /// <returns></returns>
        public bool DataSourceIsReady(DataSourceInfo ds)
        {
            if (ds == null)
                throw new ArgumentNullException("ds");

            bool[] res = qLua_api.RunScript<bool[]>(string.Format(@"local tbl={{}} table.insert(tbl, DataSourceIsReady(""{0}"",""{1}"",{2},{3})) return tbl",
                LuaEscape(ds.ClassCode), LuaEscape(ds.SecCode), ds.Interval.ToDataSourceInterval(), ds.Param.HasValue ? "\"" + ds.Param.ToString() + "\"" : "nil"), QLuaAPI.DefaultTimeout, 1.0F);
            // A missing reply is treated as "not ready", so polling loops simply try again.
            if (res == null || res.Length != 1)
                return false;

            return res[0];
        }

        /// <summary>
        /// Закрытие источника данных, цикл обработки которого был запущен при вызове метода CreateDataSource.
        /// </summary>
        /// <param name="ds">Источник данных, описание которого можно получить при вызове метода CreateDataSource</param>
        /// <returns></returns>
        public bool CloseDataSource(DataSourceInfo ds)
        {
            if (ds == null)
                throw new ArgumentNullException("ds");

            bool[] res = qLua_api.RunScript<bool[]>(string.Format(@"local tbl={{}} table.insert(tbl, CloseDataSource(""{0}"",""{1}"",{2},{3})) return tbl",
                LuaEscape(ds.ClassCode), LuaEscape(ds.SecCode), ds.Interval.ToDataSourceInterval(), ds.Param.HasValue ? "\"" + ds.Param.ToString() + "\"" : "nil"), QLuaAPI.DefaultTimeout, 1.0F);
            if (res == null || res.Length != 1)
                return false;

            return res[0];
        }

        /// <summary>
        /// Закрытие источника данных, цикл обработки которого был запущен при вызове метода CreateDataSource.
        /// </summary>
        /// <param name="class_code">Код класса</param>
        /// <param name="sec_code">Название (код) бумаги</param>
        /// <returns></returns>
        public bool CloseDataSource(string class_code, string sec_code)
        {
            // Passes nil for the interval and the parameter. What the terminal closes in that case
            // is decided on the Lua side.
            bool[] res = qLua_api.RunScript<bool[]>(string.Format(@"local tbl={{}} table.insert(tbl, CloseDataSource(""{0}"",""{1}"",nil,nil)) return tbl", LuaEscape(class_code), LuaEscape(sec_code)), QLuaAPI.DefaultTimeout, 1.0F);
            if (res == null || res.Length != 1)
                return false;

            return res[0];
        }

        /// <summary>
        /// Подписка на события источника данных.
        /// </summary>
        /// <param name="ds">Источник данных, описание которого можно получить при вызове метода CreateDataSource</param>
        /// <returns></returns>
        public bool SubscribeOnDataSource(DataSourceInfo ds)
        {
            if (ds == null)
                throw new ArgumentNullException("ds");

            bool[] res = qLua_api.RunScript<bool[]>(string.Format(@"local tbl={{}} table.insert(tbl, SubscribeOnDataSource(""{0}"",""{1}"",{2},{3})) return tbl",
                LuaEscape(ds.ClassCode), LuaEscape(ds.SecCode), ds.Interval.ToDataSourceInterval(), ds.Param.HasValue ? "\"" + ds.Param.ToString() + "\"" : "nil"), QLuaAPI.DefaultTimeout, 1.0F);
            if (res == null || res.Length != 1)
                return false;

            return res[0];
        }

        /// <summary>
        /// Отмена подписки на события источника данных.
        /// </summary>
        /// <param name="ds">Источник данных, описание которого можно получить при вызове метода CreateDataSource</param>
        /// <returns></returns>
        public bool UnSubscribeOnDataSource(DataSourceInfo ds)
        {
            if (ds == null)
                throw new ArgumentNullException("ds");

            bool[] res = qLua_api.RunScript<bool[]>(string.Format(@"local tbl={{}} table.insert(tbl, UnSubscribeOnDataSource(""{0}"",""{1}"",{2},{3})) return tbl",
                LuaEscape(ds.ClassCode), LuaEscape(ds.SecCode), ds.Interval.ToDataSourceInterval(), ds.Param.HasValue ? "\"" + ds.Param.ToString() + "\"" : "nil"), QLuaAPI.DefaultTimeout, 1.0F);
            if (res == null || res.Length != 1)
                return false;

            return res[0];
        }

        /// <summary>
        /// Отмена подписки на события источника данных.
        /// </summary>
        /// <param name="class_code">Код класса</param>
        /// <param name="sec_code">Название (код) бумаги</param>
        /// <returns></returns>
        public bool UnSubscribeOnDataSource(string class_code, string sec_code)
        {
            bool[] res = qLua_api.RunScript<bool[]>(string.Format(@"local tbl={{}} table.insert(tbl, UnSubscribeOnDataSource(""{0}"",""{1}"",nil,nil)) return tbl", LuaEscape(class_code), LuaEscape(sec_code)), QLuaAPI.DefaultTimeout, 1.0F);
            if (res == null || res.Length != 1)
                return false;

            return res[0];
        }

        /// <summary>
        /// !!! Для работы данной функции должен быть запущен источник данных !!! Функция получения данных графика свечей в формате TradingView
        /// </summary>
        /// <param name="ds">Источник данных, описание которого можно получить при вызове метода CreateDataSource</param>
        /// <param name="from">Начальная дата</param>
        /// <param name="to">Конечная дата</param>
        /// <param name="countback">Количество запрашиваемых свечей</param>
        /// <param name="first_data_request">Признак первого запроса</param>
        /// <returns></returns>
        public string ReadDataSourceTVJson(DataSourceInfo ds, long from, long to, int countback, bool first_data_request)
        {
            if (ds == null)
                throw new ArgumentNullException("ds");

            // The flag is lower-cased because Lua's boolean literals are true and false. Returns
            // null when the reply has no "data" key.
            Dictionary<string, string> response = qLua_api.RunScript<Dictionary<string, string>>(string.Format(@"local tbl={{error=nil,data=nil}} tbl.data = ReadDataSourceTVJson(""{0}"",""{1}"",{2},{3},{4},{5},{6},{7}) return tbl",
                LuaEscape(ds.ClassCode), LuaEscape(ds.SecCode), ds.Interval.ToDataSourceInterval(), ds.Param.HasValue ? "\"" + ds.Param.ToString() + "\"" : "nil", from, to, countback, first_data_request.ToString().ToLower()), QLuaAPI.DefaultTimeout * 10, 5.0F);
            if (response == null || !response.ContainsKey("data"))
                return null;

            return response["data"];
        }
        #endregion
    }
}
