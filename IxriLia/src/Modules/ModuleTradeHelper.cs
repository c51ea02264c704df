/*
 * Routes a module's trading requests either to a connector or to algorithmic-order handlers,
 * choosing the target from the trading mode in the current settings. Plain limit and stop orders
 * go through the Connector property. Each send or kill is also recorded as a chain in the
 * TransactionChains base, and the kill methods consult those chains so they do not issue a second
 * kill for the same order. Iceberg and ladder orders go to AlgoOrdersHelper in Real and Emulator
 * modes and to the injected test emulator in Tester mode. Outside Tester mode, replacing a stop
 * order sends the kill first, parks the new order's arguments on the kill chain, and places the
 * new stop order only when that chain completes successfully. TryClosePosition combines these
 * pieces to cancel working orders and send an opposite order sized from the current position.
 */
namespace IxriLia.Modules
{
	using System;
	using System.Linq;
	using StrategyInterface;


	using IxriLia.Components.Log;
	using IxriLia.Components.AlgoOrders;

	using IxriLia.Connector;

	/// <summary>
	/// Immutable holder of account identifiers, a money result and a percentage result, exposed
	/// through IAccountFinancialResult; every value is fixed by the constructor.
	/// </summary>
	public struct AccountFinancialResults : IAccountFinancialResult
	{
		public string Account { get; }
		public string ClientCode { get; }
		public decimal Currency { get; }
		public decimal Percent { get; }

		public AccountFinancialResults(string Account, string ClientCode, decimal Currency, decimal Percent)
		{
			this.Account = Account;
			this.ClientCode = ClientCode;

			this.Currency = Currency;
			this.Percent = Percent;
		}
	}

	/// <summary>
	/// Same shape as the account result, plus instrument codes and a result in ticks.
	/// </summary>
	public struct PositionFinancialResults : IPositionFinancialResult
	{
		public string Account { get; }
		public string ClientCode { get; }
		public string SecCode { get; }
		public string ClassCode { get; }

		public decimal Currency { get; }
		public decimal Percent { get; }
		public decimal Ticks { get; }

		/// <summary>
		/// The constructor takes ClassCode before SecCode, although the properties list SecCode
		/// first, so positional callers must follow the constructor order.
		/// </summary>
		public PositionFinancialResults(string Account, string ClientCode, string ClassCode, string SecCode, decimal Currency, decimal Percent, decimal Ticks)
		{
			this.Account = Account;
			this.ClientCode = ClientCode;
			this.ClassCode = ClassCode;
			this.SecCode = SecCode;

			this.Currency = Currency;
			this.Percent = Percent;
			this.Ticks = Ticks;
		}
	}

	/// <summary>
	/// Provide skeleton methods for trading
	/// </summary>
	public class ModuleTradeHelper : TransactionChains, IModuleTradeHelper, IChainsSupport
	{
		#region Fields

		/// <summary>
		/// Settings manager shared with the TransactionChains base; the Settings property below
		/// reads through it on every access instead of caching, so each call sees the manager's
		/// current settings object.
		/// </summary>
		private SettingsManager SM;
		private ISettingsExtended Settings
		{
			get
			{
				return SM.Settings;
			}
		}
		/// <summary>
		/// In Real and Emulator modes every limit and stop request goes to the shared
		/// ConnectorHelper.Connector. In any other mode, including Tester, it goes to the connector
		/// passed to the constructor, so that argument is needed whenever such a mode is used.
		/// </summary>
		private IConnectorAdapter Connector
		{
			get
			{
				if (Settings.Mode == TradeMode.Real || Settings.Mode == TradeMode.Emulator)
				{
					return ConnectorHelper.Connector;
				}
				else
				{
					return TesterConnector;
				}
			}
		}

		/// <summary>
		/// Data supplies active orders, stop orders, transactions and the current position; Helper
		/// supplies the market price for closing orders.
		/// </summary>
		private IModuleDataHelper Data { get; }
		private IModuleHelper Helper { get; }
		#endregion

