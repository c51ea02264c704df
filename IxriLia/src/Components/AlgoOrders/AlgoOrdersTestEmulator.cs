using IxriLia.Connector;
using StrategyInterface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxriLia.Components.AlgoOrders
{
  /// <summary>
  /// Keeps the ladder orders it creates, passes order and timer updates to the active ones, and
  /// republishes their change events through OnAlgoOrder. An order leaves the list once it reports
  /// Killed or AllOrdersExecuted.
  /// </summary>
  public  class AlgoOrdersTestEmulator
  {
    IConnectorAdapter Connector;
    List<IAlgoOrderExtended> AlgoOrders = new List<IAlgoOrderExtended>();

    public AlgoOrdersTestEmulator(IConnectorAdapter TestConnector)
    {
      Connector = TestConnector;

    }

    /// <summary>
    /// Событие возвращает объекты AlgoOrder в виде clone
    /// </summary>
    public event EventHandler<AlgoOrderChangedEventArgs> OnAlgoOrder;
    void OnAlgoOrderCall(IAlgoOrderExtended order, AlgoOrderChangedType ChangedType)
    {
      // The event is raised with a null sender. Subscribers must take the order and the change
      // type from the event args.
      OnAlgoOrder?.Invoke(null, new AlgoOrderChangedEventArgs(order, ChangedType));
    }

    /// <summary>
    /// Numbering starts from the time of day followed by three zeros, e.g. 14:30:15 gives
    /// 143015000. The largest value, 235959000, still fits in an int, so int.Parse cannot overflow.
    /// </summary>
    int lastId = int.Parse(DateTime.Now.ToString("HHmmss") + "000");
    /// <summary>
    /// Each call gives the next number. Numbers are unique within one instance, which lets
    /// KillAlgoOrder and GetAlgoOrder use SingleOrDefault.
    /// </summary>
    int CreateId() => ++lastId;

    /// <summary>
    /// Функция передачи заявок в активные AlgoOrders
    /// </summary>
    public void OnOrder(IOrder order,bool is_new)
    {
      // ToArray takes a copy before the loop. A ladder may report Killed or AllOrdersExecuted
      // while handling the update, and AlgoOrderChanged then removes it from AlgoOrders. Iterating
      // the live list would throw InvalidOperationException.
      foreach (var aorder in AlgoOrders.Where(a => a.State == OrderState.Active).ToArray())
      {
        aorder.OnOrder(order);
      }
    }
    /// <summary>
    /// Функция передачи времени в активные AlgoOrders
    /// </summary>
    public void OnTimer()
    {
      // Same snapshot as in OnOrder, because a timer tick can also finish or kill a ladder and
      // remove it from the list.
      foreach (var aorder in AlgoOrders.Where(a => a.State == OrderState.Active).ToArray())
      {
        aorder.OnTimer();
      }
    }

    #region Предоставление методов создания и выставления алго ордеров
    /// <summary>
    /// Every change is forwarded to subscribers first, and only then is the order detached. So the
    /// final Killed or AllOrdersExecuted event still reaches OnAlgoOrder before the order
    /// disappears from lookups.
    /// </summary>
    private void AlgoOrderChanged(object sender, AlgoOrderChangedEventArgs e)
    {
      OnAlgoOrderCall(e.Order, e.ChangedType);

      // These two change types are terminal. After them the order gets no more updates and is no
      // longer found by number.
      if ((e.ChangedType == AlgoOrderChangedType.Killed || e.ChangedType == AlgoOrderChangedType.Complete))
      {
        var AlgoOrder = sender as IAlgoOrderExtended;
        // Unsubscribing stops the removed order from raising events through this emulator. It also
        // drops the emulator's reference to it.
        AlgoOrder.OrderChanged -= AlgoOrderChanged;
        AlgoOrders.Remove(AlgoOrder);
      }
    }

    /// <summary>
    /// Айсберг заявки эмулятором не поддерживаются.
    /// </summary>
    /// <param name="Settings">Настройки торговой системы</param>
    /// <param name="Owner">Объект запросивший выставление алго ордера, как правило this (текущая торговая система)</param>
    /// <param name="Operation">Операция по заявке</param>
    /// <param name="Price">Цена заявки</param>
    /// <param name="Quantity">Объем заявки</param>
    /// <param name="IsOpen">bool указывающий, что заявка для открытия позиции.</param>
    /// <param name="Tag">Пользовательский параметр</param>
    /// <returns>Всегда 0</returns>
    public long SendIcebergOrder(ISettingsExtended Settings, TransOwner Owner, Operation Operation, decimal Price, int Quantity, bool IsOpen, object Tag = null)
    {

      // A return of 0 means no algorithm was created. SendLadderOrder uses the same value when it
      // cannot create a ladder.
      return 0;
    }

    /// <summary>
    /// Айсберг заявки эмулятором не поддерживаются.
    /// </summary>
    /// <param name="Settings">Настройки торговой системы</param>
    /// <param name="Owner">Объект запросивший выставление алго ордера, как правило this (текущая торговая система)</param>
    /// <param name="Operation">Операция по заявке</param>
    /// <param name="Parts">Лесенка заявок алгоритма</param>
    /// <param name="IcebergDelay">Задержка (в Мс) перед отправкой новой заявки</param>
    /// <param name="Tag">Пользовательский параметр</param>
    /// <returns>Всегда 0</returns>
    public long SendIcebergOrder(ISettingsExtended Settings, TransOwner Owner, Operation Operation, IAlgoOrderIcebergPart[] Parts, int IcebergDelay, object Tag = null)
    {
      return 0;
    }

    /// <summary>
    /// Айсберг заявки эмулятором не поддерживаются.
    /// </summary>
    /// <param name="Settings">Настройки торговой системы</param>
    /// <param name="Owner">Объект выставивший поручение</param>
    /// <param name="Operation">Операция по алгоритму (Покупка или продажа)</param>
    /// <param name="Price">Цена, по которой алгоритм планирует выставлять заявки</param>
    /// <param name="Quantity">Общий объем алгоритма</param>
    /// <param name="IcebergVisibleQuantity">Размер заявок на рынке</param>
    /// <param name="IcebergLotsScatter">Процент случайности для объемов</param>
    /// <param name="IcebergPricesScatter">Процент случайности для цен</param>
    /// <param name="IcebergDelay">Задержка (в Мс) перед отправкой новой заявки</param>
    /// <param name="Tag">Пользовательский параметр</param>
    /// <returns>Всегда 0</returns>
    public static long SendIcebergOrder(ISettingsExtended Settings, TransOwner Owner, Operation Operation, decimal Price, int Quantity, int IcebergVisibleQuantity, decimal IcebergLotsScatter, decimal IcebergPricesScatter, int IcebergDelay, object Tag = null)
    {
      return 0;
    }

    /// <summary>
    /// Отправить алгоритмическую заявку на рынок
    /// </summary>
    /// <param name="Settings">Настройки торговой системы, в функции используются только настройки, связанные с идентификацией ценной бумаги</param>
    /// <param name="Owner">Объект запросивший выставление алго ордера, как правило this (текущая торговая система)</param>
    /// <param name="Operation">Операция по заявке</param>
    /// <param name="Parts">Лесенка заявок алгоритма</param>
    /// <param name="Direction">Направление заявок(подходят заявки как в сторону отдаления, так и в сторону приближения, значения лесенки должны соответствовать направлению). Если LimitPrice ладдера с заявками в обратном направлении, то лесенка будет полностью пропущена</param>
    /// <param name="InstantlyCreateOrders">Указывает создавать ли заявки сразу при создании алгоритма, или после получения первого движения цены</param>
    /// <param name="Tag">Пользовательский параметр</param>
    /// <returns>OrderNum (уникальный номер заявки алгоритма)</returns>
    public long SendLadderOrder(ISettings Settings, TransOwner Owner, Operation Operation, AlgoOrderPart[] Parts, LadderDirection Direction, bool InstantlyCreateOrders, object Tag = null)
    {
      var secInfo = Connector.getSecurityInfo(Settings.ClassCode,Settings.SecCode);
      // Without security info or with a zero price step, no ladder is created and 0 is returned.
      // Callers must treat 0 as failure, not as an order number.
      if (secInfo == null || secInfo.StepPrice == 0) return 0;

      // The price step from the connector is passed in, so the ladder can work in price steps for
      // this security.
      IAlgoOrderExtended Ladder = new LadderTestOrder(Connector, Settings, secInfo.StepPrice, Owner, Operation, CreateId(), Parts, Direction, InstantlyCreateOrders, Tag);
      // The emulator subscribes before adding the ladder to the list, so every change the ladder
      // reports from here on is forwarded and handled.
      Ladder.OrderChanged += AlgoOrderChanged;
      AlgoOrders.Add(Ladder);

      // Subscribers receive a clone, so changing it cannot alter the ladder the emulator tracks.
      OnAlgoOrderCall((IAlgoOrderExtended)Ladder.Clone(), AlgoOrderChangedType.Created);

      // The number returned is the one used by KillAlgoOrder and GetAlgoOrder.
      return Ladder.OrderNum;
    }

    /// <summary>
    /// Отправить алгоритмическую заявку на рынок
    /// </summary>
    /// <param name="Settings">Настройки торговой системы, в функции используются только настройки, связанные с определением шага цены</param>
    /// <param name="Owner">Объект запросивший выставление алго ордера, как правило this (текущая торговая система)</param>
    /// <param name="Operation">Операция по заявке</param>
    /// <param name="Parts">Лесенка заявок алгоритма</param>
    /// <param name="Direction">Направление заявок(подходят заявки как в сторону отдаления, так и в сторону приближения, значения лесенки должны соответствовать направлению). Если LimitPrice ладдера с заявками в обратном направлении, то лесенка будет полностью пропущена</param>
    /// <param name="InstantlyCreateOrders">Указывает создавать ли заявки сразу при создании алгоритма, или после получения первого движения цены</param>
    /// <param name="Tag">Пользовательский параметр</param>
    /// <returns>OrderNum (уникальный номер заявки алгоритма)</returns>
    public long SendLadderOrder(ISettings Settings, TransOwner Owner, Operation Operation, IAlgoOrderLadderPart[] Parts, LadderDirection Direction, bool InstantlyCreateOrders, object Tag = null)
    {
      // Parts are numbered from 1 in array order, e.g. three levels become parts 1, 2 and 3.
      var AlgoOrderParts = Parts.Select((p, index) => new AlgoOrderPart(index + 1, p)).ToArray();
      return SendLadderOrder(Settings, Owner, Operation, AlgoOrderParts, Direction, InstantlyCreateOrders, Tag);
    }

    /// <summary>
    /// Отправить алгоритмическую заявку на рынок, указывая параметры лесенки по отдельности.
    /// </summary>
    /// <param name="Settings">Настройки торговой системы, в функции используются только настройки, связанные с идентификацией ценной бумаги</param>
    /// <param name="Owner">Объект запросивший выставление алго ордера, как правило this (текущая торговая система)</param>
    /// <param name="Operation">Операция по заявке</param>
    /// <param name="Price">Цена заявки</param>
    /// <param name="Quantity">Объем заявки</param>
    /// <param name="LadderFirstLevelQuantity">Объем для первой заявки алгоритма (если >0 и отличается от Volume - включает возможность изменения объема еще не выставленных заявок, выше лучшей цены на рынке. если равен Volume - так же является указателем для использвоания связанных параметров LadderLotsMultiplierValue и LadderLotsMultiplierType).</param>
    /// <param name="LadderLotsMultiplierValue">Мультипликатор для изменения объема заявок в лесенке (если >0, только в сочетании с параметром FirstLevelQuantity=Volume).</param>
    /// <param name="LadderLotsMultiplierType">Тип мультипликатора лесенки</param>
    /// <param name="LadderStepValue">Шаг лесенки (>0)</param>
    /// <param name="LadderStepUnits">Тип шага лесенки</param>
    /// <param name="LadderOrdersIndentValue">Отступ ордеров алгоритма</param>
    /// <param name="LadderOrdersIndentUnits">Тип отступа ордеров алгоритма</param>
    /// <param name="Direction">Направление заявок(подходят заявки как в сторону отдаления, так и в сторону приближения, значения лесенки должны соответствовать направлению). Если LimitPrice ладдера с заявками в обратном направлении, то лесенка будет полностью пропущена</param>
    /// <param name="InstantlyCreateOrders">Указывает создавать ли заявки сразу при создании алгоритма, или после получения первого движения цены</param>
    /// <param name="Tag">Пользовательский параметр</param>
    /// <returns>OrderNum (уникальный номер заявки алгоритма)</returns>
    public long SendLadderOrder(ISettings Settings, TransOwner Owner, Operation Operation, decimal Price, int Quantity, int LadderFirstLevelQuantity, decimal LadderLotsMultiplierValue, LadderLotsMultiplierType LadderLotsMultiplierType, decimal LadderStepValue, AlgoOrderUnit LadderStepUnits, decimal LadderOrdersIndentValue, AlgoOrderUnit LadderOrdersIndentUnits, LadderDirection Direction, bool InstantlyCreateOrders, object Tag = null)
    {
      var secInfo = Connector.getSecurityInfo(Settings.ClassCode, Settings.SecCode);
      // Checked again here because the price step is needed before the parts are calculated, not
      // only when the ladder is built.
      if (secInfo == null || secInfo.StepPrice == 0) return 0;

      // The parts are computed from the single price and volume. The same Direction is then passed
      // on to the ladder itself.
      var Parts = AlgoOrdersHelper.CalculateLadderParts(secInfo.StepPrice, Operation, Price, Quantity, LadderFirstLevelQuantity, LadderLotsMultiplierValue, LadderLotsMultiplierType,
                                                      LadderStepValue, LadderStepUnits, LadderOrdersIndentValue, LadderOrdersIndentUnits, Direction);
      return SendLadderOrder(Settings, Owner, Operation, Parts, Direction, InstantlyCreateOrders, Tag);
    }

    /// <summary>
    /// Отправить алгоритмическую заявку на рынок, только с минимально необходимыми параметрами.
    /// </summary>
    /// <param name="Settings">Настройки торговой системы, в функции используются только настройки, связанные с идентификацией ценной бумаги</param>
    /// <param name="Owner">Объект запросивший выставление алго ордера, как правило this (текущая торговая система)</param>
    /// <param name="Operation">Операция по заявке</param>
    /// <param name="Price">Цена заявки</param>
    /// <param name="Quantity">Объем заявки</param>
    /// <param name="IsOpen">bool указывающий, что заявка для открытия позиции. Для определения выборки параметров лесенки и режима создания заявок из настроек торговой системы.</param>
    /// <param name="Tag">Пользовательский параметр</param>
    /// <returns>OrderNum (уникальный номер заявки алгоритма)</returns>
    public long SendLadderOrder(ISettingsExtended Settings, TransOwner Owner, Operation Operation, decimal Price, int Quantity, bool IsOpen, object Tag = null)
    {
      // IsOpen only chooses which config block supplies the ladder parameters: the opening config
      // when true, the closing one when false.
      var LadderSettings = IsOpen ? Settings.OpenAlgoOrdersConfig : Settings.CloseAlgoOrdersConfig;
      return SendLadderOrder(Settings, Owner, Operation, Price, Quantity,
                                                      LadderSettings.LadderFirstLevelQuantity, LadderSettings.LadderLotsMultiplier, LadderSettings.LadderLotsMultiplierType,
                                                      LadderSettings.LadderStepValue, LadderSettings.LadderStepUnits, LadderSettings.LadderOrdersIndentValue, LadderSettings.LadderOrdersIndentUnits,
                                                      LadderSettings.LadderDirection, LadderSettings.LadderInstantlyCreateOrders, Tag);
    }
    #endregion Предоставление методов создания и выставления алго ордеров

    #region Предоставление методов изменения существующих алго ордеров
    /// <summary>
    /// Снять алгоритмическую заявку по её номеру
    /// </summary>
    /// <param name="Owner">Объект запросивший выставление алго ордера, как правило this (текущая торговая система)</param>
    /// <param name="OrderNumber">Номер алго ордера</param>
    /// <param name="Reason">Причина снятия алго ордера</param>
    /// <returns>true - алго ордер успешно снят; false - ошибка при обработке функции</returns>
    public bool KillAlgoOrder(TransOwner Owner, long OrderNumber, string Reason)
    {
      // Only active orders match. A finished or unknown number gives false and nothing is killed.
      var order = AlgoOrders.SingleOrDefault(a => a.OrderNum == OrderNumber && a.State == OrderState.Active);
      // The order stays in the list until it reports Killed. The removal then happens in
      // AlgoOrderChanged, not here.
      order?.KillOrder(Owner, Reason);
      return order != null;
    }


    /// <summary>
    /// Снять все алгоритмические заявки
    /// </summary>
    /// <param name="Owner">Объект запросивший выставление алго ордера, как правило this (текущая торговая система)</param>
    /// <param name="SInfo">Идентификация Бумаги</param>
    /// <param name="Reason">Причина снятия ордеров алгоритмом</param>
    public void KillAllAlgoOrders(TransOwner Owner, ISecInfo SInfo, string Reason)
    {
      // An order matches only when the security, class, account and client code all equal those in
      // SInfo.
      foreach (var order in AlgoOrders.Where(a =>a.State == OrderState.Active && a.SecCode == SInfo.SecCode && a.ClassCode == SInfo.ClassCode && a.Account == SInfo.Account && a.ClientCode == SInfo.ClientCode))
      {
        order.KillOrder(Owner, Reason);
      }
    }

    /// <summary>
    /// Снять все алгоритмические заявки определенного типа
    /// </summary>
    /// <param name="Owner">Объект запросивший выставление алго ордера, как правило this (текущая торговая система)</param>
    /// <param name="SInfo">Идентификация Бумаги</param>
    /// <param name="OrderType">Тип алго ордера</param>
    /// <param name="Reason">Причина снятия ордеров алгоритмом</param>
    public void KillAlgoOrders(TransOwner Owner, ISecInfo SInfo, AlgoOrderType OrderType, string Reason)
    {
      // Same match as KillAllAlgoOrders, with the extra condition that the algorithm type is
      // OrderType.
      foreach (var order in AlgoOrders.Where(a => a.State == OrderState.Active && a.OrderType == OrderType && a.SecCode == SInfo.SecCode && a.ClassCode == SInfo.ClassCode && a.Account == SInfo.Account && a.ClientCode == SInfo.ClientCode))
      {
        order.KillOrder(Owner, Reason);
      }
    }

    #endregion Предоставление методов изменения существующих алго ордеров

    #region Предоставление методов получения выставленных алгоритмических ордеров
    /// <summary>
    /// Получить алгоритм по его уникальному номеру
    /// </summary>
    /// <param name="OrderNumber">Уникальный номер алгоритма</param>
    /// <returns>объект алгоритм (клон), или null если алгоритм с таким уникальным номером не обнаружен</returns>
    public IAlgoOrder GetAlgoOrder(long OrderNumber)
    {
      // Returns null both for an unknown number and for an order that is no longer active. Callers
      // get a clone, not the tracked object.
      return AlgoOrders.SingleOrDefault(a => a.OrderNum == OrderNumber && a.State == OrderState.Active)?.Clone() as IAlgoOrder;      
    }

    /// <summary>
    /// Получить массив активных алгоритмов по бумаге
    /// </summary>
    /// <param name="SInfo">Идентификация Бумаги</param>
    /// <returns>массив алгоритмов (клонов)</returns>
    public IAlgoOrder[] GetActiveAlgoOrders(ISecInfo SInfo)
    {
      // The result holds clones, so callers cannot change the state of the tracked orders through
      // it. An empty array means no active orders for that security and client.
      return AlgoOrders.Where(a => a.State==OrderState.Active && a.SecCode == SInfo.SecCode && a.ClassCode == SInfo.ClassCode && a.Account == SInfo.Account && a.ClientCode == SInfo.ClientCode).Select(o => (IAlgoOrder)o.Clone()).ToArray();
    }
    #endregion Предоставление методов получения выставленных алгоритмических ордеров
  }
}
