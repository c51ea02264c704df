/*
 * Holds one log record ready for display: the constructor stamps LocalTime from the local clock
 * and stores the other values as given. ModeText, ModuleName and Icon are computed on each read
 * rather than stored. Icons is one static table shared by all rows, so a row keeps only its
 * LogIcon value and looks the picture up when asked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using IxriLia.Properties;

namespace IxriLia.Components.Log
{
    /// <summary>
    /// One record of the program log, as the log grids show it.
    /// </summary>
    public class LogRow
    {
        /// <summary>
        /// Built once per type and shared by every row. Information has the same value as Info, so
        /// it uses Info's entry. An integer cast to LogIcon outside the named values has no entry,
        /// and Icon throws KeyNotFoundException for it.
        /// </summary>
        private static readonly Dictionary<LogIcon, Image> Icons = new Dictionary<LogIcon, Image>
        {
            { LogIcon.None, Resources.empty_16 },
            { LogIcon.Info, Resources.info_16 },
            { LogIcon.Ok, Resources.tick_16 },
            { LogIcon.Warning, Resources.warning_16 },
            { LogIcon.Error, Resources.error_16 },
            { LogIcon.Exception, Resources.error_16 },
            { LogIcon.Tick, Resources.tick_16 },
            { LogIcon.Stop, Resources.block_16 },
            { LogIcon.Up, Resources.up_icon_16 },
            { LogIcon.Down, Resources.down_icon_16 },
            { LogIcon.UpBlue, Resources.up_icon_blue_16 },
            { LogIcon.DownBlue, Resources.down_icon_blue_16 },
            { LogIcon.GreenCircle, Resources.button_blank_green_10 },
            { LogIcon.RedCircle, Resources.button_blank_red_10 },
            { LogIcon.GrayCircle, Resources.button_blank_gray_10 },
            { LogIcon.BlueCircle, Resources.button_blank_blue_10 },
            { LogIcon.AlgoOrder, Resources.edit_algo_orders_16 },
            { LogIcon.AlgoOrderCanceled, Resources.kill_algo_orders_16 },
            { LogIcon.AlgoOrderCompleted, Resources.tick_16 },
            { LogIcon.AlgoOrderReplaced, Resources.edit_algo_orders_16 }
        };

        private readonly LogTradeMode Mode;
        private readonly LogIcon IconType;

        public DateTime LocalTime { get; }
        public DateTime ServerTime { get; }
        public EventType EType { get; }
        public int SecID { get; }
        public string SecCode { get; }
        public string StrategyName { get; }
        public string Message { get; }

        /// <summary>
        /// Real and Imitation each map to a one-letter mark; None and any other value give an empty
        /// string.
        /// </summary>
        public string ModeText => Mode == LogTradeMode.Real ? "Р" : Mode == LogTradeMode.Imitation ? "И" : string.Empty;
        public string ModuleName => GetTypeName(EType);
        public Image Icon => Icons[IconType];

        public LogRow(EventType etype, int secId, LogTradeMode mode, DateTime serverTime, string secCode, string strategyName, string message, LogIcon icon)
        {
            // Time the row was created by the local clock, independent of the serverTime passed
            // in.
            LocalTime = DateTime.Now;
            EType = etype;
            SecID = secId;
            Mode = mode;
            ServerTime = serverTime;
            SecCode = secCode;
            StrategyName = strategyName;
            Message = message;
            IconType = icon;
        }

        /// <summary>
        /// Name of a record source, shown in the "Модуль" column and in the filter menus.
        /// </summary>
        public static string GetTypeName(EventType EType)
        {
            // Any EventType not listed here falls to the default name.
            switch (EType)
            {
                case EventType.System: return "Система";
                case EventType.Connector: return "Подключение";
                case EventType.QUIK: return "QUIK";
                case EventType.Emulator: return "Эмулятор";
                case EventType.Strategy: return "Стратегия";
                case EventType.StopLoss: return "Стоп-лосс";
                case EventType.RiskManagement: return "Риск-менеджмент";
                case EventType.AlgoOrder: return "Алгоритмические заявки";
                default: return "Модули";
            }
        }
    }
}
