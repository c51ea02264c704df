/*
 * Runs a back-test of one instrument's trading modules over historical candles, with an emulated
 * connector and an algo-order emulator standing in for the exchange. The constructor adjusts a
 * cloned copy of the settings for the chosen statement type, builds helpers and modules around one
 * SettingsManager and one TestEmulator, and subscribes to their events. Start works on a pool
 * task: it turns every candle into synthetic price ticks, feeds each tick to the emulator, drains
 * the callbacks the emulator raised and only then hands the tick itself to the modules. Order,
 * stop-order and algo-order events go to an in-memory log, which ends up in the TesterStatement
 * handed to the callback together with trades and capital.
 */
using IxriLia.Components.AlgoOrders;
using IxriLia.Components.Log;
using IxriLia.Connector;
using IxriLia.Modules;
using StrategyInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace IxriLia.StrategyTester
{
  /// <summary>
  /// Запускает тестер стратегии
  /// </summary>
  public class Tester : IDisposable
  {
    /// <summary>
    /// Очередь модулей
    /// </summary>
    private Queue<QueueItem> _priceQueue = new Queue<QueueItem>();

    /// <summary>
    /// Очередь модулей
    /// </summary>
    private Queue<QueueItem> _callbackQueue = new Queue<QueueItem>();

    /// <summary>
    /// Данные
    /// </summary>
    private TesterData Data;

    /// <summary>
    /// Настройки
    /// </summary>
    private TesterConfig Config;

    /// <summary>
    /// Тип статистики
    /// </summary>
    public StatementType Stype { get; private set; }

    /// <summary>
    /// Модули
    /// </summary>
    private List<Module> Modules;

    /// <summary>
    /// Настройки модулей
    /// </summary>
    private Settings_item Settings;

    /// <summary>
    /// Коннектор
    /// </summary>
    private TestEmulator Connector;

    /// <summary>
    /// Эмулятор алгоритмических заявок
    /// </summary>
    private AlgoOrdersTestEmulator AlgoOrdersTestEmulator;

    /// <summary>
    /// Лог
    /// </summary>
    private List<LogRow> Log = new List<LogRow>();

    /// <summary>
    /// Менеджер настроек
    /// </summary>
    private SettingsManager SM;

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="Data">Данные</param>
    /// <param name="Config">Конфигурация</param>
    /// <param name="Stype">Тип статистики</param>
    public Tester(TesterData Data, TesterConfig Config, StatementType Stype)
    {
      this.Data = Data;
      this.Config = Config;
      this.Stype = Stype;

      // All adjustments below are made on the object returned by Clone. That object, not
      // Data.Settings, goes to the SettingsManager and the emulator.
      Settings = Data.Settings.Clone();
      // Forced to Active and Tester so modules trade during the simulation whatever the saved status
      // and mode are.
      Settings.Status = SecurityStatus.Active;
      Settings.Mode = TradeMode.Tester;
      // Set from the source settings explicitly, whatever Clone produced for this property.
      Settings.StrategyPriceKey = Data.Settings.StrategyPriceKey;

      // When the opening algo type is Iceberg, algo use for opening orders is switched off for the
      // test. Other algo types keep their saved on/off flag, and the same applies to closing
      // orders below.
      if (Settings.OpenOrderAlgoType == AlgoOrderType.Iceberg)
      {
        Settings.OpenOrderUseAlgo = false;
      }

      if (Settings.CloseOrderAlgoType == AlgoOrderType.Iceberg)
      {
        Settings.CloseOrderUseAlgo = false;
      }

      // The statement type fixes the allowed position direction. BuyAndHold also switches off
      // timing, stop, risk, signal-shaping and algo options. It renames the strategy, so every log
      // row of that run carries the name BuyAndHold, because AddMessageToLog reads
      // Settings.StrategyName.
      switch (Stype)
      {
        case StatementType.LongAndShort:
          Settings.PosType = (int)Posit.LongShort;
          break;
        case StatementType.LongOnly:
          Settings.PosType = (int)Posit.Long;
          break;
        case StatementType.ShortOnly:
          Settings.PosType = (int)Posit.Short;
          break;
        case StatementType.BuyAndHold:
          Settings.PosType = (int)Posit.BuyAndHold;
          Settings.OpenPositionTimeEnable = false;
          Settings.SkipFirstDeal = false;
          Settings.CloseTimer1Enabled = false;
          Settings.CloseTimer2Enabled = false;
          Settings.CloseTimer2Enabled = false;
          Settings.UseStops = 0;
          Settings.LossesControl = 0;
          Settings.RiskPosStrategy = false;
          Settings.RiskPosUser = false;
          Settings.RiskRangeStrategy = false;
          Settings.RiskRangeUser = false;
          Settings.TradesOnBarClose = false;
          Settings.OneWayDealEnable = false;
          Settings.SkipFirstDeal = false;
          Settings.IncreasePositionBySignal = false;
          Settings.ReversPosition = false;
          Settings.SignalInversion = false;
          Settings.CloseByOpenSignal = false;
          Settings.ExitByHighLow = false;
          Settings.TradeBlockingDisable = false;
          Settings.OneTradeOnBar = false;
          Settings.OpenOrderUseAlgo = false;
          Settings.CloseOrderUseAlgo = false;
          Settings.StrategyName = "BuyAndHold";
          break;
      }

      // The emulator is built from SM.Settings, and every helper and module gets this same SM, so
      // they all read one settings state.
      SM = new SettingsManager(Settings);

      Connector = new TestEmulator(SM.Settings, Data, Config);

      AlgoOrdersTestEmulator = new AlgoOrdersTestEmulator(Connector);

      // The helpers are layered: the data helper wraps SM, connector and algo emulator; the
      // general helper wraps the data helper; the trade helper wraps both plus the connector and
      // algo emulator.
      ModuleDataHelper DHelper = new ModuleDataHelper(SM, Connector, AlgoOrdersTestEmulator);
      ModuleHelper Helper = new ModuleHelper(SM, DHelper);
      ModuleTradeHelper THelper = new ModuleTradeHelper(SM, DHelper, Helper, Connector, AlgoOrdersTestEmulator);

      // List order is the dispatch order in ProcessCallbackMessage: schedule, risk management,
      // stop loss, then the strategy. The strategy therefore sees each callback after the control
      // modules. BuyAndHold runs the strategy module alone.
      if (Stype != StatementType.BuyAndHold)
      {
        Modules = new List<Module>()
        {
          new Schedule(SM,DHelper,THelper,Helper),
          new RiskManagement(SM,DHelper,THelper,Helper),
          new StopLoss(SM,DHelper,THelper,Helper),
          new StrategyModule(SM,DHelper,THelper,Helper),
        };
      }
      else
      {
        Modules = new List<Module>()
        {
          new StrategyModule(SM,DHelper,THelper,Helper),
        };
      }

      // Module log messages and connector errors go straight to the log. Connector and
      // algo-emulator events are logged where needed and then queued. Status changes are
      // dispatched at once, not queued.
      foreach (var m in Modules)
      {
        m.LogMessage += M_LogMessage;
      }
      SM.StatusChanged += SM_StatusChanged;
      Connector.OnOrder += Connector_OnOrder;
      Connector.OnStopOrder += Connector_OnStopOrder;
      Connector.OnPositionChanged += Connector_OnPositionChanged;
      Connector.OnTrade += Connector_OnTrade;
      Connector.OnFuturesClientHolding += Connector_OnFuturesClientHolding;
      Connector.OnDepoLimit += Connector_OnDepoLimit;
      Connector.OnTransReply += Connector_OnTransReply;
      Connector.Error += Connector_Error;
      Connector.ErrorException += Connector_ErrorException;

      AlgoOrdersTestEmulator.OnAlgoOrder += AlgoOrdersTestEmulator_OnAlgoOrder;
    }

    /// <summary>
    /// Запускает тестирование
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="cToken"></param>
    public void Start(EventHandler<StatementEventArgs> callback, CancellationToken cToken, Action<CalculationProgress> progress)
    {
      // The whole run happens on a task, so Start returns immediately and the result arrives only
      // through callback. Cancellation inside the loop returns null, which ends the task as
      // RanToCompletion with a null statement.
      Task<TesterStatement>.Factory.StartNew(() =>
      {
        progress?.Invoke(new CalculationProgress(Stype, 0));

        // FillFrames runs before the count is taken, so total includes the OnStart and OnStop
        // items. With a timeframe above 1440 minutes nothing is queued, the loop never runs, and
        // the statement is built with no ticks processed.
        FillFrames();

        var total = _priceQueue.Count;

        var i = 0;
        // Per item the order is fixed: update emulator data, match limit orders, drain the
        // callbacks they raised, update stop orders, drain again, then deliver the item to the
        // modules. This way modules learn of fills caused by a price before they see that price.
        // OnStart and OnStop items skip the emulator steps.
        while (_priceQueue.Count > 0)
        {
          if (cToken.IsCancellationRequested) return null;

          var item = _priceQueue.Dequeue();
          if (item.Callback == CallbackName.OnPrice)
          {
            // Params layout comes from FillFrames: [0] the last-price info, [1] the tick
            // timestamp, [2] the source candle.
            Connector.UpdateData((DateTime)item.Params[1], (ICandleInfo)item.Params[2], (ILastPriceInfo)item.Params[0]);
          }

          if (item.Callback == CallbackName.OnPrice)
            Connector.UpdateOrders();

          // Each drain runs until the queue is empty. If handling a callback raises further
          // emulator events, those are enqueued and handled in the same loop.
          while (_callbackQueue.Count > 0)
          {
            if (cToken.IsCancellationRequested) return null;
            var cb = _callbackQueue.Dequeue();
            ProcessCallbackMessage(cb);
          }

          if (item.Callback == CallbackName.OnPrice)
            Connector.UpdateStopOrders();

          while (_callbackQueue.Count > 0)
          {
            if (cToken.IsCancellationRequested) return null;
            var cb = _callbackQueue.Dequeue();
            ProcessCallbackMessage(cb);
          }

          // Callbacks raised while the tick itself is handled stay queued until the next item's
          // first drain, after that item's UpdateData and UpdateOrders. Whatever is left after
          // OnStop is never dispatched and is cleared in the continuation.
          ProcessCallbackMessage(item);

          i++;
          // Progress is reported every 500 items as a floored percentage. With total 10002, i =
          // 5000 gives floor(5000 / 10002 × 100) = 49.
          if (i % 500 == 0)
          {
            var cp = Convert.ToInt32(Math.Floor((double)i / total * 100));
            progress?.Invoke(new CalculationProgress(Stype, cp));
          }
        }

        // The end date is EndDate shifted by one bar length. With TimeFrame 15, an EndDate of
        // 18:45 becomes 19:00.
        return new TesterStatement(Stype, Log.ToArray(), Connector.getTrades(true), Connector.GetCapital(), Config, Data.BeginDate, Data.EndDate.AddMinutes(Data.TimeFrame));
      }, cToken).ContinueWith(a =>
      {
        // With no continuation options this runs for every outcome (completed, faulted or
        // cancelled), so the queues are always emptied. A fault without cancellation still reports
        // 100.
        _priceQueue.Clear();
        _callbackQueue.Clear();

        if (!cToken.IsCancellationRequested)
        {
          progress?.Invoke(new CalculationProgress(Stype, 100));
        }
        else
        {
          progress?.Invoke(new CalculationProgress(Stype, 0));
        }

        if (a.IsFaulted)
        {
          LogHelper.WarnException($"Тестирование завершилось с ошибкой: {a.Exception.GetBaseException().Message}", a.Exception, Settings);
        }

        // The task result is read only for RanToCompletion, because reading Result on a faulted or
        // cancelled task throws. Faulted and pre-start-cancelled runs therefore pass a null
        // statement.
        callback.Invoke(this, new StatementEventArgs(a.Status == TaskStatus.RanToCompletion ? a.Result : null));
      });
    }

    /// <summary>
    /// Добавляет сообщение в лог
    /// </summary>
    /// <param name="EType">Тип сообщения (по расходу)</param>
    /// <param name="Message">Сообщение</param>
    private void AddMessageToLog(EventType EType, string Message, LogIcon Icon = LogIcon.None)
    {
      // Rows are stamped with the emulator's ServerDateTime, not the wall clock, and marked as
      // imitation trading.
      var msg = new LogRow(EType, Settings.id, LogTradeMode.Imitation, Connector.ServerDateTime, Settings.SecCode, Settings.StrategyName, Message, Icon);
      Log.Add(msg);
    }

    /// <summary>
    /// Добавляет заявку в лог
    /// </summary>
    /// <param name="order">Заявка</param>
    /// <param name="is_new">Новая</param>
    private void AddOrderToLog(IOrder order, bool is_new)
    {
      EventType type = EventType.Emulator;

      var owner = TransOwner.Default;
      // A non-zero TransID locates the transaction directly. Otherwise the code searches this
      // client/account/class/security for a NEW_ORDER with the same order number. SingleOrDefault
      // throws if two such transactions exist, and yields null if none does.
      var transInfo = order.TransID != 0 ? Connector.getTransaction(order.Account, order.TransID) : Connector.getTransactions(order.ClientCode, order.Account, order.ClassCode, order.SecCode).SingleOrDefault(a => a.Action == "NEW_ORDER" && a.OrderNum == order.OrderNum);

      if (transInfo != null)
      {
        owner = transInfo.Owner;
      }
      // Strategy, stop-loss and risk-management owners get their own event types. Every other
      // owner, and a missing transaction (Default), leaves the type at Emulator.
      switch (owner)
      {
        case TransOwner.Strategy: type = EventType.Strategy; break;
        case TransOwner.User: type = EventType.Emulator; break;
        case TransOwner.ScheduleOpen: type = EventType.Emulator; break;
        case TransOwner.ScheduleClose: type = EventType.Emulator; break;
        case TransOwner.StopLoss: type = EventType.StopLoss; break;
        case TransOwner.ManualClose: type = EventType.Emulator; break;
        case TransOwner.StopControl: type = EventType.Emulator; break;
        case TransOwner.RiskManagement: type = EventType.RiskManagement; break;
        case TransOwner.Default: break;
      }

      var sec_info = Connector.getSecurityInfo(order.ClassCode, order.SecCode);
      // Prices use the security's scale, or 2 decimals without security info. For example, scale 4
      // gives format F4, so 101.5 prints as 101.5000.
      var scale = sec_info != null ? sec_info.Scale : 2;

      string message = string.Empty;

      // An active order is logged only when new, so later updates of a still-active order add
      // nothing. When the transaction has Info, the trailing period is moved to after the
      // bracketed Info.
      switch (order.State)
      {
        case OrderState.Active:
          if (is_new)
          {
            message = string.Format("Заявка №{0} {1} {2} ({3}) добавлена.", order.OrderNum, order.Operation, order.Price.ToString("F" + scale), order.Quantity);
            if (transInfo != null && transInfo.Info != string.Empty)
            {
              message = message.TrimEnd('.');
              message += " (" + transInfo.Info + ").";
            }
          }
          break;
        case OrderState.Killed:
          // The kill reason comes from the last successful KILL_ORDER for this order number. It is
          // appended only when the application setting LogReasonKillOrder is on.
          var kill_trans_info = Connector.getTransactions(order.ClientCode, order.Account, order.ClassCode, order.SecCode).LastOrDefault(a => a.OrderNum == order.OrderNum && a.Action == "KILL_ORDER" && a.Status == TransactionStatus.Success);
          message = string.Format("Заявка №{0} {1} {2} ({3}) снята.", order.OrderNum, order.Operation, order.Price.ToString("F" + scale), order.Quantity);
          if (Properties.Settings.Default.LogReasonKillOrder && kill_trans_info != null && kill_trans_info.Info != string.Empty)
          {
            message = message.TrimEnd('.');
            message += " (" + kill_trans_info.Info + ").";
          }
          break;
        // An order that is already complete on arrival first gets an "added" row and then an
        // "executed" row, so the log shows both steps.
        case OrderState.Complete:
          if (is_new)
          {
            var new_message = string.Format("Заявка №{0} {1} {2} ({3}) добавлена.", order.OrderNum, order.Operation, order.Price.ToString("F" + scale), order.Quantity);
            if (transInfo != null && transInfo.Info != string.Empty)
            {
              new_message = new_message.TrimEnd('.');
              new_message += " (" + transInfo.Info + ").";
            }
            AddMessageToLog(type, new_message);
          }

          // The execution row is written when no transaction was found or the order has a TransID.
          // It shows the price of the first trade with this order number, unformatted. An order
          // matched only through the NEW_ORDER search gets no execution row.
          if (transInfo == null || order.TransID != 0)
          {
            var execution_price = Connector.getTrades(false).FirstOrDefault(a => a.OrderNum == order.OrderNum).Price;
            message = string.Format("Заявка №{0} {1} {2} ({3}) исполнена.", order.OrderNum, order.Operation, execution_price, order.Quantity);
          }
          break;
      }

      if (message != string.Empty)
      {
        AddMessageToLog(type, message);
      }
    }

    /// <summary>
    /// Добавляет стоп-заявку в лог
    /// </summary>
    /// <param name="order">Стоп-заявка</param>
    /// <param name="is_new">Новая</param>
    private void AddStopOrderToLog(IStopOrder order, bool is_new)
    {
      // Updates to a stop order that is already active are ignored. Only a new order, or one that
      // became killed or complete, is logged.
      if (!is_new && order.State == OrderState.Active) return;

      var message = string.Empty;

      EventType type = EventType.Emulator;

      // Lookup is by TransId alone; no search by order number as in AddOrderToLog. Owners not
      // listed here leave the type at Emulator.
      var transInfo = Connector.getTransaction(order.Account, order.TransId);

      if (transInfo != null)
      {
        switch (transInfo.Owner)
        {
          case TransOwner.Strategy: type = EventType.Strategy; break;
          case TransOwner.User: type = EventType.Emulator; break;
          case TransOwner.ScheduleOpen: type = EventType.Emulator; break;
          case TransOwner.StopLoss: type = EventType.StopLoss; break;
          case TransOwner.ManualClose: type = EventType.Emulator; break;
          case TransOwner.StopControl: type = EventType.Emulator; break;
          case TransOwner.RiskManagement: type = EventType.RiskManagement; break;
        }
      }

      string add_name = string.Empty;

      // The verb follows the state: active means placed, killed means removed, complete means
      // triggered.
      switch (order.State)
      {
        case OrderState.Active: add_name = "добавлена"; break;
        case OrderState.Killed: add_name = "снята"; break;
        case OrderState.Complete: add_name = "активирована"; break;
      }

      var scale = Connector.getSecurityInfo(order.ClassCode, order.SecCode)?.Scale ?? 2;

      // The text depends on the stop type. StopLimit shows price, quantity and stop price (S:).
      // TakeProfit shows quantity and take price (T:). The combined and linked types show price,
      // stop and take. Other types get no text here.
      switch (order.StopOrderType)
      {
        case StopOrderType.StopLimit:
          message = $"Стоп-заявка №:{order.OrderNum} {add_name}. ({order.StopOrderType} {order.Operation} {order.Price.ToString("F" + scale)} ({order.Quantity}) S:{order.StopPrice.ToString("F" + scale)})"; //Тип[Buy/Sell](Price Count)
          break;
        case StopOrderType.TakeProfit:
          message = $"Стоп-заявка №:{order.OrderNum} {add_name}. ({order.StopOrderType} {order.Operation} ({order.Quantity}) T:{order.TakePrice.ToString("F" + scale)})";
          break;
        case StopOrderType.TakeProfitAndStopLimit:
          message = $"Стоп-заявка №:{order.OrderNum} {add_name}. ({order.StopOrderType} {order.Operation} {order.Price.ToString("F" + scale)} ({order.Quantity}) S:{order.StopPrice.ToString("F" + scale)} T:{order.TakePrice.ToString("F" + scale)})";
          break;
        case StopOrderType.WithLinkedLimitOrder:
          message = $"Стоп-заявка №:{order.OrderNum} {add_name}. ({order.StopOrderType} {order.Operation} {order.Price.ToString("F" + scale)} ({order.Quantity}) S:{order.StopPrice.ToString("F" + scale)} T:{order.TakePrice.ToString("F" + scale)})";
          break;
      }

      // A killed stop order gets the reason from its last successful KILL_STOP_ORDER, only when
      // LogReasonKillOrder is on. An active one gets the Info of its placing transaction. A
      // triggered one gets neither.
      if (order.State == OrderState.Killed)
      {
        if (Properties.Settings.Default.LogReasonKillOrder)
        {
          var kill_trans_info = Connector.getTransactions(order.ClientCode, order.Account, order.ClassCode, order.SecCode).LastOrDefault(a => a.OrderNum == order.OrderNum && a.Status == TransactionStatus.Success && a.Action == "KILL_STOP_ORDER");
          if (kill_trans_info != null && kill_trans_info.Info != string.Empty)
          {
            message = message + " (" + kill_trans_info.Info + ")";
          }
        }
      }
      else
      if (order.State == OrderState.Active && transInfo != null && transInfo.Info != string.Empty)
      {
        message = message + " (" + transInfo.Info + ")";
      }

      if (message != string.Empty)
      {
        AddMessageToLog(type, message);
      }
    }

    /// <summary>
    /// Добавляет алгоритмическую заявку в лог
    /// </summary>
    /// <param name="order">Алгоритмическая заявка</param>
    /// <param name="ChangedType">Тип события</param>
    private void AddAlgoOrderToLog(IAlgoOrderExtended Order, AlgoOrderChangedType ChangedType)
    {
      // Transaction-type changes are skipped entirely, so only lifecycle changes reach the log.
      if (ChangedType == AlgoOrderChangedType.Transaction) return;

      string message = String.Empty;

      string add_name = string.Empty;

      LogIcon icon = LogIcon.None;

      // Each change type maps to a verb and a log icon. Any other change type leaves both empty
      // and the icon at None.
      switch (ChangedType)
      {
        case AlgoOrderChangedType.Created:
          add_name = "добавлена";
          icon = LogIcon.AlgoOrder;
          break;
        case AlgoOrderChangedType.Killed:
          add_name = "снята";
          icon = LogIcon.AlgoOrderCanceled;
          break;
        case AlgoOrderChangedType.Complete:
          add_name = "исполнена";
          icon = LogIcon.AlgoOrderCompleted;
          break;
        case AlgoOrderChangedType.Replaced:
          add_name = "изменена";
          icon = LogIcon.AlgoOrderReplaced;
          break;
      }

      // Only Iceberg and Ladder orders get a message text; price and quantity are printed
      // unformatted.
      switch (Order.OrderType)
      {
        case AlgoOrderType.Iceberg:
          message = String.Format("Айсберг-заявка №{0} {1} {2} {3} ({4}) {5}.", Order.OrderNum, Order.SecCode, Order.Operation, Order.Price, Order.Quantity, add_name);
          break;

        case AlgoOrderType.Ladder:
          message = String.Format("Лестница заявок №{0} {1} {2} {3} ({4}) {5}.", Order.OrderNum, Order.SecCode, Order.Operation, Order.Price, Order.Quantity, add_name);
          break;
      }

      // The kill reason replaces the trailing period with a bracketed reason, for a killed order
      // with a non-empty reason.
      if (Order.State == OrderState.Killed && Order.KillReason != String.Empty)
      {
        message = message.TrimEnd('.');
        message += " (" + Order.KillReason + ").";
      }

      if (message != String.Empty)
      {
        AddMessageToLog(EventType.AlgoOrder, message, icon);
      }
    }

    /// <summary>
    /// Выделяет фреймы и формирует очередь вызовов
    /// </summary>
    private void FillFrames()
    {
      // TimeFrame is in minutes (it is multiplied by 60 for seconds). Above 1440, one day, nothing
      // at all is queued, not even OnStart and OnStop.
      if (Data.TimeFrame > 1440) return;

      // Intra-bar tick offsets are a quarter and a half of the bar, and one second before its end.
      // For TimeFrame 5 (300 s) they are 75 s, 150 s and 299 s.
      var divider = 4;
      var Time = new TimeSpan[]
      {
        new TimeSpan(0, 0, Convert.ToInt32(Math.Floor(Data.TimeFrame *60/(float)divider ))),
        new TimeSpan(0, 0, Convert.ToInt32(Math.Floor(Data.TimeFrame *60/(float)divider *2))),
        new TimeSpan(0, 0, Data.TimeFrame * 60 - 1),
      };

      // OnStart goes first and OnStop last, so modules are started before any price and stopped
      // after the last one.
      _priceQueue.Enqueue(new QueueItem(CallbackName.OnStart, null));
      foreach (var item in Data.Candles)
      {
        // Bar bounds are in seconds since midnight. A 10:00 bar with TimeFrame 60 spans 36000 to
        // 39600.
        var BarStart = Convert.ToInt32(item.DateTime.TimeOfDay.TotalSeconds);
        var BarEnd = BarStart + Data.TimeFrame * 60;

        var time_clearing = 0;

        if (Settings.Exchange == ExchangeType.MICEX)
        {
          // A clearing tuple matches when its Item1 lies strictly inside the bar and the bar ends
          // no later than its Item2; the last match wins. For the bar 36000–39600, (37800, 38100)
          // fails because 39600 > 38100, while (37800, 39600) matches.
          var ct = ConnectorHelper.MOEX_CLEARING.LastOrDefault(t => BarStart < t.Item1 && BarEnd > t.Item1 && !(BarEnd > t.Item2));

          if (ct != null)
          {
            time_clearing = ct.Item1;
          }
        }
        else if (Settings.Exchange == ExchangeType.FORTS)
        {
          var ct = ConnectorHelper.FORTS_CLEARING.LastOrDefault(t => BarStart < t.Item1 && BarEnd > t.Item1 && !(BarEnd > t.Item2));

          if (ct != null)
          {
            time_clearing = ct.Item1;
          }
        }

        // Each bar becomes ticks at fixed times: the open at bar start, then two extremes, then
        // the close. For a rising or flat bar (close >= open) the order is low at a quarter, then
        // high at half. For a falling bar it is high first, then low.
        _priceQueue.Enqueue(new QueueItem(CallbackName.OnPrice, new object[] { new LastPriceInfo(Settings.ClassCode, Settings.SecCode, item.Open, Data.StepPrice), item.DateTime, item }));
        _priceQueue.Enqueue(new QueueItem(CallbackName.OnPrice, new object[] { new LastPriceInfo(Settings.ClassCode, Settings.SecCode, item.Close >= item.Open ? item.Low : item.High, Data.StepPrice), item.DateTime + Time[0], item }));
        _priceQueue.Enqueue(new QueueItem(CallbackName.OnPrice, new object[] { new LastPriceInfo(Settings.ClassCode, Settings.SecCode, item.Close >= item.Open ? item.High : item.Low, Data.StepPrice), item.DateTime + Time[1], item }));

        // When a clearing start was found, the close is sent twice: one second before the clearing
        // start and at the clearing start, both on the bar's date. It is not sent at bar end. With
        // start 38000 the ticks fall at 37999 s and 38000 s.
        if (time_clearing > 0) // если клиринг и время указано - пустой пузырек
        {
          _priceQueue.Enqueue(new QueueItem(CallbackName.OnPrice, new object[] { new LastPriceInfo(Settings.ClassCode, Settings.SecCode, item.Close, Data.StepPrice), item.DateTime.Date.AddSeconds(time_clearing - 1), item }));
          _priceQueue.Enqueue(new QueueItem(CallbackName.OnPrice, new object[] { new LastPriceInfo(Settings.ClassCode, Settings.SecCode, item.Close, Data.StepPrice), item.DateTime.Date.AddSeconds(time_clearing), item }));
        }
        else
        {
          _priceQueue.Enqueue(new QueueItem(CallbackName.OnPrice, new object[] { new LastPriceInfo(Settings.ClassCode, Settings.SecCode, item.Close, Data.StepPrice), item.DateTime + Time[2], item }));
        }
      }
      _priceQueue.Enqueue(new QueueItem(CallbackName.OnStop, null));
    }

    /// <summary>
    /// Получено сообщение от модуля
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e">Сообщение</param>
    private void M_LogMessage(object sender, ModuleLogMessageEventArgs e)
    {
      AddMessageToLog(e.MType, e.Message, e.Icon);
    }

    /// <summary>
    /// Обработка сообщений из очереди
    /// </summary>
    /// <param name="Message">Сообщение</param>
    private void ProcessCallbackMessage(QueueItem Message)
    {
      // This reads Status on the clone built in the constructor. While it is Disabled, no callback
      // reaches any module, including OnStop and status changes.
      if (Settings.Status == SecurityStatus.Disabled) return;

      var EnabledModules = Modules.Where(a => a.State != ModuleState.Disabled);

      if (EnabledModules.Count() > 0)
      {
        foreach (var module in EnabledModules)
        {
          // Each module call has its own try block. An exception is written to both the run log
          // and LogHelper, and the remaining modules still receive the same callback.
          try
          {
            switch (Message.Callback)
            {
              case CallbackName.OnStatusChanged: module.OnStatusChanged((SecurityStatus)Message.Params[0], (SecurityStatus)Message.Params[1]); break;
              case CallbackName.OnSettingsChanged: module.OnSettingsChanged(); break;
              case CallbackName.OnSettingsPropertyChanged: module.OnSettingsPropertyChanged(Message.Params[0] as string, (bool)Message.Params[1]); break;
              case CallbackName.OnControlValueChanged: module.OnControlValueChanged(Message.Params[0] as string); break;
              case CallbackName.OnStart: module.OnStart(); break;
              case CallbackName.OnStop: module.OnStop(); break;
              case CallbackName.OnTimer: module.OnTimer(); break;
              case CallbackName.OnOrder: module.OnOrder(Message.Params[0] as IOrder); break;
              case CallbackName.OnStopOrder: module.OnStopOrder(Message.Params[0] as IStopOrder); break;
              case CallbackName.OnPositionChanged: module.OnPositionChanged(Message.Params[0] as IPositionInfo); break;
              case CallbackName.OnTrade: module.OnTrade(Message.Params[0] as ITrade); break;
              case CallbackName.OnFuturesClientHolding: module.OnFuturesClientHolding(Message.Params[0] as IFuturesClientHolding); break;
              case CallbackName.OnDepoLimit: module.OnDepoLimit(Message.Params[0] as IDepoLimit); break;
              case CallbackName.OnTransReply: module.OnTransReply(Message.Params[0] as ITransactionReply); break;
              case CallbackName.OnQuote: module.OnQuote(Message.Params[0] as IQuoteL2); break;
              // A price tick also drives each module's OnTimer and the algo emulator's timer. The
              // test has no separate timer source.
              case CallbackName.OnPrice:
                module.OnPrice(Message.Params[0] as ILastPriceInfo);
                module.OnTimer();
                AlgoOrdersTestEmulator.OnTimer();
                break;
              case CallbackName.OnAlgoOrder: module.OnAlgoOrder(Message.Params[0] as IAlgoOrder, (AlgoOrderChangedType)Message.Params[1]); break;
            }
          }
          catch (Exception e)
          {
            AddMessageToLog(EventType.System, $"В модуле {module.Name}.{Message.Callback}(), произошла ошибка: {e.GetType()},{e.Message}", LogIcon.Exception);
            LogHelper.WarnException($"В модуле {module.Name}.{Message.Callback}(), произошла ошибка: {e.GetType()},{e.Message}", e, Settings);
          }
        }
      }
    }

    /// <summary>
    /// Добавляет сообщения в очередь
    /// </summary>
    /// <param name="message">Сообщение</param>
    private void AddMessage(QueueItem message)
    {
      // Queued callbacks are not dispatched here. Start's drain loops handle them between price
      // ticks.
      _callbackQueue.Enqueue(message);
    }

    #region Рассылка сообщений

    /// <summary>
    /// Статус инструмента изменился
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e">Событие</param>
    private void SM_StatusChanged(object sender, StatusChangedEventArgs e)
    {
      // Dispatched at once instead of queued, so modules get the status change inside whatever
      // call caused it.
      ProcessCallbackMessage(new QueueItem(CallbackName.OnStatusChanged, new object[] { e.OldStatus, e.NewStatus }));
    }

    /// <summary>
    /// Пришла заявка
    /// </summary>
    /// <param name="order">Заявка</param>
    /// <param name="is_new">Новая</param>
    private void Connector_OnOrder(IOrder order, bool is_new)
    {
      // The order is logged and passed to the algo emulator synchronously, so the emulator sees
      // order updates before any module does through the queue.
      AddOrderToLog(order, is_new);

      AlgoOrdersTestEmulator.OnOrder(order, is_new);
      AddMessage(new QueueItem(CallbackName.OnOrder, new object[] { order, is_new }));
    }

    /// <summary>
    /// Пришла стоп-заявка
    /// </summary>
    /// <param name="order">Стоп-заявка</param>
    /// <param name="is_new">Новая</param>
    private void Connector_OnStopOrder(IStopOrder order, bool is_new)
    {
      // The order is logged first, then queued for the modules.
      AddStopOrderToLog(order, is_new);
      AddMessage(new QueueItem(CallbackName.OnStopOrder, new object[] { order, is_new }));
    }

    /// <summary>
    /// Пришла позиция
    /// </summary>
    /// <param name="pos">Позиция</param>
    private void Connector_OnPositionChanged(IPositionInfo pos)
    {
      // Positions, trades, holdings, depo limits and transaction replies are queued for the
      // modules without any log row.
      AddMessage(new QueueItem(CallbackName.OnPositionChanged, new object[] { pos }));
    }

    /// <summary>
    /// Пришла информация об исполнении
    /// </summary>
    /// <param name="order">Исполнение</param>
    private void Connector_OnTrade(ITrade trd)
    {
      AddMessage(new QueueItem(CallbackName.OnTrade, new object[] { trd }));
    }

    /// <summary>
    /// Пришла информация о фьючерсной позиции
    /// </summary>
    /// <param name="fch">Фьючерсная позиция</param>
    private void Connector_OnFuturesClientHolding(IFuturesClientHolding fch)
    {
      AddMessage(new QueueItem(CallbackName.OnFuturesClientHolding, new object[] { fch }));
    }

    /// <summary>
    /// Пришла информация о лимитах по бумагам
    /// </summary>
    /// <param name="depolimit">Лимит по бумагам</param>
    private void Connector_OnDepoLimit(IDepoLimit depolimit)
    {
      AddMessage(new QueueItem(CallbackName.OnDepoLimit, new object[] { depolimit }));
    }

    /// <summary>
    /// Пришла информация об изменении состояния транзакции
    /// </summary>
    /// <param name="trans_info">Информация о транзакции</param>
    private void Connector_OnTransReply(ITransactionReply trans_info)
    {
      AddMessage(new QueueItem(CallbackName.OnTransReply, new object[] { trans_info }));
    }

    /// <summary>
    /// Пришло исключение
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e">Исключение</param>
    private void Connector_ErrorException(object sender, global::Connector.ExceptionEventArgs e)
    {
      // Connector exceptions and errors only go to the log; modules are not notified.
      AddMessageToLog(EventType.Connector, e.Exception.Message, LogIcon.Exception);
    }

    /// <summary>
    /// Пришла ошибка
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e">Событие ошибки</param>
    private void Connector_Error(object sender, global::Connector.ErrorEventArgs e)
    {
      AddMessageToLog(EventType.Connector, e.ErrorMessage, LogIcon.Error);
    }

    /// <summary>
    /// Пришла информация по алгоритмической заявке
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e">Событие</param>
    private void AlgoOrdersTestEmulator_OnAlgoOrder(object sender, AlgoOrderChangedEventArgs e)
    {
      // The algo event is logged, then queued with its change type so modules receive both.
      AddAlgoOrderToLog(e.Order, e.ChangedType);

      AddMessage(new QueueItem(CallbackName.OnAlgoOrder, new object[] { e.Order, e.ChangedType }));
    }

    /// <summary>
    /// Выполняет задачи, определяемые приложением, связанные с удалением, высвобождением или сбросом неуправляемых ресурсов.
    /// </summary>
    public void Dispose()
    {
      // The unsubscriptions mirror the constructor's subscriptions. Modules are disposed only when
      // they implement IDisposable.
      SM.StatusChanged -= SM_StatusChanged;
      Connector.OnOrder -= Connector_OnOrder;
      Connector.OnStopOrder -= Connector_OnStopOrder;
      Connector.OnPositionChanged -= Connector_OnPositionChanged;
      Connector.OnTrade -= Connector_OnTrade;
      Connector.OnFuturesClientHolding -= Connector_OnFuturesClientHolding;
      Connector.OnDepoLimit -= Connector_OnDepoLimit;
      Connector.OnTransReply -= Connector_OnTransReply;
      Connector.Error -= Connector_Error;
      Connector.ErrorException -= Connector_ErrorException;
      AlgoOrdersTestEmulator.OnAlgoOrder -= AlgoOrdersTestEmulator_OnAlgoOrder;

      foreach (var m in Modules)
      {
        m.LogMessage -= M_LogMessage;
        (m as IDisposable)?.Dispose();
      }
    }

    #endregion
  }
}