		/// <summary>
		/// Test-side targets, both optional in the constructor. TesterConnector is reached through
		/// Connector outside Real and Emulator modes, and AlgoOrdersTestEmulator only in Tester
		/// mode.
		/// </summary>
		private IConnectorAdapter TesterConnector;
		private AlgoOrdersTestEmulator AlgoOrdersTestEmulator;

		#region Initialize
		/// <summary>
		/// The same settings manager, data and helper are handed to the chain base, so the chains
		/// and this class share one set of settings and market data.
		/// </summary>
		public ModuleTradeHelper(SettingsManager SM, IModuleDataHelper Data, IModuleHelper Helper, 
			IConnectorAdapter TesterConnector = null, AlgoOrdersTestEmulator AlgoOrdersTestEmulator = null) : base(SM, Data, Helper)
		{
			this.SM = SM;
			this.Data = Data;
			this.Helper = Helper;
			this.TesterConnector = TesterConnector;
			this.AlgoOrdersTestEmulator = AlgoOrdersTestEmulator;
		}
		#endregion

		#region NewOrder
		/// <summary>
		/// Отправка лимитированной транзакции на покупку или продажу
		/// </summary>
		/// <param name="Owner">Транзакция отправлена из модуля</param>
		/// <param name="type">Операция</param>
		/// <param name="price">Цена</param>
		/// <param name="quantity">Количество</param>
		/// <param name="Info">Описание транзакции</param>
		/// <returns>Уникальный номер транзакции</returns>
		public long SendOrder(TransOwner Owner, Operation type, decimal price, int quantity, string Info)
		{
			// The transaction id returned by the connector becomes the chain key. Zeros go in the
			// two order-number slots, which KillOrder and KillStopOrder fill instead, and the
			// quantity and side are kept on the chain.
			long NewTransID = Connector.SendOrder(Settings, type, price, quantity, Owner, Info);
			AddChain(ChainType.NewOrder, NewTransID, 0, 0, quantity, type);
			return NewTransID;
		}
		/// <summary>
		/// Same as the overload above, except that Tag is passed to the connector along with the
		/// order.
		/// </summary>
		public long SendOrder(TransOwner Owner, Operation type, decimal price, int quantity, string Info, object Tag)
		{
			long NewTransID = Connector.SendOrder(Settings, type, price, quantity, Owner, Info, Tag);
			AddChain(ChainType.NewOrder, NewTransID, 0, 0, quantity, type);
			return NewTransID;
		}

		/// <summary>
		/// All iceberg and ladder overloads share one dispatch: Real and Emulator send through the
		/// static AlgoOrdersHelper, Tester sends through the injected emulator, and any other mode
		/// sends nothing and returns 0. Unlike SendOrder, none of them registers a chain here.
		/// </summary>
		public long SendIcebergOrder(TransOwner Owner, Operation Operation, decimal Price, int Quantity,
			bool IsOpen, object Tag = null)
		{
			if (Settings.Mode == TradeMode.Real || Settings.Mode == TradeMode.Emulator)
			{
				return AlgoOrdersHelper.SendIcebergOrder(Settings, Owner, Operation, Price, Quantity, IsOpen, Tag);
			}
			else if (Settings.Mode == TradeMode.Tester)
			{
				return AlgoOrdersTestEmulator.SendIcebergOrder(Settings, Owner, Operation, Price, Quantity, IsOpen, Tag);
			}
			// Reached only for modes other than Real, Emulator and Tester; 0 is the same value the
			// kill methods return when they decline to send.
			return 0;
		}

		public long SendIcebergOrder(TransOwner Owner, Operation Operation, IAlgoOrderIcebergPart[] Parts, 
			int IcebergDelay, object Tag = null)
		{
			if (Settings.Mode == TradeMode.Real || Settings.Mode == TradeMode.Emulator)
			{
				return AlgoOrdersHelper.SendIcebergOrder(Settings, Owner, Operation, Parts, IcebergDelay, Tag);
			}
			else if (Settings.Mode == TradeMode.Tester)
			{
				return AlgoOrdersTestEmulator.SendIcebergOrder(Settings, Owner, Operation, Parts, IcebergDelay, Tag);
			}
			return 0;
		}

