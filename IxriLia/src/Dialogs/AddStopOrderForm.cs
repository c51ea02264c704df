/*
 * A dialog that creates a new stop order or replaces an existing one for a single security. The
 * private constructor configures the price spinners from the security's price step and scale. It
 * binds every control through BSource to a StopOrderEditorModel, and only at the end assigns
 * BSource.DataSource to the model, built in either edit or create mode. On Load a buy or sell
 * radio button is preselected, and each selection pushes a direction code into the model and
 * refreshes all bindings. The Add button's Enabled state comes from the model's DirectionSelected,
 * and the form closes only when the model's SendOrder returns true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using StrategyInterface;
using System.Xml.Serialization;
using IxriLia.Connector;

namespace IxriLia.Dialogs
{
    public partial class AddStopOrderForm : Form
    {
		/// <summary>
		/// Security settings passed to the constructor, kept so the Load handler can ask the
		/// connector for the current position.
		/// </summary>
		Settings_item S;
		/// <summary>
		/// Editor model that every binding reads and writes; it is created at the end of the
		/// constructor, so the event handlers can rely on it.
		/// </summary>
		Model.StopOrderEditorModel Model;
		
		#region Конструкторы
		
        /// <summary>
        /// Both public constructors chain here, and a null StopOrder selects create mode.
        /// </summary>
        private AddStopOrderForm(ISecurityInfo SecurityInfo, Settings_item Security, IStopOrder StopOrder = null)
        {
			S = Security;
			InitializeComponent();
			
			// Default tooltip text for the warning icon; the edit constructor overwrites it after
			// this constructor returns.
			WarningToolTip.SetToolTip(StopTypeWarning, "Модуль стоп-лосс активен!");

			((TextBox)Quantity_NUD.Controls[1]).MaxLength = 8;
			((TextBox)StopExpireDays_NUD.Controls[1]).MaxLength = 3;

			// Absolute price spinners step by the security's price step and show its scale as
			// decimal places, so one arrow click moves the price by exactly one tick.
			StopPrice_NUD.Increment = SecurityInfo.StepPrice;
			StopPrice_NUD.DecimalPlaces = SecurityInfo.Scale;
			StopPrice_NUD.Maximum = 1000000;
			((TextBox)StopPrice_NUD.Controls[1]).MaxLength = 10;
			// Percent spinners keep the two decimals and 0.01 step set in the designer and accept
			// values from -1000 to 1000 in either direction.
			StopPriceInPercent_NUD.Maximum = 1000;
			StopPriceInPercent_NUD.Minimum = -1000;
			((TextBox)StopPriceInPercent_NUD.Controls[1]).MaxLength = 7;

			Price_NUD.Increment = SecurityInfo.StepPrice;
			Price_NUD.DecimalPlaces = SecurityInfo.Scale;
			Price_NUD.Maximum = 1000000;
			((TextBox)Price_NUD.Controls[1]).MaxLength = 10;

			TakePrice_NUD.Increment = SecurityInfo.StepPrice;
			TakePrice_NUD.DecimalPlaces = SecurityInfo.Scale;
			TakePrice_NUD.Maximum = 1000000;
			((TextBox)TakePrice_NUD.Controls[1]).MaxLength = 10;
			TakePriceInPercent_NUD.Maximum = 1000;
			TakePriceInPercent_NUD.Minimum = -1000;
			((TextBox)TakePriceInPercent_NUD.Controls[1]).MaxLength = 7;

			LinkedOrderPrice_NUD.Increment = SecurityInfo.StepPrice;
			LinkedOrderPrice_NUD.DecimalPlaces = SecurityInfo.Scale;
			LinkedOrderPrice_NUD.Maximum = 1000000;
			((TextBox)LinkedOrderPrice_NUD.Controls[1]).MaxLength = 10;
			LinkedOrderPriceInPercent_NUD.Maximum = 1000;
			LinkedOrderPriceInPercent_NUD.Minimum = -1000;
			((TextBox)LinkedOrderPriceInPercent_NUD.Controls[1]).MaxLength = 7;

			
			
			{
				// привязка к заголовку формы
				this.DataBindings.Add("Text", BSource, "GUI_Title", false);

				// стратегии
				StopType_CB.DataBindings.Add("DataSource",BSource, "StopTypesList", false);
				StopType_CB.DisplayMember = "Name";
				// OnPropertyChanged pushes a new selection into the model immediately, rather than
				// waiting for focus to leave the combo box.
				StopType_CB.DataBindings.Add("SelectedIndex", BSource, "GUI_StopType", false, DataSourceUpdateMode.OnPropertyChanged);
				StopTypeWarning.DataBindings.Add("Visible", BSource, "ModuleStopLossIsActive", false);
				
				// лоты
				Quantity_NUD.DataBindings.Add("Enabled", BSource, "QuantityCanEdit", false);
				Quantity_NUD.DataBindings.Add("Value",BSource, "Quantity", false);
				
				// Срок действия
				StopExpire_CB.DataBindings.Add("DataSource", BSource, "StopExpireList", false);
				// The expiry index and the day count are bound separately; the model decides
				// through GUI_ExpireDaysVisible when the day spinner is shown.
				StopExpire_CB.DataBindings.Add("SelectedIndex", BSource, "Expire", false, DataSourceUpdateMode.OnPropertyChanged);
				StopExpireDays_NUD.DataBindings.Add("Value", BSource, "ExpireDays", false);
				StopExpireDays_NUD.DataBindings.Add("Visible", BSource, "GUI_ExpireDaysVisible", false);

				// Базовая цена
				PricesBase_CB.DataBindings.Add("DataSource", BSource, "PricesBaseList", false);
				PricesBase_CB.DataBindings.Add("SelectedIndex", BSource, "PricesBaseIndex", false, DataSourceUpdateMode.OnPropertyChanged);
				PricesBase_CB.DataBindings.Add("Enabled", BSource, "GUI_PricesBase_Enabled", false);
				// Formatting is enabled here so the model's value is converted to the label's text
				// with the binding's formatting.
				PricesBaseValue_Label.DataBindings.Add("Text", BSource, "PricesBase", true);

				// controls
				StopLimitGroupBox.DataBindings.Add("Enabled", BSource, "GUI_Use_StopLimit", false);
				// Each group box's Enabled state follows the model, so a stop type can switch
				// whole sections on or off.
				TakeProfitGroupBox.DataBindings.Add("Enabled", BSource, "GUI_Use_TakeProfit", false);
				LinkedOrderGroupBox.DataBindings.Add("Enabled", BSource, "GUI_Use_LinkedOrder", false);
				
				// Stop-Limit
				StopPrice_NUD.DataBindings.Add("Value", BSource, "StopPrice", false, DataSourceUpdateMode.OnPropertyChanged);	// цена - стоп-цена 
				StopPriceInPercent_NUD.DataBindings.Add("Value", BSource, "StopPriceInPercent", false, DataSourceUpdateMode.OnPropertyChanged); // цена - стоп-цена, %
				Price_NUD.DataBindings.Add("Value", BSource, "Price", false, DataSourceUpdateMode.OnPropertyChanged);	// цена исполнения - Цена
				Price_NUD.DataBindings.Add("Enabled", BSource, "GUI_PriceEnabled", false);
				MarketPriceCheckBox.DataBindings.Add("Checked", BSource, "StopUseMarketPrice", false, DataSourceUpdateMode.OnPropertyChanged);
				PriceOffsetLabel.DataBindings.Add("Text", BSource, "GUI_PriceOffsetLabel", false);
				
				// Take-Profit
				TakePrice_NUD.DataBindings.Add("Value", BSource, "TakePrice", false, DataSourceUpdateMode.OnPropertyChanged);			// цена - Тейк-профит цена
				TakePriceInPercent_NUD.DataBindings.Add("Value", BSource, "TakePriceInPercent", false, DataSourceUpdateMode.OnPropertyChanged);	// цена - Тейк-профит, в процентах
				// Index 0 of the offset and spread combos is points and index 1 is percent,
				// matching the items added in the designer.
				PriceOffsetType_CB.DataBindings.Add("SelectedIndex", BSource, "GUI_PriceOffsetType", false, DataSourceUpdateMode.OnPropertyChanged);
				SpreadType_CB.DataBindings.Add("Enabled", BSource, "GUI_SpreadEnabled", false);
				SpreadType_CB.DataBindings.Add("SelectedIndex", BSource, "GUI_SpreadType", false, DataSourceUpdateMode.OnPropertyChanged);
				// Increment and DecimalPlaces are bound before Value, so the spinner's step and
				// precision come from the model and can follow the chosen offset type.
				PriceOffset_NUD.DataBindings.Add("Increment", BSource, "GUI_Offset_Increment", false);
				PriceOffset_NUD.DataBindings.Add("DecimalPlaces", BSource, "GUI_Offset_DecimalPlaces", false);
				// Unlike the neighbouring bindings, this one uses the default update mode, so the
				// model receives the value when the control validates.
				PriceOffset_NUD.DataBindings.Add("Value", BSource, "TakePriceOffset", false);
				Spread_NUD.DataBindings.Add("Enabled", BSource, "GUI_SpreadEnabled", false);
				Spread_NUD.DataBindings.Add("Increment", BSource, "GUI_Spread_Increment", false);
				Spread_NUD.DataBindings.Add("DecimalPlaces", BSource, "GUI_Spread_DecimalPlaces", false);
				Spread_NUD.DataBindings.Add("Value", BSource, "TakeSpread", false);
				SpreadMarketCheckBox.DataBindings.Add("Checked", BSource, "MarketSpread", false, DataSourceUpdateMode.OnPropertyChanged);
				
				// Linked Order
				LinkedOrderPrice_NUD.DataBindings.Add("Value", BSource, "LinkedOrderPrice", false, DataSourceUpdateMode.OnPropertyChanged);
				LinkedOrderPriceInPercent_NUD.DataBindings.Add("Value", BSource, "LinkedOrderPricePercent", false, DataSourceUpdateMode.OnPropertyChanged);
				KillStopCheckBox.DataBindings.Add("Checked", BSource, "Kill_if_linked_order_partly_filled", false, DataSourceUpdateMode.OnPropertyChanged);
				
				// buttons
				AddButton.DataBindings.Add("Enabled", BSource, "DirectionSelected", false);
			}
			
			if (StopOrder != null)												
				// режим редактирования
				Model = new Model.StopOrderEditorModel(Security, SecurityInfo, StopOrder);
			else
				// режим создания
				Model = new Model.StopOrderEditorModel(Security, SecurityInfo);
			
			// Replaces the type-only source set in the designer with the live instance, which
			// fills every binding registered above.
			BSource.DataSource = Model;
		}
        
        /// <summary>
        /// Edit-mode entry point; note that the parameter order is the reverse of the private
        /// constructor's.
        /// </summary>
        public AddStopOrderForm(Settings_item Security, ISecurityInfo SecurityInfo, IStopOrder StopOrder)
        : this(SecurityInfo, Security, StopOrder)
		{
			AddButton.Text = "Заменить стоп-заявку";
			// In edit mode the tooltip also warns that changing the order type will withdraw the
			// order.
			WarningToolTip.SetToolTip(StopTypeWarning, "Модуль стоп-лосс активен!\nИзменение типа заявки приведёт к её снятию.");
		}
		
		public AddStopOrderForm(Settings_item Security, ISecurityInfo SecurityInfo)
		: this(SecurityInfo, Security, null)
		{}

		#endregion
		
		#region События формы		

        /// <summary>
        /// In create mode the side is chosen to reduce the position: a short position (-3) checks
        /// Buy and a long one (+3) checks Sell. A zero position leaves both buttons unchecked, so
        /// no direction is set. In edit mode the side comes from the stored order's Operation.
        /// </summary>
        private void AddStopOrderForm_Load(object sender, EventArgs e)
        {
        	IPositionInfo Position = ConnectorHelper.Connector.getPosition(S);
        	                       
        	if (!Model.OrderEditMode)
        	{
        		// режим создания новой стоп-заявки
        		
	        	if (Position.Quantity < 0)
	        	{	// отрицательная позиция
	        		BuyRadioButton.Checked = true;
	        	}
	        	else if (Position.Quantity > 0)
	        	{	// положительная позиция
	        		SellRadioButton.Checked = true;
	        	}
        	}
        	else
        	{
        		// режим редактирования ранее выставленной заявки
        		if (Model.Operation == Operation.Buy)
        			BuyRadioButton.Checked = true;
        		else 
        			SellRadioButton.Checked = true;
        	}
        }

        /// <summary>
        /// Checking one radio button unchecks the other, which fires that button's handler; there
        /// it only resets its colour, because only the checked button calls SetDirection.
        /// </summary>
        private void BuyRadioButton_CheckedChanged(object sender, EventArgs e)
        {
        	if (BuyRadioButton.Checked)
        		SetDirection(1);
        	
			if (BuyRadioButton.Checked)
			    BuyRadioButton.BackColor = Color.Lime;
			else
				BuyRadioButton.BackColor = SystemColors.Control;
        }
		
		private void SellRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (SellRadioButton.Checked)
        		SetDirection(2);
			
			if (SellRadioButton.Checked)
			    SellRadioButton.BackColor = Color.Red;
			else
				SellRadioButton.BackColor = SystemColors.Control;
		}
		
		#endregion
		
		#region Кнопки
		
		/// <summary>
		/// ResetCurrentItem makes every bound control re-read the model after Direction changes,
		/// which refreshes direction-dependent states such as the Add button's Enabled.
		/// </summary>
		private void SetDirection(int Direction)
		{
			Model.Direction = Direction;
			BSource.ResetCurrentItem();
		}
        /// <summary>
        /// If SendOrder returns false, the dialog stays open so the user can correct the values.
        /// </summary>
        private void AddButton_Click(object sender, EventArgs e)
        {
        	if (Model.SendOrder())
        	{
				Close();	        		
        	}
        }
             
        #endregion
    }
}
