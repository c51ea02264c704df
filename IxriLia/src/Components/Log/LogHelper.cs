using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IxriLia.Connector;
using NLog;
using StrategyInterface;

namespace IxriLia.Components.Log
{
    /// <summary>
    /// The program log. Every record goes to NLog (NLog.config writes the files of the log folder)
    /// and to the in-memory list that the log windows read with GetLog and follow through
    /// OnLogEvent. Records may come from any thread.
    /// </summary>
    public static class LogHelper
    {
        /// <summary>
        /// Records kept in memory; beyond this count the oldest are dropped.
        /// </summary>
        private const int MaxRows = 10000;

        private static readonly Logger Logger = LogManager.GetLogger("IxriLia");
        private static readonly List<LogRow> Rows = new List<LogRow>();
        private static bool Initialized = false;

        /// <summary>
        /// Raised after each record is stored, on the thread that wrote it.
        /// </summary>
        public static event EventHandler<LogEventArgs> OnLogEvent;

        /// <summary>
        /// Called when the main window has loaded and the connector exists: from then on records
        /// carry the terminal's server time once it is known. Earlier records carry the local time,
        /// so logging during start-up never touches the connector.
        /// </summary>
        public static void Initialization()
        {
            Initialized = true;
            Add($"Запуск программы, версия {Assembly.GetExecutingAssembly().GetName().Version}", LogIcon.None);
        }

        public static void Add(string msg, LogIcon icon)
        {
            Add(EventType.System, msg, icon);
        }

        public static void Add(EventType etype, string msg, LogIcon icon)
        {
            Write(etype, 0, LogTradeMode.None, string.Empty, string.Empty, msg, icon, null);
        }

        public static void Add(EventType etype, ISettingsExtended sec, string msg, LogIcon icon)
        {
            Write(etype, sec.id, ToLogMode(sec.Mode), sec.SecCode, sec.StrategyName, msg, icon, null);
        }

        /// <summary>
        /// A record about an account and security (orders, trades, transactions) belongs to the
        /// active instrument that trades them; with none it is a general record.
        /// </summary>
        public static void Add(EventType etype, string account, string clientCode, string classCode, string secCode, string msg, LogIcon icon = LogIcon.None)
        {
            var sec = SettingsHelper.ActiveSecurities.Where(a => a.Account == account && a.ClientCode == clientCode && a.ClassCode == classCode && a.SecCode == secCode).FirstOrDefault();
            if (sec != null)
                Write(etype, sec.Id, ToLogMode(sec.Mode), secCode, sec.StrategyName, msg, icon, null);
            else
                Write(etype, 0, LogTradeMode.None, secCode, string.Empty, msg, icon, null);
        }

        public static void AddTrade(ITrade trade, bool isEmulator)
        {
            Add(isEmulator ? EventType.Emulator : EventType.QUIK, trade.Account, trade.ClientCode, trade.ClassCode, trade.SecCode,
                $"Сделка №{trade.TradeNum} {trade.Operation} {trade.Price} ({trade.Quantity}).",
                trade.Operation == Operation.Buy ? LogIcon.Up : LogIcon.Down);
        }

        public static void Error(string msg)
        {
            Add(EventType.System, msg, LogIcon.Error);
        }

        /// <summary>
        /// The record shows msg; the exception with its stack goes to the files.
        /// </summary>
        public static void ErrorException(string msg, Exception e)
        {
            Write(EventType.System, 0, LogTradeMode.None, string.Empty, string.Empty, msg, LogIcon.Error, e);
        }

        public static void WarnException(string msg, Exception e)
        {
            Write(EventType.System, 0, LogTradeMode.None, string.Empty, string.Empty, msg, LogIcon.Warning, e);
        }

        public static void WarnException(string msg, Exception e, ISettingsExtended sec)
        {
            Write(EventType.System, sec.id, ToLogMode(sec.Mode), sec.SecCode, sec.StrategyName, msg, LogIcon.Warning, e);
        }

        /// <summary>
        /// The last maxRows records that pass the filter, oldest first. secId 0 means every
        /// record, otherwise only the records of that instrument.
        /// </summary>
        public static List<LogRow> GetLog(int secId, LogFilterCollection filter, int maxRows)
        {
            lock (Rows)
            {
                var rows = Rows.Where(a => (secId == 0 || a.SecID == secId) && filter.IsEnabled(a.EType)).ToList();
                return rows.Skip(Math.Max(0, rows.Count - maxRows)).ToList();
            }
        }

        /// <summary>
        /// Error icons are written to the files at the Error level (NLog.config copies them to
        /// Errorlog.txt), warnings at Warn, the rest at Info.
        /// </summary>
        private static void Write(EventType etype, int secId, LogTradeMode mode, string secCode, string strategyName, string msg, LogIcon icon, Exception e)
        {
            LogRow row = new LogRow(etype, secId, mode, ServerTime(), secCode, strategyName, msg, icon);
            LogLevel level = icon == LogIcon.Error || icon == LogIcon.Exception ? LogLevel.Error : icon == LogIcon.Warning ? LogLevel.Warn : LogLevel.Info;
            Logger.Log(level, e, string.IsNullOrEmpty(secCode) ? msg : $"{secCode}: {msg}");

            lock (Rows)
            {
                Rows.Add(row);
                if (Rows.Count > MaxRows)
                    Rows.RemoveAt(0);
            }
            OnLogEvent?.Invoke(null, new LogEventArgs(row));
        }

        private static LogTradeMode ToLogMode(TradeMode mode)
        {
            if (mode == TradeMode.Real)
                return LogTradeMode.Real;
            return mode == TradeMode.Fake ? LogTradeMode.None : LogTradeMode.Imitation;
        }

        private static DateTime ServerTime()
        {
            return Initialized && ConnectorHelper.Connector.IsServerTimeReceived ? ConnectorHelper.Connector.ServerDateTime : DateTime.Now;
        }
    }
}