		public long SendIcebergOrder(TransOwner Owner, Operation Operation, decimal Price, int Quantity, 
			int IcebergVisibleQuantity, decimal IcebergLotsScatter, decimal IcebergPricesScatter, 
			int IcebergDelay, object Tag = null)
		{
			if (Settings.Mode == TradeMode.Real || Settings.Mode == TradeMode.Emulator)
			{
				return AlgoOrdersHelper.SendIcebergOrder(Settings, Owner, Operation, Price, Quantity, IcebergVisibleQuantity,
				IcebergLotsScatter, IcebergPricesScatter, IcebergDelay, Tag);
			}
			else if (Settings.Mode == TradeMode.Tester)
			{
				return AlgoOrdersTestEmulator.SendIcebergOrder(Settings, Owner, Operation, Price, Quantity, IcebergVisibleQuantity,
				IcebergLotsScatter, IcebergPricesScatter, IcebergDelay, Tag);
			}
			return 0;
		}

		/// <summary>
		/// Ladder variants follow the iceberg dispatch above; each overload passes its ladder
		/// parameters unchanged and in the same order to both targets.
		/// </summary>
		public long SendLadderOrder(TransOwner Owner, Operation Operation, decimal Price, int Quantity, 
			bool IsOpen, object Tag = null)
		{
			if (Settings.Mode == TradeMode.Real || Settings.Mode == TradeMode.Emulator)
			{
				return AlgoOrdersHelper.SendLadderOrder(Settings, Owner, Operation, Price, Quantity, IsOpen, Tag);
			}
			else if(Settings.Mode == TradeMode.Tester)
			{
				return AlgoOrdersTestEmulator.SendLadderOrder(Settings, Owner, Operation, Price, Quantity, IsOpen, Tag);
			}
			return 0;
		}

		public long SendLadderOrder(TransOwner Owner, Operation Operation, IAlgoOrderLadderPart[] Parts, 
			LadderDirection Direction, bool InstantlyCreateOrders, object Tag = null)
		{
			if (Settings.Mode == TradeMode.Real || Settings.Mode == TradeMode.Emulator)
			{
                return AlgoOrdersHelper.SendLadderOrder(Settings, Owner, Operation, Parts, Direction, InstantlyCreateOrders, Tag);
			}
			else if (Settings.Mode == TradeMode.Tester)
			{
				return AlgoOrdersTestEmulator.SendLadderOrder(Settings, Owner, Operation, Parts, Direction, InstantlyCreateOrders, Tag);
			}
			return 0;
		}

		public long SendLadderOrder(TransOwner Owner, Operation Operation, decimal Price, int Quantity, 
			int LadderFirstLevelQuantity, decimal LadderLotsMultiplier, LadderLotsMultiplierType LadderLotsMultiplierType, 
			decimal LadderStepValue, AlgoOrderUnit LadderStepUnits, decimal LadderOrdersIndentValue, 
			AlgoOrderUnit LadderOrdersIndentUnits, LadderDirection Direction, bool InstantlyCreateOrders, object Tag = null)
		{
			if (Settings.Mode == TradeMode.Real || Settings.Mode == TradeMode.Emulator)
			{
				return AlgoOrdersHelper.SendLadderOrder(Settings, Owner, Operation, Price, Quantity, LadderFirstLevelQuantity,
				LadderLotsMultiplier, LadderLotsMultiplierType, LadderStepValue, LadderStepUnits, LadderOrdersIndentValue,
				LadderOrdersIndentUnits, Direction, InstantlyCreateOrders, Tag);
			}
			else if (Settings.Mode == TradeMode.Tester)
			{
				return AlgoOrdersTestEmulator.SendLadderOrder(Settings, Owner, Operation, Price, Quantity, LadderFirstLevelQuantity,
				LadderLotsMultiplier, LadderLotsMultiplierType, LadderStepValue, LadderStepUnits, LadderOrdersIndentValue,
				LadderOrdersIndentUnits, Direction, InstantlyCreateOrders, Tag);
			}
			return 0;
		}
		#endregion

