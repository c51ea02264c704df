/*
 * Lets the user create an order, or edit an existing algo order, for one security. Most controls
 * are bound through BSource to an OrderEditorModel, and the parts grid is bound through
 * AlgoOrderPartBSource to the model's Parts list. The edit constructor runs the full setup of the
 * two-argument constructor first, then swaps in a model built from the existing order and locks
 * the direction and algo-type controls. Any handler that changes the model in code rather than
 * through a binding calls BSource.ResetCurrentItem so the bound controls reread their values.
 * Connector and algo-order events are routed through the form's own Invoke, which does nothing
 * once FormClosing has run; FormClosing saves the model's config and unsubscribes both handlers.
 */
using IxriLia.Components.AlgoOrders;
using IxriLia.Connector;
using IxriLia.Dialogs.Components;
using IxriLia.Dialogs.Helpers;
using IxriLia.Dialogs.Model;
using StrategyInterface;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IxriLia.Dialogs
{
    public partial class AddOrderForm : Form
    {
        /// <summary>
        /// Set before InitializeComponent. Only its Mode is read here, to turn off quantity and
        /// algo controls in Real mode.
        /// </summary>
        private Settings_item S;
        private ISecurityInfo SI;
        private OrderEditorModel Model;
        /// <summary>
        /// Both widths are captured right after InitializeComponent, before any binding can shrink
        /// the form. RightPanel_EnabledChanged uses them to collapse the form by the grid panel's
        /// width. With the designer layout that panel is 584 − 320 = 264 pixels wide.
        /// </summary>
        private int WinWidth, RightPanelWidth;
        /// <summary>
        /// Set in FormClosing and checked by both Invoke overloads so no further work is queued to
        /// a closing form.
        /// </summary>
        private bool FormIsClosing = false;

        /// <summary>
        /// Checking a radio button below fires its CheckedChanged handler. That handler colours the
        /// button and writes the direction into the model created by the chained constructor, which
        /// is then replaced further down.
        /// </summary>
        public AddOrderForm(Settings_item Security, ISecurityInfo SecurityInfo, IAlgoOrder AlgoOrder) : this(Security, SecurityInfo)
        {
            Text = $"Изменение алго-заявки ({SecurityInfo.Name})";

            if (AlgoOrder.Operation == Operation.Buy)
                BuyRadioButton.Checked = true;
            else
                SellRadioButton.Checked = true;

            DirectionGroupBox.Enabled = false;
            // The Enabled binding to DirectionSelected is removed first. Otherwise the next
            // ResetCurrentItem would push its value back and re-enable the group box.
            AlgoOrdersGroupBox.DataBindings.Clear();
            AlgoOrdersGroupBox.Enabled = false;
            LadderDirection_Label.Enabled = false;
            LadderDirection_CB.Enabled = false;
            LadderFirstLevelQuantity_NUD.Enabled = false;

            AddButton.Text = "Сохранить";

            // Pointing both binding sources at the new model makes every binding set up in the
            // chained constructor read from the edited order.
            Model = new OrderEditorModel(Security, SecurityInfo, AlgoOrder);
            BSource.DataSource = Model;
            AlgoOrderPartBSource.DataSource = Model.Parts;
        }

        /// <summary>
        /// InitializeComponent must run before any control is touched. The bindings are added while
        /// BSource still holds only a type, so nothing is pushed to the controls until the model is
        /// assigned at the end.
        /// </summary>
        public AddOrderForm(Settings_item Security, ISecurityInfo SecurityInfo)
        {
            S = Security;
            SI = SecurityInfo;

            InitializeComponent();

            WinWidth = Width;
            RightPanelWidth = RightPanel.Width;
            Text = $"{Text} ({SecurityInfo.Name})";

            // The price spinner steps by the security's price step and shows its scale, so every
            // arrow click lands on a valid price.
            PriceNumericUpDown.Increment = SecurityInfo.StepPrice;
            PriceNumericUpDown.DecimalPlaces = SecurityInfo.Scale;

            // The format is built from the scale, so a scale of 2 gives "F2" and a price of 101.5
            // is shown as 101.50.
            levelDataGridViewTextBoxColumn.DefaultCellStyle.Format = "F" + SI.Scale;
            priceDataGridViewTextBoxColumn.DefaultCellStyle.Format = "F" + SI.Scale;

            ((TextBox)PriceNumericUpDown.Controls[1]).MaxLength = 10;
            ((TextBox)QuantityNumericUpDown.Controls[1]).MaxLength = 8;
            ((TextBox)IcebergVisibleQuantityNumericUpDown.Controls[1]).MaxLength = 8;
            ((TextBox)IcebergLotsScatter_NUD.Controls[1]).MaxLength = 8;
            ((TextBox)IcebergPricesScatter_NUD.Controls[1]).MaxLength = 8;
            ((TextBox)IcebergDelay_NUD.Controls[1]).MaxLength = 5;
            ((TextBox)LadderFirstLevelQuantity_NUD.Controls[1]).MaxLength = 8;
            ((TextBox)LadderLotsMultiplier_NUD.Controls[1]).MaxLength = 5;
            ((TextBox)LadderStepValue_NUD.Controls[1]).MaxLength = 8;
            ((TextBox)LadderOrdersIndent_NUD.Controls[1]).MaxLength = 8;

            // Passing true enables formatting. OnPropertyChanged writes to the model on every
            // change, while bindings without a mode only read model flags such as the GUI_ enable
            // states.
            PriceNumericUpDown.DataBindings.Add("Value", BSource, "Price", true, DataSourceUpdateMode.OnPropertyChanged);
            PriceNumericUpDown.DataBindings.Add("Enabled", BSource, "GUI_PriceEnabled", true);
            MarketPriceCheckBox.DataBindings.Add("Checked", BSource, "UseMarketPrice", true, DataSourceUpdateMode.OnPropertyChanged);
            QuantityNumericUpDown.DataBindings.Add("Value", BSource, "Quantity", true, DataSourceUpdateMode.OnPropertyChanged);
            VolumeTextBox.DataBindings.Add("Text", BSource, "Volume", true);
            SetMaxButton.DataBindings.Add("Text", BSource, "GUI_MaxLot", true);
            SetMaxButton.DataBindings.Add("Enabled", BSource, "GUI_MaxEnabled", true);
            AddButton.DataBindings.Add("Enabled", BSource, "AddButtonEnabled", true);

            QuantityPanel.DataBindings.Add("Enabled", BSource, "DirectionSelected", true);

            RightPanel.DataBindings.Add("Enabled", BSource, "GUI_GridOrdersEnabled", true);

            AlgoOrdersGroupBox.DataBindings.Add("Enabled", BSource, "DirectionSelected", true);

            IcebergGroupBox.DataBindings.Add("Enabled", BSource, "GUI_IcebergEnabled", true);
            IcebergCheckBox.DataBindings.Add("Checked", BSource, "Iceberg", true, DataSourceUpdateMode.OnPropertyChanged);
            // Binding Maximum to Quantity keeps the visible iceberg part from exceeding the total
            // quantity.
            IcebergVisibleQuantityNumericUpDown.DataBindings.Add("Maximum", BSource, "Quantity", true);
            IcebergVisibleQuantityNumericUpDown.DataBindings.Add("Value", BSource, "IcebergVisibleQuantity", true, DataSourceUpdateMode.OnPropertyChanged);
            IcebergLotsScatter_NUD.DataBindings.Add("Value", BSource, "IcebergLotsScatter", true, DataSourceUpdateMode.OnPropertyChanged);
            IcebergPricesScatter_NUD.DataBindings.Add("Value", BSource, "IcebergPricesScatter", true, DataSourceUpdateMode.OnPropertyChanged);
            IcebergAveragePriceTextBox.DataBindings.Add("Text", BSource, "IcebergAveragePrice", true);
            IcebergDelay_NUD.DataBindings.Add("Value", BSource, "IcebergDelay", true, DataSourceUpdateMode.OnPropertyChanged);

            // The combo boxes bind SelectedIndex with formatting off, so the list position maps
            // directly to the model property. Item order in the designer therefore matters.
            LadderDirection_CB.DataBindings.Add("SelectedIndex", BSource, "LadderDirection", false, DataSourceUpdateMode.OnPropertyChanged);
            LadderInstantlyCreateOrders_CB.DataBindings.Add("Checked", BSource, "LadderInstantlyCreateOrders", true, DataSourceUpdateMode.OnPropertyChanged);
            LadderInstantlyCreateOrders_CB.DataBindings.Add("Enabled", BSource, "LadderInstantlyCreateOrdersEnabled", true, DataSourceUpdateMode.OnPropertyChanged);
            LadderGroupBox.DataBindings.Add("Enabled", BSource, "GUI_LadderEnabled", true);
            LadderCheckBox.DataBindings.Add("Checked", BSource, "Ladder", true, DataSourceUpdateMode.OnPropertyChanged);
            LadderFirstLevelQuantity_NUD.DataBindings.Add("Value", BSource, "LadderFirstLevelQuantity", true, DataSourceUpdateMode.OnPropertyChanged);
            LadderLotsMultiplierType_CB.DataBindings.Add("SelectedIndex", BSource, "LadderLotsMultiplierType", false, DataSourceUpdateMode.OnPropertyChanged);
            LadderLotsMultiplier_NUD.DataBindings.Add("Value", BSource, "LadderLotsMultiplierValue", true, DataSourceUpdateMode.OnPropertyChanged);
            LadderLotsMultiplier_NUD.DataBindings.Add("Increment", BSource, "LadderLotsMultiplierIncrement", true);
            LadderLotsMultiplier_NUD.DataBindings.Add("DecimalPlaces", BSource, "LadderLotsMultiplierPlaces", true);
            LadderStepValue_NUD.DataBindings.Add("Value", BSource, "LadderStepValue", true, DataSourceUpdateMode.OnPropertyChanged);
            LadderStepValue_NUD.DataBindings.Add("DecimalPlaces", BSource, "LadderStepPlaces", true);
            LadderStepValue_NUD.DataBindings.Add("Increment", BSource, "LadderStepIncrement", true);
            LadderStepValue_NUD.DataBindings.Add("Maximum", BSource, "LadderStepMaximum", true);
            LadderStepUnits_CB.DataBindings.Add("SelectedIndex", BSource, "LadderStepUnits", false, DataSourceUpdateMode.OnPropertyChanged);
            LadderOrdersIndent_NUD.DataBindings.Add("Value", BSource, "LadderOrdersIndentValue", true, DataSourceUpdateMode.OnPropertyChanged);
            LadderOrdersIndent_NUD.DataBindings.Add("DecimalPlaces", BSource, "LadderOrdersIndentPlaces", true);
            LadderOrdersIndent_NUD.DataBindings.Add("Increment", BSource, "LadderOrdersIndentIncrement", true);
            LadderOrdersIndent_NUD.DataBindings.Add("Minimum", BSource, "LadderOrdersIndentMinimun", true);
            LadderOrdersIndent_NUD.DataBindings.Add("Maximum", BSource, "LadderOrdersIndentMaximum", true);
            LadderOrdersIndentUnits_CB.DataBindings.Add("SelectedIndex", BSource, "LadderOrdersIndentUnits", false, DataSourceUpdateMode.OnPropertyChanged);

            // Real mode turns these controls off by direct assignment rather than binding, so
            // ResetCurrentItem does not turn them back on.
            QuantityNumericUpDown.Enabled = S.Mode != TradeMode.Real;
            IcebergCheckBox.Enabled = S.Mode != TradeMode.Real;
            LadderCheckBox.Enabled = S.Mode != TradeMode.Real;
            IcebergVisibleQuantityNumericUpDown.Enabled = S.Mode != TradeMode.Real;
            CalculateQuantityButton.Enabled = S.Mode != TradeMode.Real;

            FormHelper.SetDoubleBuffered(OrdersDGV);
            // The model is assigned only after every binding exists, so each control receives its
            // initial value at once.
            Model = new OrderEditorModel(Security, SecurityInfo);
            BSource.DataSource = Model;
            AlgoOrderPartBSource.DataSource = Model.Parts;

            // Both subscriptions are removed in AddOrderForm_FormClosing.
            ConnectorHelper.Connector.StateChanged += Connector_StateChanged;
            AlgoOrdersHelper.OnAlgoOrder += AlgoOrdersHelper_OnAlgoOrder;
        }

        /// <summary>
        ///  Алго-заявки
        /// </summary>
        private void AlgoOrdersHelper_OnAlgoOrder(object sender, AlgoOrderChangedEventArgs e)
        {
            // This is the form's own Invoke, so the lambda is queued and the handler returns at
            // once. Only events for the order being edited reach the model.
            Invoke(new Action(() =>
            {
                if (Model != null && Model.AlgoOrderEditMode && Model.AlgoOrderNumber == e.Order.OrderNum)
                {
                    Model.OnAlgoOrderChanged(e.Order);

                    // A Complete or Killed state closes the dialog, since there is nothing left to
                    // edit.
                    if (e.Order.State == OrderState.Complete || e.Order.State == OrderState.Killed)
                        Close();
                }
            }));
        }

        private void AddOrderForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The config is saved before the flag is set, and the flag before unsubscribing. After
            // this point, queued callbacks from Invoke are no longer posted.
            Model.SaveConfig();
            FormIsClosing = true;
            ConnectorHelper.Connector.StateChanged -= Connector_StateChanged;
            AlgoOrdersHelper.OnAlgoOrder -= AlgoOrdersHelper_OnAlgoOrder;
        }

        /// <summary>
        /// Потеря соединения с сервером
        /// </summary>
        private void Connector_StateChanged(object sender, global::Connector.ConnectorStateChangedEventArgs e)
        {
            // Losing the connection closes the dialog through the guarded Invoke.
            if (e.NewState == global::Connector.ConnectorState.Disconnected)
                Invoke(new Action(() => Close()));
        }

        /// <summary>
        /// Hides Control.Invoke for calls made through an AddOrderForm reference. The delegate goes
        /// to TryBeginInvoke without waiting, and is dropped once the form is closing.
        /// </summary>
        public new void Invoke(Delegate method)
        {
            if (!FormIsClosing)
                this.TryBeginInvoke(method);
        }

        public new void Invoke(Delegate method, params object[] args)
        {
            if (!FormIsClosing)
                this.TryBeginInvoke(method, args);
        }

        /// <summary>
        /// Buy passes direction code 1 to the model, and the checked button is shown on a lime
        /// background.
        /// </summary>
        private void BuyRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (BuyRadioButton.Checked)
            {
                SetDirection(1);
                BuyRadioButton.BackColor = Color.Lime;
            }
            else
            {
                // A button that loses its check is reset to the plain control colour.
                BuyRadioButton.BackColor = SystemColors.Control;
            }
        }

        /// <summary>
        /// Sell passes direction code 2 and shows red.
        /// </summary>
        private void SellRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (SellRadioButton.Checked)
            {
                SetDirection(2);
                SellRadioButton.BackColor = Color.Red;
            }
            else
            {
                SellRadioButton.BackColor = SystemColors.Control;
            }
        }

        /// <summary>Направление сделки: Направление покупки или продажи</summary>
        private void SetDirection(int Direction)
        {
            Model.Direction = Direction;
            // Direction is set in code, so the bound controls must be refreshed. Without this,
            // panels bound to DirectionSelected would stay disabled.
            BSource.ResetCurrentItem();
        }

        /// <summary>Показать/скрыть панель заявок</summary>
        private void RightPanel_EnabledChanged(object sender, EventArgs e)
        {
            // The width comes from the model flag rather than the panel's own Enabled. The form is
            // restored to its full width or narrowed by the grid panel's width.
            Width = Model.GUI_GridOrdersEnabled ? WinWidth : WinWidth - RightPanelWidth;
        }

        private void LadderCheckBox_CheckStateChanged(object sender, EventArgs e)
        {
            // The Level column is shown only for ladder orders.
            levelDataGridViewTextBoxColumn.Visible = Model.Ladder;
        }

        /// <summary>Кнопка для автоматического расчета кол-ва лотов</summary>
        private void CalculateQuantityButton_Click(object sender, EventArgs e)
        {
            // Text that does not parse as a decimal is ignored silently, and nothing is
            // recalculated.
            decimal Volume;
            if (!decimal.TryParse(VolumeTextBox.Text, out Volume))
                return;

            // The model derives the lot count from the volume. ResetCurrentItem then shows it in
            // the quantity spinner.
            Model.CalculateQuantityFromVolume(Volume);
            BSource.ResetCurrentItem();
        }

        /// <summary>Кнопка для автоматического расчета макс. кол-ва лотов</summary>
        private void SetMaxButton_Click(object sender, EventArgs e)
        {
            Model.SetMaxQuantity();
            BSource.ResetCurrentItem();
        }

        /// <summary>Отправить заявку</summary>
        private void AddButton_Click(object sender, EventArgs e)
        {
            // Closing afterwards runs FormClosing, which saves the model's config.
            Model.SendOrder();
            Close();
        }

        private void OrdersDGV_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;

            // Header clicks report a row index of −1, and the guard drops them.
            if (e.RowIndex < 0 || e.RowIndex >= dgv.Rows.Count || e.ColumnIndex < 0 || e.ColumnIndex >= dgv.Columns.Count) return;

            // Deletion needs at least two parts, so the last part can never be removed. It also
            // needs the button cell to be enabled, which DataBindingComplete sets from AllowEdit.
            if (dgv.Columns[e.ColumnIndex].Name == "DeleteButtonColumn"
            && AlgoOrderPartBSource.Count > 1
            && ((DataGridViewAdvancedButtonCell)dgv.Rows[e.RowIndex].Cells["DeleteButtonColumn"]).Enabled)
            {
                // The current position moves to the row above before the part at RowIndex is
                // removed.
                AlgoOrderPartBSource.Position = e.RowIndex - 1;
                Model.RemovePart(e.RowIndex);
            }
        }

        private void OrdersDGV_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;

            // Every cell is visited, and each button cell is enabled or disabled to match its
            // part. The grid row index is used directly as the index into Model.Parts, which the
            // grid is bound to.
            for (int Row = 0; Row < dgv.RowCount; Row++)
                for (int Column = 0; Column < dgv.ColumnCount; Column++)
                    if (dgv.Rows[Row].Cells[Column] is DataGridViewAdvancedButtonCell)
                    {
                        DataGridViewAdvancedButtonCell ButtonCell = dgv.Rows[Row].Cells[Column] as DataGridViewAdvancedButtonCell;

                        AlgoOrderPart Item = Model.Parts[Row];

                        ButtonCell.Enabled = Item.AllowEdit;
                    }
        }

        private void OrdersDGV_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;

            // The list is reached through the grid's BindingSource. A different source yields null
            // and skips formatting.
            BindingList<AlgoOrderPart> Data = (dgv?.DataSource as BindingSource)?.DataSource as BindingList<AlgoOrderPart>;

            if (Data == null || e.RowIndex < 0 || e.RowIndex > Data.Count - 1 || e.ColumnIndex < 0 || e.ColumnIndex > dgv.Columns.Count - 1)
                return;

            // Parts that cannot be edited are drawn in blue. LemonChiffon is kept as the selection
            // colour, matching the row template, so only the text colour changes.
            if (!Data[e.RowIndex].AllowEdit)
            {
                e.CellStyle.ForeColor = Color.Blue;
                e.CellStyle.SelectionForeColor = Color.Blue;
                e.CellStyle.SelectionBackColor = Color.LemonChiffon;
            }
        }

        private void OrdersDGV_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;

            BindingList<AlgoOrderPart> Data = (dgv?.DataSource as BindingSource)?.DataSource as BindingList<AlgoOrderPart>;

            if (Data == null || e.RowIndex < 0 || e.RowIndex > Data.Count - 1 || e.ColumnIndex < 0 || e.ColumnIndex > dgv.Columns.Count - 1)
                return;

            string FieldName = dgv.Columns[e.ColumnIndex].DataPropertyName;

            // Price and Level must parse as a decimal greater than 0, so "0" or "abc" is rejected.
            // Quantity must be a positive integer, so "12.5" fails the int parse. Cancelling keeps
            // the user in the cell, and other columns are not checked.
            if (FieldName == "Price" || FieldName == "Level")
            {
                decimal Value;
                if (!decimal.TryParse(e.FormattedValue.ToString(), out Value) || Value <= 0)
                {
                    e.Cancel = true;
                    return;
                }
            }
            else if (FieldName == "Quantity")
            {
                int Value;
                if (!int.TryParse(e.FormattedValue.ToString(), out Value) || Value <= 0)
                    e.Cancel = true;
            }
        }

        private void OrdersDGV_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;

            if (e.RowIndex < 0 || e.RowIndex > dgv.RowCount - 1 || e.ColumnIndex < 0 || e.ColumnIndex > dgv.Columns.Count - 1)
                return;

            // While a cell is edited, its background is set to the grid's default colour.
            dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = dgv.DefaultCellStyle.BackColor;
        }

        private void OrdersDGV_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;

            if (e.RowIndex < 0 || e.RowIndex > dgv.RowCount - 1 || e.ColumnIndex < 0 || e.ColumnIndex > dgv.Columns.Count - 1)
                return;

            // After editing, the row's striping is restored. Even rows take the default background
            // and odd rows the alternating one, so row 3 returns to WhiteSmoke from the designer
            // style.
            dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = e.RowIndex % 2 == 0 ? dgv.DefaultCellStyle.BackColor : dgv.AlternatingRowsDefaultCellStyle.BackColor;
        }
    }
}
