/*
 * Edits one trading settings item from a shared BindingSource, which the owning main form passes
 * in. The constructor binds the controls, caps how many characters each numeric field accepts, and
 * subscribes to events from the binding source, the settings item, the strategy helpers and the
 * connector. Load finishes setup that needs the owner and the tab pages. A user close only hides
 * the form; any other close unsubscribes, saves window settings and sets FormIsClosing. After that
 * flag is set, the form's own Invoke overloads (and so the server-time timer) drop their calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IxriLia.Strategy;
using IxriLia.Connector;
using Connector;

using IxriLia.Dialogs.Components;
using IxriLia.Properties;

using NLog;
using System.Data.SQLite;

namespace IxriLia.Dialogs
{
	public partial class TradeConfigForm : Form
	{
		#region Fields

		List<ClassSec> Securities = new List<ClassSec>();

		#endregion

		#region Constructor

		/// <summary>
		/// BSource and MForm are stored before InitializeComponent and Bindings() run, so the
		/// controls are bound to the caller's source.
		/// </summary>
		public TradeConfigForm(ref BindingSource BS, MainForm main_form)
		{
			BSource = BS;
			MForm = main_form;

			// Manual start position makes the form use its Location instead of system placement,
			// leaving placement to the anchor set up in Load.
			StartPosition = FormStartPosition.Manual;

			InitializeComponent();

			StrategyComboBox.DataSource = StrategyHelper.Strategy_List;
			SetCustomStrategyDataSource();

			Bindings();
			// Mono doesn't re-read a source's other bindings when one of them writes a value (.NET does),
			// so a switch (check box, list) re-reads them itself after its write: dependent fields follow it
			foreach (Binding b in BSource.CurrencyManager.Bindings)
				if (b.DataSourceUpdateMode == DataSourceUpdateMode.OnPropertyChanged && (b.PropertyName == "Checked" || b.PropertyName == "SelectedIndex"))
					System.ComponentModel.TypeDescriptor.GetEvents(b.Control)[b.PropertyName + "Changed"].AddEventHandler(b.Control, new EventHandler((s, e) => { foreach (Binding r in BSource.CurrencyManager.Bindings) r.ReadValue(); }));
			((TextBox)LimitKind_NumericUpDown.Controls[1]).MaxLength = 3;
			((TextBox)BarCloseTime_NumericUpDown.Controls[1]).MaxLength = 5;
			((TextBox)OneWayDealLimit_UpDown.Controls[1]).MaxLength = 6;
			((TextBox)OpenOrderWaitingBox.Controls[1]).MaxLength = 5;
			((TextBox)OpenOrderConfirmationTimeNUD.Controls[1]).MaxLength = 5;
			((TextBox)CloseOrderPriceKoefBox.Controls[1]).MaxLength = 5;
			((TextBox)CloseOrderWaitingBox.Controls[1]).MaxLength = 5;
			((TextBox)CloseOrderConfirmationTimeNUD.Controls[1]).MaxLength = 5;
			((TextBox)CloseOrderMinProfitValNUD.Controls[1]).MaxLength = 10;
			((TextBox)StopExpireDays_NUD.Controls[1]).MaxLength = 3;

			((TextBox)ATR_CoefficientNUD.Controls[1]).MaxLength = 10;
			((TextBox)ATR_Take_CoefficientNUD.Controls[1]).MaxLength = 10;

			((TextBox)RiskPosBaseEquity_NUD.Controls[1]).MaxLength = 12;
			((TextBox)RiskPosLimit_NUD.Controls[1]).MaxLength = 6;
			((TextBox)RiskPosTradeValue_NUD.Controls[1]).MaxLength = 6;
			((TextBox)RiskIndicatorKoef_NUD.Controls[1]).MaxLength = 10;

			((TextBox)CloseTimer1_Period.Controls[1]).MaxLength = 2;
			((TextBox)CloseTimer2_Period.Controls[1]).MaxLength = 2;
			((TextBox)CloseTimer3_Period.Controls[1]).MaxLength = 2;

			((TextBox)OpenPositionTimeUpDown.Controls[1]).MaxLength = 5;

			((TextBox)OpenOrderIcebergVisibleQuantity_NUD.Controls[1]).MaxLength = 8;
			((TextBox)OpenOrderIcebergLotsScatter_NUD.Controls[1]).MaxLength = 4;
			((TextBox)OpenOrderIcebergPricesScatter_NUD.Controls[1]).MaxLength = 4;
			((TextBox)OpenOrderIcebergDelay_NUD.Controls[1]).MaxLength = 5;

			((TextBox)OpenOrderLadderFirstLevelQuantity_NUD.Controls[1]).MaxLength = 8;
			((TextBox)OpenOrderLadderLotsMultiplier_NUD.Controls[1]).MaxLength = 5;
			((TextBox)OpenOrderLadderStepValue_NUD.Controls[1]).MaxLength = 8;
			((TextBox)OpenOrderLadderIndent_NUD.Controls[1]).MaxLength = 8;

			((TextBox)CloseOrderIcebergVisibleQuantity_NUD.Controls[1]).MaxLength = 8;
			((TextBox)CloseOrderIcebergLotsScatter_NUD.Controls[1]).MaxLength = 4;
			((TextBox)CloseOrderIcebergPricesScatter_NUD.Controls[1]).MaxLength = 4;
			((TextBox)CloseOrderIcebergDelay_NUD.Controls[1]).MaxLength = 5;

			((TextBox)CloseOrderLadderFirstLevelQuantity_NUD.Controls[1]).MaxLength = 8;
			((TextBox)CloseOrderLadderLotsMultiplier_NUD.Controls[1]).MaxLength = 5;
			((TextBox)CloseOrderLadderStepValue_NUD.Controls[1]).MaxLength = 8;
			((TextBox)CloseOrderLadderIndent_NUD.Controls[1]).MaxLength = 8;

			// Both a move to another item and a replaced data source go to the same handler, so
			// either one refreshes the form from the current item.
			BSource.PositionChanged += new EventHandler(BSource_PositionChanged);
			BSource.DataSourceChanged += new EventHandler(BSource_PositionChanged);

			Settings_item.StrategyChanged += S_StrategyChanged;
			Settings_item.GUIDataChanged += Settings_item_GUIDataChanged;
			CustomStrategyHelper.ConfigChanged += CustomStrategyHelper_ConfigChanged;
			ConnectorHelper.Connector.StateChanged += Connector_StateChanged;

			StrategyDataHelper.ControlColorChanged += DataHelper_ControlColorChanged;
			StrategyDataHelper.ControlLabelColorChanged += DataHelper_ControlLabelColorChanged;

			// These heights are read right after InitializeComponent, before any code resizes the
			// group boxes, and are kept as their full designed heights.
			OpenOrder_GroupBox_MaxHeight = OpenOrder_GroupBox.Height;
			CloseOrder_GroupBox_MaxHeight = CloseOrder_GroupBox.Height;
			StopToZero_GroupBox_MaxHeight = StopToZero_GroupBox.Height;
			StopIndicator_GroupBox_MaxHeight = StopIndicator_GroupBox.Height;
			TakeIndicator_GroupBox_MaxHeight = TakeIndicator_GroupBox.Height;
		}

		#endregion

		#region Methods

		#region Events

		private void TradeConfigForm_Load(object sender, EventArgs e)
		{
			foreach (var t in Options.TabPages)
				((TabPage)t).Show();  // костыли эти табы, если сделать их активными и задизаблить, то работают фоновые процессы при он лоаде формы, а так - нет.
			// Mono, unlike .NET, leaves every shown page visible over the selected one (and ignores TabPage.Visible = false).
			foreach (var t in Options.TabPages)
				if (t != Options.SelectedTab)
					((TabPage)t).Hide();

			// The account list, security-code autocomplete and extra panel are filled on Load
			// rather than in the constructor.
			UpdateAccountsList();

			SetSecCodeAutoComplete();
			AddMTCPanel();

			// Owner is only known once the form is being shown, so the anchor to it is built here
			// from the saved anchor setting.
			AnchorForm = new Anchor2Form(Owner, this, Settings.Default.WinTradeConfigAnchor);

			//Bold label
			LabelStrategy.Font = new Font(LabelStrategy.Font, FontStyle.Bold);
		}

		/// <summary>
		/// Closing by the user is cancelled and the form just hidden, so the same instance and its
		/// subscriptions survive to be shown again.
		/// </summary>
		private void TradeConfigForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Visible = false;
				return;
			}

			// From here on the close is real (not by the user), so the form detaches from the
			// long-lived sources; removing a new delegate works because delegates compare equal by
			// target and method.
			BSource.PositionChanged -= new EventHandler(BSource_PositionChanged);
			BSource.DataSourceChanged -= new EventHandler(BSource_PositionChanged);

			Settings_item.StrategyChanged -= S_StrategyChanged;
            Settings_item.GUIDataChanged -= Settings_item_GUIDataChanged;
            CustomStrategyHelper.ConfigChanged -= CustomStrategyHelper_ConfigChanged;

            StrategyDataHelper.ControlColorChanged -= DataHelper_ControlColorChanged;
			StrategyDataHelper.ControlLabelColorChanged -= DataHelper_ControlLabelColorChanged;

			// The height and, if an anchor exists, its position are saved and persisted for the
			// next launch.
			Settings.Default.WinTradeConfigHeight = Height;

			if (AnchorForm != null)
				Settings.Default.WinTradeConfigAnchor = AnchorForm.GetAnchorPosition();

			Settings.Default.Save();

            // Set last, so the Invoke overloads below stop passing calls only after cleanup is
            // done.
            FormIsClosing = true;
        }

		/// <summary>
		/// Hides Control.Invoke for calls made through this type only; once FormIsClosing is set
		/// the call is dropped, otherwise it goes to TryBeginInvoke.
		/// </summary>
		public new void Invoke(Delegate method)
		{
			if (!FormIsClosing) this.TryBeginInvoke(method);
		}

		public new void Invoke(Delegate method, params object[] args)
		{
			if (!FormIsClosing) this.TryBeginInvoke(method, args);
		}

		#endregion

		#region Timer

		/// <summary>
		/// The tick goes through the guarded Invoke above, so ticks arriving after a real close do
		/// nothing.
		/// </summary>
		void Timer_Tick(object sender, EventArgs e)
		{
			Invoke(new Action(() =>
				{
					string time_str = ConnectorHelper.Connector.ServerDateTime.ToString();
					// Text is written only when the formatted server time differs, so an unchanged
					// second causes no text update.
					if (ServerTimeTextBox.Text != time_str)
						ServerTimeTextBox.Text = time_str;
				}));
		}

		#endregion
		
		#endregion
	}
}