		#region KillOrder
		/// <summary>
		/// Снять лимитированную заявку
		/// </summary>
		/// <param name="Owner">Транзакция отправлена из модуля</param>
		/// <param name="OrderNum">Номер заявки</param>
		/// <param name="Reason">Описание транзакции</param>
		/// <returns>Уникальный номер транзакции</returns>
		public long KillOrder(TransOwner Owner, long OrderNum, string Reason)
		{
			return KillOrder(Owner, OrderNum, Reason, null);
		}
		/// <summary>
		/// Kill requests are deduplicated by order number. If a kill chain is already active for
		/// OrderNum, no transaction is sent and 0 is returned, so a sweep such as KillAllOrders can
		/// be repeated without doubling the kills.
		/// </summary>
		public long KillOrder(TransOwner Owner, long OrderNum, string Reason, object Tag)
		{
			if (HaveActiveChain(ChainType.KillOrder, OrderNum))
			{
				return 0;
			}

			long NewTransID = Connector.KillOrder(Settings.Account, Settings.ClassCode, Settings.SecCode, OrderNum, Owner, Reason, Tag);
			// OrderNum goes in the third chain argument here, while KillStopOrder puts it in the
			// fourth; HaveActiveChain is queried with the same number in both cases.
			AddChain(ChainType.KillOrder, NewTransID, OrderNum);
			return NewTransID;
		}
		/// <summary>
		/// Returns the bool result of the mode-specific target, or false in any mode other than
		/// Real, Emulator and Tester.
		/// </summary>
		public bool KillAlgoOrder(TransOwner Owner, long OrderNumber, string Reason)
		{
			if(Settings.Mode == TradeMode.Real || Settings.Mode == TradeMode.Emulator)
			{
				return AlgoOrdersHelper.KillAlgoOrder(Owner, OrderNumber, Reason);
			}
			else if(Settings.Mode == TradeMode.Tester)
			{
				return AlgoOrdersTestEmulator.KillAlgoOrder(Owner, OrderNumber, Reason);
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Снять все заявки
		/// </summary>
		/// <param name="Owner">Транзакция отправлена из модуля</param>
		/// <param name="Reason">Описание транзакции</param>
		public void KillAllOrders(TransOwner Owner, string Reason)
		{
			// Each active order goes through KillOrder, so orders that already have a kill in
			// flight are skipped; the returned transaction ids are discarded.
			foreach (IOrder order in Data.getActiveOrders())
			{
				KillOrder(Owner, order.OrderNum, Reason);
			}
		}
		/// <summary>
		/// Does nothing outside the Real, Emulator and Tester modes.
		/// </summary>
		public void KillAllAlgoOrders(TransOwner Owner, string Reason)
		{
			if (Settings.Mode == TradeMode.Real || Settings.Mode == TradeMode.Emulator)
			{
				AlgoOrdersHelper.KillAllAlgoOrders(Owner, Settings, Reason);
			}
			else if(Settings.Mode == TradeMode.Tester)
			{
				AlgoOrdersTestEmulator.KillAllAlgoOrders(Owner, Settings, Reason);
			}
		}
        #endregion

        #region NewStopOrder
        /// <summary>
        /// Выставить стоп-заявку
        /// </summary>
        /// <param name="Owner">Транзакция отправлена из модуля</param>
        /// <param name="StopType">Вид условия стоп-заявки</param>
        /// <param name="type">Операция</param>
        /// <param name="price">Цена</param>
        /// <param name="stopprice">Стоповая цена</param>
        /// <param name="takeprice">Тейковая цена для условия исполнения  STOP_TAKE_PROFIT_STOP_LIMIT_ORDER</param>
        /// <param name="quantity">Количество</param>
        /// <param name="offset">Защитный спрэд от StopPrice</param>
        /// <param name="offset_is_percent">Защитный спрэд в процентах</param>
        /// <param name="spread">Защитный спрэд от лучшей цены спроса/предложения</param>
        /// <param name="spread_is_percent">Защитный спрэд в процентах</param>
        /// <param name="expiry_today">Если значение истинно, то снять стоп-заявку c наступлением конца осторговки  в день выставления заявки.</param>
        /// <param name="kill_if_linked_order_partly_filled">Cнять связанную заявку, если имеется частично исполненная связанная заявка</param>
        /// <returns>Уникальный номер транзакции</returns>
        public long NewStopOrder(TransOwner Owner, StopOrderType StopType, Operation type, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, bool expiry_today, bool kill_if_linked_order_partly_filled)
		{
			// Each stop-order overload sends with an empty info string and registers a
			// NewStopOrder chain with the quantity and side, like SendOrder. This one passes
			// expiry as a today-only flag.
			long NewTransID = Connector.NewStopOrder(Settings, StopType, type, Owner, string.Empty, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, expiry_today, kill_if_linked_order_partly_filled);
			AddChain(ChainType.NewStopOrder, NewTransID, 0, 0, quantity, type);
			return NewTransID;
		}
		/// <summary>
		/// Identical except that expiry is an explicit date; this is the overload the full
		/// ReplaceStopOrder and its completion handler use.
		/// </summary>
		public long NewStopOrder(TransOwner Owner, StopOrderType StopType, Operation type, decimal price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, decimal spread, bool spread_is_percent, DateTime expiry_date, bool kill_if_linked_order_partly_filled)
		{
			long NewTransID =  Connector.NewStopOrder(Settings, StopType, type, Owner, string.Empty, price, stopprice, takeprice, quantity, offset, offset_is_percent, spread, spread_is_percent, expiry_date, kill_if_linked_order_partly_filled);
			AddChain(ChainType.NewStopOrder, NewTransID, 0, 0, quantity, type);
			return NewTransID;
		}
		/// <summary>
		/// Variant without offset, spread or expiry arguments, used by the short ReplaceStopOrder
		/// path.
		/// </summary>
		public long NewStopOrder(TransOwner Owner, StopOrderType StopType, Operation type, decimal price, decimal stopprice, decimal takeprice, int quantity, bool kill_if_linked_order_partly_filled)
		{
			long NewTransID = Connector.NewStopOrder(Settings, StopType, type, Owner, string.Empty, price, stopprice, takeprice, quantity, kill_if_linked_order_partly_filled);
			AddChain(ChainType.NewStopOrder, NewTransID, 0, 0, quantity, type);
			return NewTransID;
		}

		/// <summary>
		/// Returns false and sends nothing when ReplaceOrdNum is not among the active stop orders.
		/// In Tester mode the kill and the new order are sent back to back without waiting. In
		/// other modes the new order waits for the kill chain, so true only means the kill was sent
		/// and the replacement is scheduled.
		/// </summary>
		public bool ReplaceStopOrder(TransOwner Owner, long ReplaceOrdNum, StopOrderType StopType, Operation Operation,
			decimal Price, decimal stopprice, decimal takeprice, int quantity, decimal offset, bool offset_is_percent, 
			decimal spread, bool spread_is_percent, DateTime expiry_date, bool kill_if_linked_order_partly_filled, string Reason)
		{
			if (!Data.getActiveStopOrders().Any(o => o.OrderNum == ReplaceOrdNum))
			{
				return false;
			}

			if (Settings.Mode == TradeMode.Tester)
			{
				KillStopOrder(Owner, ReplaceOrdNum, Reason);
				NewStopOrder(Owner, StopType, Operation, Price, stopprice, takeprice, quantity,
                    offset, offset_is_percent, spread, spread_is_percent, expiry_date, kill_if_linked_order_partly_filled);
				return true;
			}

			// A kill already in flight for this order has its own chain, so no replacement can be
			// attached to it and false is returned.
			if (HaveActiveChain(ChainType.KillStopOrder, ReplaceOrdNum))
			{
				return false;
			}

			// The transaction id from KillStopOrder is used to look up the chain it just created;
			// if no active chain is found, nothing is attached and false is returned.
			Chain Chain = FindActiveChain(KillStopOrder(Owner, ReplaceOrdNum, Reason));
			if (Chain != null)
			{
				// The new order's arguments are stored on the kill chain's Tag and read back by
				// ReplaceStopOrderOnDelete when that chain completes. For example, replacing stop
				// order 1001 sends a kill, that chain carries these parameters, and only a
				// successful completion places the new stop order.
				Chain.Tag = new ReplaceStopOrderParams(Owner, StopType, Operation, Price, stopprice, takeprice, quantity,
                    offset, offset_is_percent, spread, spread_is_percent, expiry_date, kill_if_linked_order_partly_filled);
				Chain.ChainComplete += ReplaceStopOrderOnDelete;
				return true;
			}

			return false;
		}		
		/// <summary>
		/// Same flow as the full overload but with the short parameter set, so the replacement goes
		/// through the stop-order overload without offset, spread or expiry.
		/// </summary>
		public bool ReplaceStopOrder(TransOwner Owner, long ReplaceOrdNum, StopOrderType StopType, Operation Operation,
			decimal Price, decimal StopPrice, decimal TakePrice, int Quantity, bool Kill_if_linked_order_partly_filled, string Reason)
		{
			if (!Data.getActiveStopOrders().Any(o => o.OrderNum == ReplaceOrdNum))
			{
				return false;
			}

			if (Settings.Mode == TradeMode.Tester)
			{
				KillStopOrder(Owner, ReplaceOrdNum, Reason);
				NewStopOrder(Owner, StopType, Operation, Price, StopPrice, TakePrice, Quantity, Kill_if_linked_order_partly_filled);
				return true;
			}

			if (HaveActiveChain(ChainType.KillStopOrder, ReplaceOrdNum))
			{
				return false;
			}

			Chain Chain = FindActiveChain(KillStopOrder(Owner, ReplaceOrdNum, Reason));
			if (Chain != null)
			{
                Chain.Tag = new ReplaceStopOrderParamsShort(Owner, StopType, Operation, Price, StopPrice, TakePrice, Quantity, 
                    Kill_if_linked_order_partly_filled);
                Chain.ChainComplete += ReplaceStopOrderOnDelete;
				return true;
			}

			return false;
		}
        /// <summary>
        /// Completion handler attached by ReplaceStopOrder to a single kill chain; it turns the
        /// stored Tag back into a new stop order.
        /// </summary>
        private void ReplaceStopOrderOnDelete(object sender, ChainCompleteEventArgs e)
		{
			Chain Chain = (Chain)sender;
			// Detaching before acting means this chain will not call the handler again after this
			// completion.
			Chain.ChainComplete -= ReplaceStopOrderOnDelete;

			// When the kill fails, the stored parameters are dropped and no replacement stop order
			// is sent.
			if (e.IsSuccess)
			{
				// ReplaceStopOrderParams derives from ReplaceStopOrderParamsShort, so the full check
				// must come before the short one; reversing the order would route full parameters
				// into the short overload and drop offset, spread and expiry.
				if (Chain.Tag is ReplaceStopOrderParams)
				{
					var _params = (ReplaceStopOrderParams)Chain.Tag;
					NewStopOrder(_params.Owner, _params.StopType, _params.Operation, _params.Price,
						_params.StopPrice, _params.TakePrice, _params.Quantity, _params.Offset, _params.OffsetIsPercent,
                        _params.Spread, _params.SpreadIsPercent, _params.ExpiryDate, _params.Kill_if_linked_order_partly_filled);
				}
				else if (Chain.Tag is ReplaceStopOrderParamsShort)
				{
					var _params = (ReplaceStopOrderParamsShort)Chain.Tag;
					NewStopOrder(_params.Owner, _params.StopType, _params.Operation, _params.Price, 
						_params.StopPrice, _params.TakePrice, _params.Quantity, _params.Kill_if_linked_order_partly_filled);
				}
			}
		}
		#endregion

		#region KillStopOrder
		/// <summary>
		/// Снять стоп-заявку
		/// </summary>
		/// <param name="Owner">Транзакция отправлена из модуля</param>
		/// <param name="OrderNum">Номер заявки</param>
		/// <param name="Reason">Описание транзакции</param>
		/// <returns>Уникальный номер транзакции</returns>
		public long KillStopOrder(TransOwner Owner, long OrderNum, string Reason)
		{
			return KillStopOrder(Owner, OrderNum, Reason, null);
		}
		/// <summary>
		/// Same deduplication rule as KillOrder: an active kill chain for OrderNum means no send
		/// and a return of 0.
		/// </summary>
		public long KillStopOrder(TransOwner Owner, long OrderNum, string Reason, object Tag)
		{
			if (HaveActiveChain(ChainType.KillStopOrder, OrderNum))
			{
				return 0;
			}

			long NewTransID = Connector.KillStopOrder(Settings.Account, Settings.ClassCode, Settings.SecCode, OrderNum, Owner, Reason, Tag);
			// The stop-order number goes in the fourth chain argument, leaving the third at 0.
			AddChain(ChainType.KillStopOrder, NewTransID, 0, OrderNum);
			return NewTransID;
		}

		/// <summary>
		/// Снять все стоп-заявки
		/// </summary>
		/// <param name="Owner">Транзакция отправлена из модуля</param>
		/// <param name="Reason">Описание транзакции</param>
		public void KillAllStopOrders(TransOwner Owner, string Reason)
		{
			// Each active stop order is passed through KillStopOrder, which skips any that already
			// have a kill chain.
			foreach (IStopOrder stopOrder in Data.getActiveStopOrders())
			{
				KillStopOrder(Owner, stopOrder.OrderNum, Reason);
			}
		}
        #endregion

        #region ClosePosition
        /// <summary>
        /// Попытка закрыть позицию по математическому инструменту
        /// </summary>
        /// <param name="Owner">Транзакция отправлена из модуля</param>
        /// <param name="Reason">Описание транзакции</param>
        /// <param name="Reverse">Сопроводить закрытие позиции </param>
        /// <returns>Найдена и закрыта позиция</returns>
        public bool TryClosePosition(TransOwner Owner, string Reason, bool Reverse = false, int ReverseQuantity = 0)
        {
            // Returns false without sending anything when settings are missing, when Reverse is
            // requested with a ReverseQuantity of 0 or less, or when the position is flat.
            if (Settings == null)
            {
                return false;
            }

            if (Reverse && ReverseQuantity <= 0)
            {
                return false;
            }

            // Only the sign and size of the quantity matter: the sign picks the closing side and
            // the size sets the order quantity.
            int Position = Data.getPosition().Quantity;

            // Закрытие позиции возможно, если имеется Позиция по инструменту
            if (Position == 0)
            {
                return false;
            }

            // Снять все лимитированные заявки
            foreach (var order in Data.getActiveOrders())
            {
                // Orders whose transaction carries the "Is_Close" tag are left working, so a
                // repeated call does not cancel a closing order sent by an earlier call; every
                // kill sent here is itself tagged "Is_Close".
                var transReply = Data.getTransaction(order.TransID);
                if (transReply == null || !(transReply.Tag is string) || (string)transReply.Tag != "Is_Close")
                {
                    if (!HaveActiveChain(ChainType.KillOrder, order.OrderNum))
                    {
                        KillOrder(Owner, order.OrderNum, Reason, "Is_Close");
                    }
                }
            }

            // Снять все стоп-заявки
            foreach (var stopOrder in Data.getActiveStopOrders())
            {
                // All active stop orders are cancelled regardless of tag, each at most once
                // because of the active-chain check.
                if (!HaveActiveChain(ChainType.KillStopOrder, stopOrder.OrderNum))
                {
                    KillStopOrder(Owner, stopOrder.OrderNum, Reason, "Is_Close");
                }
            }

            // Снять все алгоритмические заявки
            if (Settings.Mode == TradeMode.Real || Settings.Mode == TradeMode.Emulator)
            {
                // Algorithmic orders are cancelled only in Real and Emulator modes; no algo kill
                // is sent in Tester mode.
                AlgoOrdersHelper.KillAllAlgoOrders(Owner, Settings, Reason);
            }

            // Зарегистрировать транзакцию на удаление, нельзя выставлять
            if (HaveActiveChain(ChainType.NewOrder) || HaveActiveChain(ChainType.NewStopOrder))
            {
                // While any NewOrder or NewStopOrder chain is still active, the method stops after
                // issuing the kills and returns false, so the caller must call again to get the
                // closing order. Pending kill chains do not block it.
                return false;
            }

            // The side opposes the position: a long position closes with Sell, a short one with
            // Buy.
            Operation operation = Position > 0 ? Operation.Sell : Operation.Buy;
            // For example, Position -3 with Reverse and ReverseQuantity 2 gives Buy 5, leaving +2,
            // while Position 4 without Reverse gives Sell 4.
            int quantity = Reverse ? Math.Abs(Position) + ReverseQuantity : Math.Abs(Position);
            // Родительская транзакция,  выставить новую лимитированную заявку по рыночной цене
            SendOrder(Owner, operation, Helper.CalculateMarketPrice(operation), quantity, Reason, "Is_Close");
            // True means the closing order above was sent, priced by Helper.CalculateMarketPrice
            // and tagged "Is_Close" for the filter in the order loop; the position stays open
            // until that order fills.
            return true;
        }
        #endregion

        #region OnChainComplete
        /// <summary>
        /// Overrides the chain-completion hook but only forwards to the base implementation, so
        /// completion behaviour is entirely that of TransactionChains.
        /// </summary>
        protected override void OnChainComplete(object sender, ChainCompleteEventArgs e)
		{
			base.OnChainComplete(sender, e);
		}
		#endregion

		#region Helpers

        /// <summary>
        /// The default is Module in Real mode and Emulator in every other mode. Strategy, StopLoss
        /// and RiskManagement owners replace it with their own event type, StopControl maps to
        /// Emulator, and any other owner keeps the mode default.
        /// </summary>
        private IxriLia.Components.Log.EventType OwnerToEventType(TransOwner Owner)
        {
            var res = Settings.Mode == TradeMode.Real ? EventType.Module : EventType.Emulator;

            switch (Owner)
            {
                case TransOwner.Strategy:
                    res = EventType.Strategy;
                    break;
                case TransOwner.StopLoss:
                    res = EventType.StopLoss;
                    break;
                case TransOwner.StopControl:
                    res = EventType.Emulator;
                    break;
                case TransOwner.RiskManagement:
                    res = EventType.RiskManagement;
                    break;
            }

            return res;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Snapshot of the arguments for the short NewStopOrder overload, carried on a kill chain's
        /// Tag from ReplaceStopOrder to ReplaceStopOrderOnDelete.
        /// </summary>
        private class ReplaceStopOrderParamsShort
		{
			public TransOwner Owner { get; }
			public StopOrderType StopType { get; }
			public Operation Operation { get; }
			public decimal Price { get; }

			public decimal StopPrice { get; }
			public decimal TakePrice { get; }
			public int Quantity { get; }

			public bool Kill_if_linked_order_partly_filled { get; }

			public ReplaceStopOrderParamsShort(TransOwner Owner, StopOrderType StopType, Operation Operation, 
				decimal Price, decimal StopPrice, decimal TakePrice, int Quantity, bool Kill_if_linked_order_partly_filled)
			{
				this.Owner = Owner;
				this.StopType = StopType;
				this.Operation = Operation;
				this.Price = Price;
				this.StopPrice = StopPrice;
				this.TakePrice = TakePrice;
				this.Quantity = Quantity;
				this.Kill_if_linked_order_partly_filled = Kill_if_linked_order_partly_filled;
			}
		}
        /// <summary>
        /// Extends the short snapshot with offset, spread and a fixed expiry date, matching the
        /// DateTime stop-order overload.
        /// </summary>
        private class ReplaceStopOrderParams : ReplaceStopOrderParamsShort
		{
			public decimal Offset { get; }
			public bool OffsetIsPercent { get; }

			public decimal Spread { get; }
			public bool SpreadIsPercent { get; }

			public DateTime ExpiryDate { get; }

			public ReplaceStopOrderParams(TransOwner Owner, StopOrderType StopType, Operation Operation, decimal Price, 
			decimal StopPrice, decimal TakePrice, int Quantity, decimal Offset, bool OffsetIsPercent, decimal Spread, 
			bool SpreadIsPercent, DateTime ExpiryDate, bool Kill_if_linked_order_partly_filled) : 
					base(Owner, StopType, Operation, Price, StopPrice, TakePrice, Quantity, Kill_if_linked_order_partly_filled)
			{
				this.Offset = Offset;
				this.OffsetIsPercent = OffsetIsPercent;
				this.Spread = Spread;
				this.SpreadIsPercent = SpreadIsPercent;
				this.ExpiryDate = ExpiryDate;
			}
		}
		#endregion
	}
}
