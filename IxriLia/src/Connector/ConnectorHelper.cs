/*
 * Holds one process-wide connector adapter and maps class codes to exchanges. The static
 * constructor creates a QuikConnector, wraps it in an EmulatorSupportAdapter and routes its error
 * events to the log. Because the class has an explicit static constructor, touching any static
 * member, even GetExchange or a code list, runs that setup first. GetExchange looks a class code
 * up in the code arrays, and the clearing arrays give daily time windows.
 */
using System;
using System.Linq;
using IxriLia.Components.Log;
using IxriLia.Connector;
using Connector;
using ErrorEventArgs = Connector.ErrorEventArgs;
using IxriLia.Components.TradeLog;
using S = System;

namespace IxriLia.Connector
{
    static class ConnectorHelper
    {
        static readonly IxriLia.Components.TradeLog.TradeLog TradeLog;
        public static IConnectorAdapter Connector { get; }
        public static readonly string[] FORTS_CODES = 
        {
            "SPBFUT","SPBOPT","OPTW","FUTEVN","OPTEVN","FUTUX","OPTUX"
        };
        public static readonly string[] MICEX_CODES = 
        {
            "QJSIM", "TQBR","TQPI", "TQIF", "TQTF", "SMAL", "TQBD", "TQDE", "TQDD", "TQBS", "TQDE", "TQNL",
            "TQLV", "TQLI", "TQNE", "TQQD", "TQOS", "TQTD", "TQNO", "TQOV", "TQNB", "EQDB", "EQEO", "EQNB",
            "EQOB", "EQOS","EQNO","EQOV"
        };
        public static readonly string[] MICEX_CODES_FOREIGN = { "FQBR", "FQDE" };
        public static readonly string[] MICEX_BOND_CODES = 
        {
            "TQCB", "TQIR", "TQIU", "TQOB", "TQOD", "TQOE", "TQRD"
        };
        public static readonly string[] SPBXM_CODES = {"SPBXM","SPBRU_USD","SPBDE","SPBHKEX",};
        public static readonly string[] CURRENCY_CODES = {"CETS","EES_CETS"};
        /// <summary>
        /// Each pair is the start and end of a window in seconds from midnight: 18:45 gives 67500
        /// and 19:00 gives 68400. TimeSpan(24,0,0) yields 86400, the end of the day.
        /// </summary>
        public static readonly S::Tuple<int, int>[] MOEX_CLEARING = {
            new S::Tuple<int, int>((int)new S::TimeSpan(18, 45, 0).TotalSeconds, (int)new S::TimeSpan(19, 0, 0).TotalSeconds),
            new S::Tuple<int, int>((int)new S::TimeSpan(23, 50, 0).TotalSeconds, (int)new S::TimeSpan(24, 0, 0).TotalSeconds)
        };
        /// <summary>
        /// Same layout as MOEX_CLEARING, but the evening window starts at 18:50, which is 67800
        /// seconds.
        /// </summary>
        public static readonly S::Tuple<int, int>[] FORTS_CLEARING = {
            new S::Tuple<int, int>((int)new S::TimeSpan(18, 50, 0).TotalSeconds, (int)new S::TimeSpan(19, 0, 0).TotalSeconds),
            new S::Tuple<int, int>((int)new S::TimeSpan(23, 50, 0).TotalSeconds, (int)new S::TimeSpan(24, 0, 0).TotalSeconds)
        };
        static ConnectorHelper()
        {
            QuikConnector connector = null;
            try 
            {
                connector = new QuikConnector();
            }
            catch (S::IO.FileNotFoundException ex)
            {
                LogHelper.ErrorException(ex.Message,ex);
                S::Windows.Forms.MessageBox.Show(ex.Message, "Ошибка при инициализации коннектора", S::Windows.Forms.MessageBoxButtons.OK, S::Windows.Forms.MessageBoxIcon.Hand);
                    // Environment.Exit ends the process here, so the adapter below is never built
                    // from a null connector.
                    S.Environment.Exit(404);
            }

            Connector = new EmulatorSupportAdapter(connector);
            TradeLog = new IxriLia.Components.TradeLog.TradeLog();
            // Exceptions are logged with their message. Plain error messages are logged under the
            // connector event type with an error icon.
            Connector.ErrorException += (s, e) => LogHelper.ErrorException(e.Exception.Message, e.Exception);
            Connector.Error += (s, e) => LogHelper.Add(EventType.Connector, e.ErrorMessage, LogIcon.Error);            
        }

        public static StrategyInterface.ExchangeType GetExchange(string ClassCode)
        {
            // The lists are checked in this order and the first match wins. A code in none of
            // them, including null, returns UNKNOWN.
            if (CURRENCY_CODES.Contains(ClassCode)) return StrategyInterface.ExchangeType.FORTS_CURRENCY;
            if (FORTS_CODES.Contains(ClassCode)) return StrategyInterface.ExchangeType.FORTS;
            if (MICEX_CODES.Contains(ClassCode) || MICEX_BOND_CODES.Contains(ClassCode) || MICEX_CODES_FOREIGN.Contains(ClassCode)) return StrategyInterface.ExchangeType.MICEX;
            if (SPBXM_CODES.Contains(ClassCode)) return StrategyInterface.ExchangeType.SPBXM;
            return StrategyInterface.ExchangeType.UNKNOWN;
        }
    }
}
