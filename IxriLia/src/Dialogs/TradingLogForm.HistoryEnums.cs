/*
 * Declares three enums nested in TradingLogForm: a graph type, a time frame of day, month or year,
 * and a label choice.
 */
using CysaNix;
using IxriLia;
using IxriLia.Components.Charting;
using Newtonsoft.Json;
using NLog;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace IxriLia.Dialogs
{
   public partial class TradingLogForm : Form
   {
     public enum HistoryGraphType
     {
      /// <summary>
      /// Profit is the first member, so it is value 0 and the default of an unset HistoryGraphType.
      /// </summary>
      Profit,
      Yield,
      MaxProfitMinProfit
     }

     public enum HistoryTimeFrame
     {
      Day,
      Month,
      Year
     }

     public enum HistoryLabels
     {
      /// <summary>
      /// None is value 0, so an unset HistoryLabels field equals None.
      /// </summary>
      None,
      Profit,
      Yield,
      Trades,
      FullTrades,
      LongShort,
      ProfitLossCount,
      ProfitLossPercent,
      AvProfitAvLoss,
      MinProfitMaxProfit,
      SumCommission,
      BrokerCommission,
      TSCommission,
      SumVolume,
     }
   }
}
