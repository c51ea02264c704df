/*
 * Edits the order-book window settings in a modal dialog and persists them to Settings.Default. At
 * construction a DOM_Global_Properties copy reads the stored values, and GlobalPropertiesBS binds
 * most controls to that copy. On Load, the toolbar list is filled from the owner's
 * ToolsFlowLayoutPanel into DOMTools, which the grid shows and the Up and Down buttons reorder. OK
 * and Apply both call Save, which writes the copy back and encodes the toolbar order and ticks as
 * strings. Save also stores two window flags read straight from their check boxes, copies four
 * per-instrument numbers to S when present, and finally raises OnSave. Every colour button uses
 * one shared ColorDialog and refreshes the bound sample boxes by resetting the bindings.
 */
using IxriLia.Properties;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace IxriLia.Dialogs
{
    /// <summary>
    /// This dialog edits the order-book settings and writes them to the user settings on OK or
    /// Apply.
    /// </summary>
    public class DepthOfMarketFormConfig : Form
    {
        /// <summary>
        /// This is built at field initialization, so the settings are read before
        /// InitializeComponent runs. GlobalPropertiesBS is then pointed at this instance.
        /// </summary>
        private DOM_Global_Properties Global_Properties = new DOM_Global_Properties();
        /// <summary>
        /// Rows of the toolbar grid, in display order. The list stays empty until Load copies the
        /// owner's toolbar controls into it. Up and Down reorder it in place, and
        /// GetFlowLayoutPanelState reads it in this order, so a tool's list position becomes its
        /// saved index.
        /// </summary>
        private BindingList<DOMTool> DOMTools = new BindingList<DOMTool>();

        /// <summary>
        /// May be null. Every use below checks for that.
        /// </summary>
        Settings_item S;

        /// <summary>
        /// Holds the components created with it in InitializeComponent, here the two
        /// BindingSources, so Dispose can release them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Bound to AlwaysShowOwnOrders with the default update mode.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox3;
        /// <summary>
        /// Bound to Disperse with the default update mode.
        /// </summary>
        private System.Windows.Forms.CheckBox DOMDisperseCheckBox;
        /// <summary>
        /// Bound to BuyOnTop with OnPropertyChanged, so each click reaches the working copy at
        /// once.
        /// </summary>
        private System.Windows.Forms.CheckBox DOM_BuyOnTopCheckBox;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Checked means ViewMode 1. It has no data binding and is set once in the constructor; its
        /// CheckedChanged handler writes the copy.
        /// </summary>
        private System.Windows.Forms.RadioButton DOM_ViewTypeRadioButton2;
        /// <summary>
        /// Checked means ViewMode 0, written by its CheckedChanged handler.
        /// </summary>
        private System.Windows.Forms.RadioButton DOM_ViewTypeRadioButton1;
        /// <summary>
        /// Closes through DialogResult.Cancel with no handler of its own, so nothing after the last
        /// Apply reaches the settings or S.
        /// </summary>
        private System.Windows.Forms.Button Cancel;
        /// <summary>
        /// OK button: runs Save, then closes the form.
        /// </summary>
        private System.Windows.Forms.Button SaveButton;
        /// <summary>
        /// Declared in InitializeComponent against the DOM_Global_Properties type. The constructor
        /// swaps in the instance, and every control bound through this source then reads and writes
        /// that working copy rather than the settings.
        /// </summary>
        private System.Windows.Forms.BindingSource GlobalPropertiesBS;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// One dialog serves every colour button. Each handler seeds its Color before showing it,
        /// so the previous pick never carries over to another property.
        /// </summary>
        private System.Windows.Forms.ColorDialog DOMColorDialog;
        private System.Windows.Forms.Button BuyBackgroundColorButton;
        /// <summary>
        /// Read-only sample whose BackColor and ForeColor are bound to the buy colours, so it
        /// previews both at once. The other sample boxes follow the same scheme for their own pair.
        /// </summary>
        private System.Windows.Forms.TextBox BuyBGExample;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button SellBackgroundColorButton;
        private System.Windows.Forms.TextBox SellBGExample;
        private System.Windows.Forms.Button SellTextColorButton;
        private System.Windows.Forms.Button BuyTextColorButton;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Bound to RowsNum. Its arrows step by 2 from the current value.
        /// </summary>
        private System.Windows.Forms.NumericUpDown DOMRows_NUD;
        private System.Windows.Forms.NumericUpDown RowsHeight_NUD;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button SpreadTextColorButton;
        private System.Windows.Forms.Button SpreadBackColorButton;
        private System.Windows.Forms.TextBox SpreadColorExample;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button GridColorButton;
        /// <summary>
        /// Only its BackColor is bound, to GridColor. It has no sample text, unlike the other
        /// preview boxes.
        /// </summary>
        private System.Windows.Forms.TextBox GrigColorExampleTextBox;
        private System.Windows.Forms.Button UpButton;
        private System.Windows.Forms.Button DownButton;
        /// <summary>
        /// Columns are fixed in InitializeComponent with AutoGenerateColumns off, and each is tied
        /// by DataPropertyName to a DOMTool property. Renaming IsChecked, ButtonImg or Name in
        /// DOMTool would leave those columns empty.
        /// </summary>
        private System.Windows.Forms.DataGridView ToolsDataGridView;
        /// <summary>
        /// Its Position is the selected row that Up, Down and the SelectionChanged handler read. It
        /// is -1 while the list is empty.
        /// </summary>
        private System.Windows.Forms.BindingSource DOMToolsBSource;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isCheckedDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewImageColumn ButtonImg;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// DropDownList style, so SelectedIndex is one of the four items or -1. It is bound to
        /// FlowLayoutPanelPosition in the constructor, not in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.ComboBox ToolsPanelPositionComboBox;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Apply saves like OK but keeps the dialog open, so Save can run several times in one
        /// session.
        /// </summary>
        private System.Windows.Forms.Button AppyButton;
        /// <summary>
        /// Bound to FlowLayoutPanelShowLabels with OnPropertyChanged.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Button LargeBuyOrderTextColorButton;
        private System.Windows.Forms.Button LargeBuyOrderBackColorButton;
        private System.Windows.Forms.TextBox LargeBuyOrderColorExample;
        private System.Windows.Forms.Button AverageWeightedPriceTextColorButton;
        private System.Windows.Forms.Button AverageWeightedPriceBackColorButton;
        private System.Windows.Forms.TextBox AverageWeightedPriceExampleColor;
        private System.Windows.Forms.Button AveragePositionPriceTextColorButton;
        private System.Windows.Forms.Button AveragePositionPriceBackColorButton;
        private System.Windows.Forms.TextBox AveragePositionPriceExampleColor;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        /// <summary>
        /// FrontRunIndentNUD, TakeSpreadIndentNUD, LargeOrderNUD and OrderOffsetNUD have no data
        /// bindings. The constructor fills them from S, and Save copies them back to S.
        /// </summary>
        private System.Windows.Forms.NumericUpDown FrontRunIndentNUD;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown TakeSpreadIndentNUD;
        private System.Windows.Forms.NumericUpDown LargeOrderNUD;
        private System.Windows.Forms.NumericUpDown OrderOffsetNUD;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown FontSize_NUD;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.CheckBox AveragePositionPriceBold;
        private System.Windows.Forms.CheckBox AverageWeightedPriceBold;
        /// <summary>
        /// Bound to ShowGrid with OnPropertyChanged.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox11;
        private System.Windows.Forms.CheckBox MarkAveragePositionPrice;
        private System.Windows.Forms.CheckBox MarkAverageWeightedPrice;
        /// <summary>
        /// Bound to MarkLargeOrders with OnPropertyChanged.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox7;
        private System.Windows.Forms.CheckBox LargeOrderBold;
        private System.Windows.Forms.Button LargeSellOrderTextColorButton;
        private System.Windows.Forms.Button LargeSellOrderBackColorButton;
        private System.Windows.Forms.TextBox LargeSellOrderColorExample;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Bound one way to Settings.Default.DOMOnTop with DataSourceUpdateMode.Never, so ticking
        /// it changes nothing until Save reads Checked.
        /// </summary>
        private System.Windows.Forms.CheckBox OnTopCheckBox;
        /// <summary>
        /// The same one-way binding, to DOMSeparateWindow. Its CheckStateChanged handler toggles
        /// OnTopCheckBox.Enabled.
        /// </summary>
        private System.Windows.Forms.CheckBox SeparateWindowCheckBox;

        /// <summary>
        /// This is a working copy of the order-book settings. The dialog's controls edit it, and
        /// Settings.Default is touched only by Save. Closing without saving drops the edits.
        /// </summary>
        public class DOM_Global_Properties
        {
            //----------------------- Режим отображения стакана -------------------------------

            //0 - режим отображения стакана 1
            //1 - режим отображения стакана 2
            public int ViewMode { get; set; }

            //Кнопка заявки на покупку сверху?
            public bool BuyOnTop { get; set; }

            //----------------------- Внешний вид -------------------------------------------------
            public Color BuyBackColor { get; set; }
            /// <summary>
            /// These colour properties, like BuyBackColor above, each pair with a setting of the
            /// same name with a DOM prefix. The constructor reads them and Save compares them. They
            /// change only through the colour button handlers, and the sample boxes display them.
            /// </summary>
            public Color SellBackColor { get; set; }

            public Color BuyTextColor { get; set; }
            public Color SellTextColor { get; set; }

            public Color SpreadBackColor { get; set; }
            public Color SpreadTextColor { get; set; }

            /// <summary>
            /// The three Mark flags are bound to check boxes that update on every click
            /// (OnPropertyChanged), independently of the colours beside them.
            /// </summary>
            public bool MarkLargeOrders { get; set; }

            public Color LargeBuyOrderBackColor { get; set; }
            public Color LargeBuyOrderTextColor { get; set; }
            public Color LargeSellOrderBackColor { get; set; }
            public Color LargeSellOrderTextColor { get; set; }
            /// <summary>
            /// Bound to a check box drawn as a toggle button (Appearance.Button), as are the other
            /// two Bold flags.
            /// </summary>
            public bool LargeOrderBold { get; set; }

            public bool MarkAverageWeightedPrice { get; set; }
            public Color AverageWeightedPriceBackColor { get; set; }
            public Color AverageWeightedPriceTextColor { get; set; }
            public bool AverageWeightedPriceBold { get; set; }

            public bool MarkAveragePositionPrice { get; set; }
            public Color AveragePositionPriceBackColor { get; set; }
            public Color AveragePositionPriceTextColor { get; set; }
            public bool AveragePositionPriceBold { get; set; }

            /// <summary>
            /// ShowGrid follows the grid check box, and GridColor is previewed by
            /// GrigColorExampleTextBox.
            /// </summary>
            public bool ShowGrid { get; set; }
            public Color GridColor { get; set; }
            /// <summary>
            /// The font size is a float bound to a decimal NumericUpDown that allows 6 to 72.
            /// Formatting on the binding converts between the two types.
            /// </summary>
            public float FontSize { get; set; }
            /// <summary>
            /// Declared decimal so no conversion is needed in the NumericUpDown binding. The stored
            /// settings are integers, which widen to decimal implicitly in the constructor.
            /// </summary>
            public decimal RowsNum { get; set; }
            public decimal RowsHeight { get; set; }

            public bool Disperse { get; set; }

            public bool AlwaysShowOwnOrders { get; set; }

            /// <summary>
            /// This is an index from 0 to 3 matching the items of the position combo box.
            /// </summary>
            public int FlowLayoutPanelPosition { get; set; }

            /// <summary>
            /// Follows checkBox1, under the toolbar list.
            /// </summary>
            public bool FlowLayoutPanelShowLabels { get; set; }


            /// <summary>
            /// The values are read once, when the dialog is created. Later changes to the settings
            /// made elsewhere are not picked up.
            /// </summary>
            public DOM_Global_Properties()
            {
                // Every property assigned here must also be compared and written in Save, or edits
                // to it are dropped without notice. A new setting needs a line in both places.
                ViewMode = Settings.Default.DOMViewMode;
                BuyOnTop = Settings.Default.DOMBuyOnTop;
                BuyBackColor = Settings.Default.DOMBuyBackColor;
                SellBackColor = Settings.Default.DOMSellBackColor;
                BuyTextColor = Settings.Default.DOMBuyTextColor;
                SellTextColor = Settings.Default.DOMSellTextColor;
                SpreadBackColor = Settings.Default.DOMSpreadBackColor;
                SpreadTextColor = Settings.Default.DOMSpreadTextColor;
                MarkLargeOrders = Settings.Default.DOMMarkLargeOrders;
                LargeBuyOrderBackColor = Settings.Default.DOMLargeBuyOrderBackColor;
                LargeBuyOrderTextColor = Settings.Default.DOMLargeBuyOrderTextColor;
                LargeSellOrderBackColor = Settings.Default.DOMLargeSellOrderBackColor;
                LargeSellOrderTextColor = Settings.Default.DOMLargeSellOrderTextColor;
                LargeOrderBold = Settings.Default.DOMLargeOrderBold;
                MarkAverageWeightedPrice = Settings.Default.DOMMarkAverageWeightedPrice;
                AverageWeightedPriceBackColor = Settings.Default.DOMAverageWeightedPriceBackColor;
                AverageWeightedPriceTextColor = Settings.Default.DOMAverageWeightedPriceTextColor;
                AverageWeightedPriceBold = Settings.Default.DOMAverageWeightedPriceBold;
                MarkAveragePositionPrice = Settings.Default.DOMMarkAveragePositionPrice;
                AveragePositionPriceBackColor = Settings.Default.DOMAveragePositionPriceBackColor;
                AveragePositionPriceTextColor = Settings.Default.DOMAveragePositionPriceTextColor;
                AveragePositionPriceBold = Settings.Default.DOMAveragePositionPriceBold;
                ShowGrid = Settings.Default.DOMShowGrid;
                GridColor = Settings.Default.DOMGridColor;
                // After Save has replaced the font once, that unit is Pixel, so later dialogs show
                // a pixel size.
                FontSize = Settings.Default.DOMFont.Size;
                RowsNum = Settings.Default.DOMRowsNum;
                RowsHeight = Settings.Default.DOMRowsHeight;
                Disperse = Settings.Default.DOMDisperse;
                AlwaysShowOwnOrders = Settings.Default.DOMAlwaysShowOwnOrders;
                // The stored value is a DockStyle, but the combo box needs an index.
                FlowLayoutPanelPosition = DockStyleToIndex(Settings.Default.DOMFlowLayoutPanelPosition);
                FlowLayoutPanelShowLabels = Settings.Default.DOMFlowLayoutPanelShowLabels;
            }

            /// <summary>
            /// Called from the dialog's Save on both OK and Apply. It leaves this object unchanged,
            /// so a second Apply compares the same values again and finds no differences.
            /// </summary>
            public void Save()
            {
                // Each setting is assigned only when it differs from the stored value. The final
                // Save still runs when nothing changed.
                if (this.ViewMode != Properties.Settings.Default.DOMViewMode)
                {
                    // A change of view mode discards the saved column state by replacing it with
                    // an empty collection, not null, so the order-book window starts that mode
                    // without a stored column layout.
                    Properties.Settings.Default.WinDOMColumnsState = new System.Collections.Specialized.StringCollection();
                    // Set after the column state is cleared. Both are persisted together by the
                    // Save call at the end of this method.
                    Properties.Settings.Default.DOMViewMode = this.ViewMode;
                }


                if (Properties.Settings.Default.DOMBuyOnTop != this.BuyOnTop)
                {
                    Properties.Settings.Default.DOMBuyOnTop = this.BuyOnTop;
                }

                // Color's != compares the name and known-colour state as well as the ARGB value. A
                // colour with the same ARGB but a different name or state therefore counts as
                // changed and is written.
                if (Properties.Settings.Default.DOMBuyBackColor != this.BuyBackColor)
                {
                    Properties.Settings.Default.DOMBuyBackColor = this.BuyBackColor;
                }

                if (Properties.Settings.Default.DOMSellBackColor != this.SellBackColor)
                {
                    Properties.Settings.Default.DOMSellBackColor = this.SellBackColor;
                }

                if (Properties.Settings.Default.DOMBuyTextColor != this.BuyTextColor)
                {
                    Properties.Settings.Default.DOMBuyTextColor = this.BuyTextColor;
                }

                if (Properties.Settings.Default.DOMSellTextColor != this.SellTextColor)
                {
                    Properties.Settings.Default.DOMSellTextColor = this.SellTextColor;
                }

                if (Properties.Settings.Default.DOMSpreadBackColor != this.SpreadBackColor)
                {
                    Properties.Settings.Default.DOMSpreadBackColor = this.SpreadBackColor;
                }

                if (Properties.Settings.Default.DOMSpreadTextColor != this.SpreadTextColor)
                {
                    Properties.Settings.Default.DOMSpreadTextColor = this.SpreadTextColor;
                }

                if (Properties.Settings.Default.DOMMarkLargeOrders != this.MarkLargeOrders)
                {
                    Properties.Settings.Default.DOMMarkLargeOrders = this.MarkLargeOrders;
                }

                if (Properties.Settings.Default.DOMLargeBuyOrderBackColor != this.LargeBuyOrderBackColor)
                {
                    Properties.Settings.Default.DOMLargeBuyOrderBackColor = this.LargeBuyOrderBackColor;
                }

                if (Properties.Settings.Default.DOMLargeBuyOrderTextColor != this.LargeBuyOrderTextColor)
                {
                    Properties.Settings.Default.DOMLargeBuyOrderTextColor = this.LargeBuyOrderTextColor;
                }

                if (Properties.Settings.Default.DOMLargeSellOrderBackColor != this.LargeSellOrderBackColor)
                {
                    Properties.Settings.Default.DOMLargeSellOrderBackColor = this.LargeSellOrderBackColor;
                }

                if (Properties.Settings.Default.DOMLargeSellOrderTextColor != this.LargeSellOrderTextColor)
                {
                    Properties.Settings.Default.DOMLargeSellOrderTextColor = this.LargeSellOrderTextColor;
                }

                if (Properties.Settings.Default.DOMLargeOrderBold != this.LargeOrderBold)
                {
                    Properties.Settings.Default.DOMLargeOrderBold = this.LargeOrderBold;
                }

                if (Properties.Settings.Default.DOMMarkAverageWeightedPrice != this.MarkAverageWeightedPrice)
                {
                    Properties.Settings.Default.DOMMarkAverageWeightedPrice = this.MarkAverageWeightedPrice;
                }

                if (Properties.Settings.Default.DOMAverageWeightedPriceBackColor != this.AverageWeightedPriceBackColor)
                {
                    Properties.Settings.Default.DOMAverageWeightedPriceBackColor = this.AverageWeightedPriceBackColor;
                }

                if (Properties.Settings.Default.DOMAverageWeightedPriceTextColor != this.AverageWeightedPriceTextColor)
                {
                    Properties.Settings.Default.DOMAverageWeightedPriceTextColor = this.AverageWeightedPriceTextColor;
                }

                if (Properties.Settings.Default.DOMAverageWeightedPriceBold != this.AverageWeightedPriceBold)
                {
                    Properties.Settings.Default.DOMAverageWeightedPriceBold = this.AverageWeightedPriceBold;
                }

                if (Properties.Settings.Default.DOMMarkAveragePositionPrice != this.MarkAveragePositionPrice)
                {
                    Properties.Settings.Default.DOMMarkAveragePositionPrice = this.MarkAveragePositionPrice;
                }

                if (Properties.Settings.Default.DOMAveragePositionPriceBackColor != this.AveragePositionPriceBackColor)
                {
                    Properties.Settings.Default.DOMAveragePositionPriceBackColor = this.AveragePositionPriceBackColor;
                }

                if (Properties.Settings.Default.DOMAveragePositionPriceTextColor != this.AveragePositionPriceTextColor)
                {
                    Properties.Settings.Default.DOMAveragePositionPriceTextColor = this.AveragePositionPriceTextColor;
                }

                if (Properties.Settings.Default.DOMAveragePositionPriceBold != this.AveragePositionPriceBold)
                {
                    Properties.Settings.Default.DOMAveragePositionPriceBold = this.AveragePositionPriceBold;
                }

                if (Properties.Settings.Default.DOMShowGrid != this.ShowGrid)
                {
                    Properties.Settings.Default.DOMShowGrid = this.ShowGrid;
                }

                if (Properties.Settings.Default.DOMGridColor != this.GridColor)
                {
                    Properties.Settings.Default.DOMGridColor = this.GridColor;
                }

                // Both sides are floats compared exactly. For example, a stored 8-pixel font and a
                // dialog value of 8 give no change, while 9 builds a new 9-pixel font.
                if (Properties.Settings.Default.DOMFont.Size != this.FontSize)
                {
                    // Font size cannot be changed in place, so a new Font is built. It keeps the
                    // family, takes the Pixel unit and falls back to the regular style. The
                    // comparison above reads Size in the stored font's own unit.
                    Properties.Settings.Default.DOMFont = new Font(Properties.Settings.Default.DOMFont.FontFamily, this.FontSize, GraphicsUnit.Pixel);
                }

                // RowsNum is a decimal so that it binds to NumericUpDown.Value. The cast drops any
                // fraction, and the control only allows whole numbers from 2 to 500.
                if (Properties.Settings.Default.DOMRowsNum != (int)this.RowsNum)
                {
                    Properties.Settings.Default.DOMRowsNum = (int)this.RowsNum;
                }

                // The same cast applies to row height, which the control limits to 8 to 30.
                if (Properties.Settings.Default.DOMRowsHeight != (int)this.RowsHeight)
                {
                    Properties.Settings.Default.DOMRowsHeight = (int)this.RowsHeight;
                }

                // These two come from check boxes bound with the default OnValidation mode. The
                // value reaches this object when focus leaves the box, as it does when a button is
                // clicked.
                if (Properties.Settings.Default.DOMDisperse != Disperse)
                {
                    Properties.Settings.Default.DOMDisperse = Disperse;
                }

                if (Properties.Settings.Default.DOMAlwaysShowOwnOrders != AlwaysShowOwnOrders)
                {
                    Properties.Settings.Default.DOMAlwaysShowOwnOrders = AlwaysShowOwnOrders;
                }

                // The index from the combo box is turned back into a DockStyle before it is
                // compared and stored.
                if (Properties.Settings.Default.DOMFlowLayoutPanelPosition != IndexToDockStyle(FlowLayoutPanelPosition))
                {
                    // IndexToDockStyle has no side effects, so both calls give the same DockStyle.
                    // For example, index 2 gives DockStyle.Left.
                    Properties.Settings.Default.DOMFlowLayoutPanelPosition = IndexToDockStyle(FlowLayoutPanelPosition);
                }

                if (Properties.Settings.Default.DOMFlowLayoutPanelShowLabels != FlowLayoutPanelShowLabels)
                {
                    Properties.Settings.Default.DOMFlowLayoutPanelShowLabels = FlowLayoutPanelShowLabels;
                }

                // This persists every setting assigned above, plus any other pending change in
                // Settings.Default.
                Properties.Settings.Default.Save();

            }

            /// <summary>
            /// Any dock style other than the four listed maps to index 0, bottom.
            /// </summary>
            private int DockStyleToIndex(DockStyle Dock)
            {
                int index = 0;

                // Must stay the inverse of IndexToDockStyle. For example, DockStyle.Left gives 2,
                // which selects the third combo box item.
                switch (Dock)
                {
                    case (DockStyle.Bottom):
                        index = 0;
                        break;
                    case (DockStyle.Top):
                        index = 1;
                        break;
                    case (DockStyle.Left):
                        index = 2;
                        break;
                    case (DockStyle.Right):
                        index = 3;
                        break;
                }

                return index;
            }

            /// <summary>
            /// Any index outside 0 to 3, including -1 for no selection, maps to DockStyle.Bottom.
            /// </summary>
            private DockStyle IndexToDockStyle(int index)
            {
                DockStyle result = DockStyle.Bottom;

                // This order is the contract with the combo box: 0 Bottom, 1 Top, 2 Left, 3 Right.
                // Reordering the items without changing both switches would store the wrong side.
                switch (index)
                {
                    case (0):
                        result = DockStyle.Bottom;
                        break;
                    case (1):
                        result = DockStyle.Top;
                        break;
                    case (2):
                        result = DockStyle.Left;
                        break;
                    case (3):
                        result = DockStyle.Right;
                        break;
                }

                return result;
            }
        }

        /// <summary>
        /// This is one row of the toolbar list. PropertyName holds the control name, written to the
        /// saved layout. Name is the label shown in the grid.
        /// </summary>
        public class DOMTool
        {
            /// <summary>
            /// Starts as the toolbar control's Visible flag and is edited through the grid's check
            /// box column. Only this flag and the row order reach the saved layout.
            /// </summary>
            public bool IsChecked { get; set; }

            /// <summary>
            /// Taken from the control's AccessibleName, which can be unset. The grid then shows an
            /// empty cell.
            /// </summary>
            public string Name { get; set; }

            public string PropertyName { get; set; }

            public Image ButtonImg { get; set; }

            /// <summary>
            /// Parameter order is PropertyName, Name, IsChecked, image, matching the call in Load.
            /// </summary>
            public DOMTool(string PropertyName, string Name, bool IsChecked, Image ButtonImg)
            {
                this.PropertyName = PropertyName;
                this.IsChecked = IsChecked;
                this.Name = Name;
                this.ButtonImg = ButtonImg;
            }
        }



        /// <summary>
        /// Raised after every successful save, from both OK and Apply.
        /// </summary>
        public event EventHandler<EventArgs> OnSave;

        /// <summary>
        /// S is kept for Save and for loading the four per-instrument values. Passing null edits
        /// only the global and window settings.
        /// </summary>
        public DepthOfMarketFormConfig(Settings_item S)
        {
            this.S = S;

            // Must run before GlobalPropertiesBS or any control is touched. Global_Properties
            // already exists here because field initializers run before the constructor body.
            InitializeComponent();

            // Swapping the type for the instance makes every binding push the loaded values into
            // its control. Before this, the controls show their InitializeComponent defaults, such
            // as 15 for row height.
            GlobalPropertiesBS.DataSource = Global_Properties;

            


            // Setting Checked raises CheckedChanged, which writes the same ViewMode back.
            DOM_ViewTypeRadioButton2.Checked = (Global_Properties.ViewMode == 1);

            // ColorDialog custom colours are Win32 COLORREF values laid out as 0x00BBGGRR, so the
            // lowest byte is red, not blue.
            DOMColorDialog.CustomColors = new int[] { unchecked(0x00DDFFDD), unchecked(0x00D5D5FF), unchecked(0x00CDFAFF) };


            // The list is still empty here. Rows appear as Load adds to it, because BindingList
            // notifies the source of each addition.
            DOMToolsBSource.DataSource = DOMTools;

            // This binding is added in code with OnPropertyChanged, so a new selection reaches
            // FlowLayoutPanelPosition at once. Items 0 to 3 are bottom, top, left and right, in
            // the order IndexToDockStyle expects.
            ToolsPanelPositionComboBox.DataBindings.Add("SelectedIndex", GlobalPropertiesBS, "FlowLayoutPanelPosition", false, DataSourceUpdateMode.OnPropertyChanged);

            ((TextBox)(DOMRows_NUD.Controls[1])).MaxLength = 3;
            ((TextBox)(RowsHeight_NUD.Controls[1])).MaxLength = 2;
            ((TextBox)(FontSize_NUD.Controls[1])).MaxLength = 2;
            ((TextBox)(LargeOrderNUD.Controls[1])).MaxLength = 10;
            ((TextBox)(OrderOffsetNUD.Controls[1])).MaxLength = 8;
            ((TextBox)(TakeSpreadIndentNUD.Controls[1])).MaxLength = 8;
            ((TextBox)(FrontRunIndentNUD.Controls[1])).MaxLength = 8;

            // The four per-instrument values are loaded only when S is given. Otherwise they keep
            // the value 1 set in the designer and are never written back. Assigning Value throws
            // ArgumentOutOfRangeException when a stored number lies outside the control's range.
            // That range is 1 to 1,000,000,000 for the large order and -1,000,000 to 1,000,000 for
            // the three offsets.
            if (S!=null)
            {
                LargeOrderNUD.Value = S.DOMLargeOrder;
                OrderOffsetNUD.Value = S.DOMOrderOffset;
                TakeSpreadIndentNUD.Value = S.DOMTakeSpreadIndent;
                FrontRunIndentNUD.Value = S.DOMFrontRunIndent;
            }

        }

        /// <summary>
        /// Runs on first show, after the constructor, so Owner has been set by then.
        /// </summary>
        private void DepthOfMarketFormConfig_Load(object sender, EventArgs e)
        {
            // The dialog must be shown with a DepthOfMarketForm as Owner, or the cast yields null
            // and this loop throws. The rows follow the toolbar's current control order. The label
            // comes from AccessibleName and the tick from Visible. Controls that are not buttons
            // get the empty_16 image.
            foreach (Control Control in (Owner as DepthOfMarketForm).ToolsFlowLayoutPanel.Controls)
            {
                // Each control becomes one row, and its Name is kept as PropertyName, which is
                // what GetFlowLayoutPanelState writes.
                DOMTools.Add(
                    new DOMTool(
                        Control.Name,
                        Control.AccessibleName,
                        Control.Visible,
                       (Control is Button)?(Control as Button).Image: Resources.empty_16
                        )
                );
            }

            // This is called by hand once the rows are in place, so the Up and Down buttons start
            // in the right state before any selection event.
            ToolsDataGridView_SelectionChanged(this, EventArgs.Empty);
        }

   

        /// <summary>
        /// OK saves and closes. Apply saves and leaves the dialog open, while Cancel closes through
        /// its DialogResult without saving.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            // Save runs first, so an exception from it propagates before Close and leaves the
            // dialog open.
            Save();
            this.Close();
        }

        /// <summary>
        /// Each press persists and raises OnSave again, even when nothing changed.
        /// </summary>
        private void AppyButton_Click(object sender, EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// The global properties go first, and their Save already persists the settings once. The
        /// toolbar layout and window flags follow, and then a second Save stores them. The
        /// per-instrument values go to S after that and are not persisted by this method. OnSave is
        /// raised last, so handlers see every value already written.
        /// </summary>
        private void Save()
        {
            Global_Properties.Save();

            // Built from the grid's current order and ticks, not from the owner's toolbar, so
            // reordering and unticking in the grid take effect only here.
            StringCollection FlowLayoutPanelState = GetFlowLayoutPanelState();

            // The layout is assigned only when the order or ticks differ from what is stored.
            if (!CompareTwoStringcollection(Properties.Settings.Default.DOMFlowLayoutPanelState, FlowLayoutPanelState))
            {
                // For example, moving the first tool down swaps the names in the first two entries
                // while their 00 and 01 prefixes stay. The lists then differ, and the new one is
                // stored.
                Properties.Settings.Default.DOMFlowLayoutPanelState = FlowLayoutPanelState;
            }

            // These two check boxes are bound with DataSourceUpdateMode.Never, so their settings
            // change only here, on OK or Apply.
            if (Properties.Settings.Default.DOMSeparateWindow != SeparateWindowCheckBox.Checked)
            {
                Properties.Settings.Default.DOMSeparateWindow = SeparateWindowCheckBox.Checked;
            }

            if (Properties.Settings.Default.DOMOnTop != OnTopCheckBox.Checked)
            {
                Properties.Settings.Default.DOMOnTop = OnTopCheckBox.Checked;   
            }

            Properties.Settings.Default.Save();

            if (S != null)
            {
                // The casts drop any fraction. These controls allow whole numbers only.
                S.DOMLargeOrder = (int)LargeOrderNUD.Value;
                S.DOMOrderOffset = (int)OrderOffsetNUD.Value;
                S.DOMTakeSpreadIndent = (int)TakeSpreadIndentNUD.Value;
                S.DOMFrontRunIndent = (int)FrontRunIndentNUD.Value;
            }

            // The null-conditional call lets the dialog work with no subscribers.
            OnSave?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The comparison is ordered and ordinal. Null on either side, even on both, counts as
        /// different. So a stored null is always replaced with the current list.
        /// </summary>
        private bool CompareTwoStringcollection(StringCollection collection1, StringCollection collection2)
        {
            // For example, stored ["00,a,True"] against built ["00,a,True","01,b,False"] fails the
            // count check and returns false at once.
            if (collection1 == null || collection2 == null || (collection1.Count != collection2.Count)) return false;


            for (int i=0;i<collection1.Count;i++)
            {
                if (collection1[i] != collection2[i]) return false;
            }


            return true;
        }


        /// <summary>
        /// Only the button being checked writes ViewMode. The one being unchecked does nothing.
        /// </summary>
        private void DOM_ViewTypeRadioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // Writes the copy directly, since the radio buttons have no data bindings.
            if (DOM_ViewTypeRadioButton1.Checked) Global_Properties.ViewMode = 0;
        }

        private void DOM_ViewTypeRadioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (DOM_ViewTypeRadioButton2.Checked) Global_Properties.ViewMode = 1;
        }
        

        /// <summary>
        /// Each entry is "index,PropertyName,IsChecked", with the index padded to two digits and
        /// the flag written as True or False. The third tool, if ticked, gives
        /// "02,&lt;PropertyName&gt;,True". An index of 100 or more takes three digits.
        /// </summary>
        public StringCollection GetFlowLayoutPanelState()
        {
            StringCollection Result = new StringCollection();

            // Post-increment gives the first tool 00, so indexes run from 00 to Count minus 1.
            int index = 0;

            foreach (DOMTool Tool in DOMTools)
            {
                Result.Add(string.Format("{0},{1},{2}", (index++).ToString("D2"), Tool.PropertyName, Tool.IsChecked));
            }

            return Result;
        }

        /// <summary>
        /// The item is swapped with its neighbour in the bound list, and Position then follows it
        /// so the same tool stays selected. The first row does not move.
        /// </summary>
        private void UpButton_Click(object sender, EventArgs e)
        {
            // Position is -1 for an empty list, so the guard below also covers that case.
            int CurrentIndex = DOMToolsBSource.Position;

            if (CurrentIndex > 0)
            {
                // Assigning through the BindingList indexer raises an item-changed notification
                // for each slot, which redraws both rows.
                DOMTool Temp = DOMTools[CurrentIndex];
                DOMTools[CurrentIndex] = DOMTools[CurrentIndex - 1];
                DOMTools[CurrentIndex - 1] = Temp;

                // Without moving Position, the highlight would stay on the old index and show the
                // neighbour that just moved into it.
                DOMToolsBSource.Position = CurrentIndex - 1;
            }
        }

        /// <summary>
        /// This mirrors UpButton_Click. The last row does not move.
        /// </summary>
        private void DownButton_Click(object sender, EventArgs e)
        {
            int CurrentIndex = DOMToolsBSource.Position;
            // With an empty list, Position is -1 and Count minus 1 is -1, so the guard fails and
            // nothing moves.
            if (CurrentIndex < DOMTools.Count - 1)
            {
                DOMTool Temp = DOMTools[CurrentIndex];
                DOMTools[CurrentIndex] = DOMTools[CurrentIndex + 1];
                DOMTools[CurrentIndex + 1] = Temp;

                DOMToolsBSource.Position = CurrentIndex + 1;
            }
        }

        /// <summary>
        /// With an empty list Position is -1, which disables both buttons. Up stays off on the
        /// first row and Down on the last.
        /// </summary>
        private void ToolsDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            UpButton.Enabled = (DOMToolsBSource.Position > 0);
            // For example, with three rows and Position 2, Down is off and Up is on. With one row,
            // both are off.
            DownButton.Enabled = (DOMToolsBSource.Position < DOMToolsBSource.Count - 1);
        }

        /// <summary>
        /// Stay-on-top can be changed only while the separate-window box is ticked.
        /// </summary>
        private void SeparateWindowCheckBox_CheckStateChanged(object sender, EventArgs e)
        {
            // OnTopCheckBox keeps its Checked value while disabled, and Save still writes it.
            OnTopCheckBox.Enabled = SeparateWindowCheckBox.Checked;
        }

        // обработчики выбора цвета

        private void BuyBackgroundColorButton_Click(object sender, EventArgs e)
        {
            // Every colour handler follows the same steps. It seeds the dialog with the current
            // colour and writes back only on OK. DOM_Global_Properties raises no change events, so
            // ResetBindings is what refreshes the bound sample boxes (Mono's ResetCurrentItem doesn't).
            DOMColorDialog.Color = Global_Properties.BuyBackColor;

            // The dialog is modal, so the handler waits here until the colour dialog closes.
            if (DOMColorDialog.ShowDialog() == DialogResult.OK)
            {
                Global_Properties.BuyBackColor = DOMColorDialog.Color;
                // Passing false tells the source that only values changed, not the property list,
                // and all bound controls re-read the copy.
                GlobalPropertiesBS.ResetBindings(false);
            }
        }

        /// <summary>
        /// The remaining colour handlers repeat the steps of BuyBackgroundColorButton_Click, each
        /// for its own property.
        /// </summary>
        private void SellBackgroundColorButton_Click(object sender, EventArgs e)
        {
            DOMColorDialog.Color = Global_Properties.SellBackColor;

            if (DOMColorDialog.ShowDialog() == DialogResult.OK)
            {
                Global_Properties.SellBackColor = DOMColorDialog.Color;
                GlobalPropertiesBS.ResetBindings(false);
            }
        }

        private void BuyTextColorButton_Click(object sender, EventArgs e)
        {
            DOMColorDialog.Color = Global_Properties.BuyTextColor;

            if (DOMColorDialog.ShowDialog() == DialogResult.OK)
            {
                Global_Properties.BuyTextColor = DOMColorDialog.Color;
                GlobalPropertiesBS.ResetBindings(false);
            }
        }

        private void SellTextColorButton_Click(object sender, EventArgs e)
        {
            DOMColorDialog.Color = Global_Properties.SellTextColor;

            if (DOMColorDialog.ShowDialog() == DialogResult.OK)
            {
                Global_Properties.SellTextColor = DOMColorDialog.Color;
                GlobalPropertiesBS.ResetBindings(false);
            }
        }

        private void SpreadBackColorButton_Click(object sender, EventArgs e)
        {
            DOMColorDialog.Color = Global_Properties.SpreadBackColor;

            if (DOMColorDialog.ShowDialog() == DialogResult.OK)
            {
                Global_Properties.SpreadBackColor = DOMColorDialog.Color;
                GlobalPropertiesBS.ResetBindings(false);
            }
        }

        private void SpreadTextColorButton_Click(object sender, EventArgs e)
        {
            DOMColorDialog.Color = Global_Properties.SpreadTextColor;

            if (DOMColorDialog.ShowDialog() == DialogResult.OK)
            {
                Global_Properties.SpreadTextColor = DOMColorDialog.Color;
                GlobalPropertiesBS.ResetBindings(false);
            }
        }

        private void GridColorButton_Click(object sender, EventArgs e)
        {
            DOMColorDialog.Color = Global_Properties.GridColor;

            if (DOMColorDialog.ShowDialog() == DialogResult.OK)
            {
                Global_Properties.GridColor = DOMColorDialog.Color;
                GlobalPropertiesBS.ResetBindings(false);
            }
        }

        /// <summary>
        /// This handler and the next are wired to the large buy order buttons.
        /// </summary>
        private void LargeOrderBackColorButton_Click(object sender, EventArgs e)
        {
            DOMColorDialog.Color = Global_Properties.LargeBuyOrderBackColor;

            if (DOMColorDialog.ShowDialog() == DialogResult.OK)
            {
                Global_Properties.LargeBuyOrderBackColor = DOMColorDialog.Color;
                GlobalPropertiesBS.ResetBindings(false);
            }
        }

        private void LargeOrderTextColorButton_Click(object sender, EventArgs e)
        {
            DOMColorDialog.Color = Global_Properties.LargeBuyOrderTextColor;

            if (DOMColorDialog.ShowDialog() == DialogResult.OK)
            {
                Global_Properties.LargeBuyOrderTextColor = DOMColorDialog.Color;
                GlobalPropertiesBS.ResetBindings(false);
            }
        }

        /// <summary>
        /// The large sell order buttons are wired to this handler and the next one, each writing a
        /// LargeSellOrder property.
        /// </summary>
        private void LargeSellOrderBackColorButton_Click(object sender, EventArgs e)
        {
            DOMColorDialog.Color = Global_Properties.LargeSellOrderBackColor;

            if (DOMColorDialog.ShowDialog() == DialogResult.OK)
            {
                Global_Properties.LargeSellOrderBackColor = DOMColorDialog.Color;
                GlobalPropertiesBS.ResetBindings(false);
            }
        }

        private void LargeSellOrderTextColorButton_Click(object sender, EventArgs e)
        {
            DOMColorDialog.Color = Global_Properties.LargeSellOrderTextColor;

            if (DOMColorDialog.ShowDialog() == DialogResult.OK)
            {
                Global_Properties.LargeSellOrderTextColor = DOMColorDialog.Color;
                GlobalPropertiesBS.ResetBindings(false);
            }
        }

        /// <summary>
        /// The average weighted price and average position price colours each have their own pair
        /// of handlers with the same steps.
        /// </summary>
        private void AverageWeightedPriceBackColorButton_Click(object sender, EventArgs e)
        {
            DOMColorDialog.Color = Global_Properties.AverageWeightedPriceBackColor;

            if (DOMColorDialog.ShowDialog() == DialogResult.OK)
            {
                Global_Properties.AverageWeightedPriceBackColor = DOMColorDialog.Color;
                GlobalPropertiesBS.ResetBindings(false);
            }
        }

        private void AverageWeightedPriceTextColorButton_Click(object sender, EventArgs e)
        {
            DOMColorDialog.Color = Global_Properties.AverageWeightedPriceTextColor;

            if (DOMColorDialog.ShowDialog() == DialogResult.OK)
            {
                Global_Properties.AverageWeightedPriceTextColor = DOMColorDialog.Color;
                GlobalPropertiesBS.ResetBindings(false);
            }
        }

        private void AveragePositionPriceBackColorButton_Click(object sender, EventArgs e)
        {
            DOMColorDialog.Color = Global_Properties.AveragePositionPriceBackColor;

            if (DOMColorDialog.ShowDialog() == DialogResult.OK)
            {
                Global_Properties.AveragePositionPriceBackColor = DOMColorDialog.Color;
                GlobalPropertiesBS.ResetBindings(false);
            }
        }

        private void AveragePositionPriceTextColorButton_Click(object sender, EventArgs e)
        {
            DOMColorDialog.Color = Global_Properties.AveragePositionPriceTextColor;

            if (DOMColorDialog.ShowDialog() == DialogResult.OK)
            {
                Global_Properties.AveragePositionPriceTextColor = DOMColorDialog.Color;
                GlobalPropertiesBS.ResetBindings(false);
            }
        }


        /// <summary>
        /// components holds the two BindingSources. Child controls are released by base.Dispose
        /// through the Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Creates the controls, sets their ranges and defaults, and declares the bindings against
        /// GlobalPropertiesBS and Settings.Default. The constructor relies on every field being
        /// assigned here before it sets data sources and reads the NumericUpDown child controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DepthOfMarketFormConfig));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.FontSize_NUD = new System.Windows.Forms.NumericUpDown();
            this.GlobalPropertiesBS = new System.Windows.Forms.BindingSource(this.components);
            this.RowsHeight_NUD = new System.Windows.Forms.NumericUpDown();
            this.label19 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.DOMRows_NUD = new System.Windows.Forms.NumericUpDown();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.DOMDisperseCheckBox = new System.Windows.Forms.CheckBox();
            this.OnTopCheckBox = new System.Windows.Forms.CheckBox();
            this.SeparateWindowCheckBox = new System.Windows.Forms.CheckBox();
            this.DOM_BuyOnTopCheckBox = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.DOM_ViewTypeRadioButton2 = new System.Windows.Forms.RadioButton();
            this.DOM_ViewTypeRadioButton1 = new System.Windows.Forms.RadioButton();
            this.Cancel = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.checkBox11 = new System.Windows.Forms.CheckBox();
            this.MarkAveragePositionPrice = new System.Windows.Forms.CheckBox();
            this.MarkAverageWeightedPrice = new System.Windows.Forms.CheckBox();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.AveragePositionPriceBold = new System.Windows.Forms.CheckBox();
            this.AverageWeightedPriceBold = new System.Windows.Forms.CheckBox();
            this.LargeOrderBold = new System.Windows.Forms.CheckBox();
            this.AveragePositionPriceTextColorButton = new System.Windows.Forms.Button();
            this.AverageWeightedPriceTextColorButton = new System.Windows.Forms.Button();
            this.LargeSellOrderTextColorButton = new System.Windows.Forms.Button();
            this.LargeBuyOrderTextColorButton = new System.Windows.Forms.Button();
            this.SpreadTextColorButton = new System.Windows.Forms.Button();
            this.SellTextColorButton = new System.Windows.Forms.Button();
            this.BuyTextColorButton = new System.Windows.Forms.Button();
            this.GridColorButton = new System.Windows.Forms.Button();
            this.AveragePositionPriceBackColorButton = new System.Windows.Forms.Button();
            this.AverageWeightedPriceBackColorButton = new System.Windows.Forms.Button();
            this.LargeSellOrderBackColorButton = new System.Windows.Forms.Button();
            this.LargeBuyOrderBackColorButton = new System.Windows.Forms.Button();
            this.SpreadBackColorButton = new System.Windows.Forms.Button();
            this.SellBackgroundColorButton = new System.Windows.Forms.Button();
            this.GrigColorExampleTextBox = new System.Windows.Forms.TextBox();
            this.AveragePositionPriceExampleColor = new System.Windows.Forms.TextBox();
            this.AverageWeightedPriceExampleColor = new System.Windows.Forms.TextBox();
            this.LargeSellOrderColorExample = new System.Windows.Forms.TextBox();
            this.LargeBuyOrderColorExample = new System.Windows.Forms.TextBox();
            this.SpreadColorExample = new System.Windows.Forms.TextBox();
            this.SellBGExample = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.BuyBackgroundColorButton = new System.Windows.Forms.Button();
            this.BuyBGExample = new System.Windows.Forms.TextBox();
            this.DOMColorDialog = new System.Windows.Forms.ColorDialog();
            this.ToolsDataGridView = new System.Windows.Forms.DataGridView();
            this.isCheckedDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ButtonImg = new System.Windows.Forms.DataGridViewImageColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DOMToolsBSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.ToolsPanelPositionComboBox = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.UpButton = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.DownButton = new System.Windows.Forms.Button();
            this.AppyButton = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.FrontRunIndentNUD = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.TakeSpreadIndentNUD = new System.Windows.Forms.NumericUpDown();
            this.LargeOrderNUD = new System.Windows.Forms.NumericUpDown();
            this.OrderOffsetNUD = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FontSize_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GlobalPropertiesBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RowsHeight_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DOMRows_NUD)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DOMToolsBSource)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FrontRunIndentNUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TakeSpreadIndentNUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LargeOrderNUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OrderOffsetNUD)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.FontSize_NUD);
            this.groupBox1.Controls.Add(this.RowsHeight_NUD);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.DOMRows_NUD);
            this.groupBox1.Controls.Add(this.checkBox3);
            this.groupBox1.Controls.Add(this.DOMDisperseCheckBox);
            this.groupBox1.Controls.Add(this.OnTopCheckBox);
            this.groupBox1.Controls.Add(this.SeparateWindowCheckBox);
            this.groupBox1.Controls.Add(this.DOM_BuyOnTopCheckBox);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(271, 217);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Вид окна котировок";
            // 
            // FontSize_NUD
            // 
            this.FontSize_NUD.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.GlobalPropertiesBS, "FontSize", true));
            this.FontSize_NUD.Location = new System.Drawing.Point(208, 98);
            this.FontSize_NUD.Maximum = new decimal(new int[] {
            72,
            0,
            0,
            0});
            this.FontSize_NUD.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.FontSize_NUD.Name = "FontSize_NUD";
            this.FontSize_NUD.Size = new System.Drawing.Size(56, 20);
            this.FontSize_NUD.TabIndex = 4;
            this.FontSize_NUD.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            // 
            // GlobalPropertiesBS
            // 
            this.GlobalPropertiesBS.DataSource = typeof(IxriLia.Dialogs.DepthOfMarketFormConfig.DOM_Global_Properties);
            // 
            // RowsHeight_NUD
            // 
            this.RowsHeight_NUD.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.GlobalPropertiesBS, "RowsHeight", true));
            this.RowsHeight_NUD.Location = new System.Drawing.Point(94, 98);
            this.RowsHeight_NUD.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.RowsHeight_NUD.Minimum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.RowsHeight_NUD.Name = "RowsHeight_NUD";
            this.RowsHeight_NUD.Size = new System.Drawing.Size(56, 20);
            this.RowsHeight_NUD.TabIndex = 3;
            this.RowsHeight_NUD.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(160, 100);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(44, 13);
            this.label19.TabIndex = 6;
            this.label19.Text = "Шрифт:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 100);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(86, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Высота строки:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 77);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Число строк:";
            // 
            // DOMRows_NUD
            // 
            this.DOMRows_NUD.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.GlobalPropertiesBS, "RowsNum", true));
            this.DOMRows_NUD.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.DOMRows_NUD.Location = new System.Drawing.Point(94, 75);
            this.DOMRows_NUD.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.DOMRows_NUD.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.DOMRows_NUD.Name = "DOMRows_NUD";
            this.DOMRows_NUD.Size = new System.Drawing.Size(56, 20);
            this.DOMRows_NUD.TabIndex = 2;
            this.DOMRows_NUD.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.GlobalPropertiesBS, "AlwaysShowOwnOrders", true));
            this.checkBox3.Location = new System.Drawing.Point(6, 194);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(192, 17);
            this.checkBox3.TabIndex = 7;
            this.checkBox3.Text = "Свои заявки показывать всегда";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // DOMDisperseCheckBox
            // 
            this.DOMDisperseCheckBox.AutoSize = true;
            this.DOMDisperseCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.GlobalPropertiesBS, "Disperse", true));
            this.DOMDisperseCheckBox.Location = new System.Drawing.Point(6, 171);
            this.DOMDisperseCheckBox.Name = "DOMDisperseCheckBox";
            this.DOMDisperseCheckBox.Size = new System.Drawing.Size(233, 17);
            this.DOMDisperseCheckBox.TabIndex = 6;
            this.DOMDisperseCheckBox.Text = "Отображать строки с нулевым объемом";
            this.DOMDisperseCheckBox.UseVisualStyleBackColor = true;
            // 
            // OnTopCheckBox
            // 
            this.OnTopCheckBox.AutoSize = true;
            this.OnTopCheckBox.Checked = global::IxriLia.Properties.Settings.Default.DOMOnTop;
            this.OnTopCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.OnTopCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::IxriLia.Properties.Settings.Default, "DOMOnTop", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.OnTopCheckBox.Location = new System.Drawing.Point(145, 125);
            this.OnTopCheckBox.Name = "OnTopCheckBox";
            this.OnTopCheckBox.Size = new System.Drawing.Size(116, 17);
            this.OnTopCheckBox.TabIndex = 5;
            this.OnTopCheckBox.Text = "Поверх всех окон";
            this.OnTopCheckBox.UseVisualStyleBackColor = true;
            // 
            // SeparateWindowCheckBox
            // 
            this.SeparateWindowCheckBox.AutoSize = true;
            this.SeparateWindowCheckBox.Checked = global::IxriLia.Properties.Settings.Default.DOMSeparateWindow;
            this.SeparateWindowCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SeparateWindowCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::IxriLia.Properties.Settings.Default, "DOMSeparateWindow", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.SeparateWindowCheckBox.Location = new System.Drawing.Point(6, 125);
            this.SeparateWindowCheckBox.Name = "SeparateWindowCheckBox";
            this.SeparateWindowCheckBox.Size = new System.Drawing.Size(123, 17);
            this.SeparateWindowCheckBox.TabIndex = 5;
            this.SeparateWindowCheckBox.Text = "Независимое окно";
            this.SeparateWindowCheckBox.UseVisualStyleBackColor = true;
            this.SeparateWindowCheckBox.CheckStateChanged += new System.EventHandler(this.SeparateWindowCheckBox_CheckStateChanged);
            // 
            // DOM_BuyOnTopCheckBox
            // 
            this.DOM_BuyOnTopCheckBox.AutoSize = true;
            this.DOM_BuyOnTopCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.GlobalPropertiesBS, "BuyOnTop", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.DOM_BuyOnTopCheckBox.Location = new System.Drawing.Point(6, 148);
            this.DOM_BuyOnTopCheckBox.Name = "DOM_BuyOnTopCheckBox";
            this.DOM_BuyOnTopCheckBox.Size = new System.Drawing.Size(169, 17);
            this.DOM_BuyOnTopCheckBox.TabIndex = 5;
            this.DOM_BuyOnTopCheckBox.Text = "Покупку показывать сверху";
            this.DOM_BuyOnTopCheckBox.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.DOM_ViewTypeRadioButton2);
            this.panel1.Controls.Add(this.DOM_ViewTypeRadioButton1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(265, 53);
            this.panel1.TabIndex = 0;
            // 
            // DOM_ViewTypeRadioButton2
            // 
            this.DOM_ViewTypeRadioButton2.AutoSize = true;
            this.DOM_ViewTypeRadioButton2.Image = global::IxriLia.Properties.Resources.DOM_type_1;
            this.DOM_ViewTypeRadioButton2.Location = new System.Drawing.Point(143, 0);
            this.DOM_ViewTypeRadioButton2.Name = "DOM_ViewTypeRadioButton2";
            this.DOM_ViewTypeRadioButton2.Padding = new System.Windows.Forms.Padding(2);
            this.DOM_ViewTypeRadioButton2.Size = new System.Drawing.Size(66, 52);
            this.DOM_ViewTypeRadioButton2.TabIndex = 1;
            this.DOM_ViewTypeRadioButton2.TabStop = true;
            this.DOM_ViewTypeRadioButton2.UseVisualStyleBackColor = true;
            this.DOM_ViewTypeRadioButton2.CheckedChanged += new System.EventHandler(this.DOM_ViewTypeRadioButton2_CheckedChanged);
            // 
            // DOM_ViewTypeRadioButton1
            // 
            this.DOM_ViewTypeRadioButton1.AutoSize = true;
            this.DOM_ViewTypeRadioButton1.Image = global::IxriLia.Properties.Resources.DOM_type_2;
            this.DOM_ViewTypeRadioButton1.Location = new System.Drawing.Point(59, 0);
            this.DOM_ViewTypeRadioButton1.Name = "DOM_ViewTypeRadioButton1";
            this.DOM_ViewTypeRadioButton1.Padding = new System.Windows.Forms.Padding(2);
            this.DOM_ViewTypeRadioButton1.Size = new System.Drawing.Size(66, 52);
            this.DOM_ViewTypeRadioButton1.TabIndex = 0;
            this.DOM_ViewTypeRadioButton1.TabStop = true;
            this.DOM_ViewTypeRadioButton1.UseVisualStyleBackColor = true;
            this.DOM_ViewTypeRadioButton1.CheckedChanged += new System.EventHandler(this.DOM_ViewTypeRadioButton1_CheckedChanged);
            // 
            // Cancel
            // 
            this.Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(256, 423);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(80, 28);
            this.Cancel.TabIndex = 5;
            this.Cancel.Text = "Отмена";
            this.Cancel.UseVisualStyleBackColor = true;
            // 
            // SaveButton
            // 
            this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SaveButton.Location = new System.Drawing.Point(170, 423);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(80, 28);
            this.SaveButton.TabIndex = 4;
            this.SaveButton.Text = "Ок";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.checkBox11);
            this.groupBox2.Controls.Add(this.MarkAveragePositionPrice);
            this.groupBox2.Controls.Add(this.MarkAverageWeightedPrice);
            this.groupBox2.Controls.Add(this.checkBox7);
            this.groupBox2.Controls.Add(this.AveragePositionPriceBold);
            this.groupBox2.Controls.Add(this.AverageWeightedPriceBold);
            this.groupBox2.Controls.Add(this.LargeOrderBold);
            this.groupBox2.Controls.Add(this.AveragePositionPriceTextColorButton);
            this.groupBox2.Controls.Add(this.AverageWeightedPriceTextColorButton);
            this.groupBox2.Controls.Add(this.LargeSellOrderTextColorButton);
            this.groupBox2.Controls.Add(this.LargeBuyOrderTextColorButton);
            this.groupBox2.Controls.Add(this.SpreadTextColorButton);
            this.groupBox2.Controls.Add(this.SellTextColorButton);
            this.groupBox2.Controls.Add(this.BuyTextColorButton);
            this.groupBox2.Controls.Add(this.GridColorButton);
            this.groupBox2.Controls.Add(this.AveragePositionPriceBackColorButton);
            this.groupBox2.Controls.Add(this.AverageWeightedPriceBackColorButton);
            this.groupBox2.Controls.Add(this.LargeSellOrderBackColorButton);
            this.groupBox2.Controls.Add(this.LargeBuyOrderBackColorButton);
            this.groupBox2.Controls.Add(this.SpreadBackColorButton);
            this.groupBox2.Controls.Add(this.SellBackgroundColorButton);
            this.groupBox2.Controls.Add(this.GrigColorExampleTextBox);
            this.groupBox2.Controls.Add(this.AveragePositionPriceExampleColor);
            this.groupBox2.Controls.Add(this.AverageWeightedPriceExampleColor);
            this.groupBox2.Controls.Add(this.LargeSellOrderColorExample);
            this.groupBox2.Controls.Add(this.LargeBuyOrderColorExample);
            this.groupBox2.Controls.Add(this.SpreadColorExample);
            this.groupBox2.Controls.Add(this.SellBGExample);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.BuyBackgroundColorButton);
            this.groupBox2.Controls.Add(this.BuyBGExample);
            this.groupBox2.Location = new System.Drawing.Point(283, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(306, 253);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Внешний вид";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 149);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(141, 13);
            this.label8.TabIndex = 18;
            this.label8.Text = "Крупная заявка, продажа:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 123);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(138, 13);
            this.label6.TabIndex = 18;
            this.label6.Text = "Крупная заявка, покупка:";
            // 
            // checkBox11
            // 
            this.checkBox11.AutoSize = true;
            this.checkBox11.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.GlobalPropertiesBS, "ShowGrid", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBox11.Location = new System.Drawing.Point(6, 226);
            this.checkBox11.Name = "checkBox11";
            this.checkBox11.Size = new System.Drawing.Size(59, 17);
            this.checkBox11.TabIndex = 40;
            this.checkBox11.Text = "Сетка:";
            this.checkBox11.UseVisualStyleBackColor = true;
            // 
            // MarkAveragePositionPrice
            // 
            this.MarkAveragePositionPrice.AutoSize = true;
            this.MarkAveragePositionPrice.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.GlobalPropertiesBS, "MarkAveragePositionPrice", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.MarkAveragePositionPrice.Location = new System.Drawing.Point(6, 200);
            this.MarkAveragePositionPrice.Name = "MarkAveragePositionPrice";
            this.MarkAveragePositionPrice.Size = new System.Drawing.Size(129, 17);
            this.MarkAveragePositionPrice.TabIndex = 35;
            this.MarkAveragePositionPrice.Text = "Цена по результату:";
            this.MarkAveragePositionPrice.UseVisualStyleBackColor = true;
            // 
            // MarkAverageWeightedPrice
            // 
            this.MarkAverageWeightedPrice.AutoSize = true;
            this.MarkAverageWeightedPrice.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.GlobalPropertiesBS, "MarkAverageWeightedPrice", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.MarkAverageWeightedPrice.Location = new System.Drawing.Point(6, 174);
            this.MarkAverageWeightedPrice.Name = "MarkAverageWeightedPrice";
            this.MarkAverageWeightedPrice.Size = new System.Drawing.Size(100, 17);
            this.MarkAverageWeightedPrice.TabIndex = 30;
            this.MarkAverageWeightedPrice.Text = "Цена позиции:";
            this.MarkAverageWeightedPrice.UseVisualStyleBackColor = true;
            // 
            // checkBox7
            // 
            this.checkBox7.AutoSize = true;
            this.checkBox7.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.GlobalPropertiesBS, "MarkLargeOrders", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBox7.Location = new System.Drawing.Point(6, 97);
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Size = new System.Drawing.Size(166, 17);
            this.checkBox7.TabIndex = 22;
            this.checkBox7.Text = "Выделение крупной заявки";
            this.checkBox7.UseVisualStyleBackColor = true;
            // 
            // AveragePositionPriceBold
            // 
            this.AveragePositionPriceBold.Appearance = System.Windows.Forms.Appearance.Button;
            this.AveragePositionPriceBold.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.GlobalPropertiesBS, "AveragePositionPriceBold", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.AveragePositionPriceBold.Image = global::IxriLia.Properties.Resources.text_bold_16;
            this.AveragePositionPriceBold.Location = new System.Drawing.Point(275, 194);
            this.AveragePositionPriceBold.Name = "AveragePositionPriceBold";
            this.AveragePositionPriceBold.Size = new System.Drawing.Size(26, 26);
            this.AveragePositionPriceBold.TabIndex = 39;
            this.AveragePositionPriceBold.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AverageWeightedPriceBold
            // 
            this.AverageWeightedPriceBold.Appearance = System.Windows.Forms.Appearance.Button;
            this.AverageWeightedPriceBold.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.GlobalPropertiesBS, "AverageWeightedPriceBold", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.AverageWeightedPriceBold.Image = global::IxriLia.Properties.Resources.text_bold_16;
            this.AverageWeightedPriceBold.Location = new System.Drawing.Point(275, 168);
            this.AverageWeightedPriceBold.Name = "AverageWeightedPriceBold";
            this.AverageWeightedPriceBold.Size = new System.Drawing.Size(26, 26);
            this.AverageWeightedPriceBold.TabIndex = 34;
            this.AverageWeightedPriceBold.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LargeOrderBold
            // 
            this.LargeOrderBold.Appearance = System.Windows.Forms.Appearance.Button;
            this.LargeOrderBold.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.GlobalPropertiesBS, "LargeOrderBold", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LargeOrderBold.Image = global::IxriLia.Properties.Resources.text_bold_16;
            this.LargeOrderBold.Location = new System.Drawing.Point(275, 129);
            this.LargeOrderBold.Name = "LargeOrderBold";
            this.LargeOrderBold.Size = new System.Drawing.Size(26, 26);
            this.LargeOrderBold.TabIndex = 26;
            this.LargeOrderBold.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AveragePositionPriceTextColorButton
            // 
            this.AveragePositionPriceTextColorButton.Image = global::IxriLia.Properties.Resources.edit_color_16;
            this.AveragePositionPriceTextColorButton.Location = new System.Drawing.Point(247, 194);
            this.AveragePositionPriceTextColorButton.Name = "AveragePositionPriceTextColorButton";
            this.AveragePositionPriceTextColorButton.Size = new System.Drawing.Size(26, 26);
            this.AveragePositionPriceTextColorButton.TabIndex = 38;
            this.AveragePositionPriceTextColorButton.UseVisualStyleBackColor = true;
            this.AveragePositionPriceTextColorButton.Click += new System.EventHandler(this.AveragePositionPriceTextColorButton_Click);
            // 
            // AverageWeightedPriceTextColorButton
            // 
            this.AverageWeightedPriceTextColorButton.Image = global::IxriLia.Properties.Resources.edit_color_16;
            this.AverageWeightedPriceTextColorButton.Location = new System.Drawing.Point(247, 168);
            this.AverageWeightedPriceTextColorButton.Name = "AverageWeightedPriceTextColorButton";
            this.AverageWeightedPriceTextColorButton.Size = new System.Drawing.Size(26, 26);
            this.AverageWeightedPriceTextColorButton.TabIndex = 33;
            this.AverageWeightedPriceTextColorButton.UseVisualStyleBackColor = true;
            this.AverageWeightedPriceTextColorButton.Click += new System.EventHandler(this.AverageWeightedPriceTextColorButton_Click);
            // 
            // LargeSellOrderTextColorButton
            // 
            this.LargeSellOrderTextColorButton.Image = global::IxriLia.Properties.Resources.edit_color_16;
            this.LargeSellOrderTextColorButton.Location = new System.Drawing.Point(247, 142);
            this.LargeSellOrderTextColorButton.Name = "LargeSellOrderTextColorButton";
            this.LargeSellOrderTextColorButton.Size = new System.Drawing.Size(26, 26);
            this.LargeSellOrderTextColorButton.TabIndex = 29;
            this.LargeSellOrderTextColorButton.UseVisualStyleBackColor = true;
            this.LargeSellOrderTextColorButton.Click += new System.EventHandler(this.LargeSellOrderTextColorButton_Click);
            // 
            // LargeBuyOrderTextColorButton
            // 
            this.LargeBuyOrderTextColorButton.Image = global::IxriLia.Properties.Resources.edit_color_16;
            this.LargeBuyOrderTextColorButton.Location = new System.Drawing.Point(247, 116);
            this.LargeBuyOrderTextColorButton.Name = "LargeBuyOrderTextColorButton";
            this.LargeBuyOrderTextColorButton.Size = new System.Drawing.Size(26, 26);
            this.LargeBuyOrderTextColorButton.TabIndex = 25;
            this.LargeBuyOrderTextColorButton.UseVisualStyleBackColor = true;
            this.LargeBuyOrderTextColorButton.Click += new System.EventHandler(this.LargeOrderTextColorButton_Click);
            // 
            // SpreadTextColorButton
            // 
            this.SpreadTextColorButton.Image = global::IxriLia.Properties.Resources.edit_color_16;
            this.SpreadTextColorButton.Location = new System.Drawing.Point(247, 67);
            this.SpreadTextColorButton.Name = "SpreadTextColorButton";
            this.SpreadTextColorButton.Size = new System.Drawing.Size(26, 26);
            this.SpreadTextColorButton.TabIndex = 21;
            this.SpreadTextColorButton.UseVisualStyleBackColor = true;
            this.SpreadTextColorButton.Click += new System.EventHandler(this.SpreadTextColorButton_Click);
            // 
            // SellTextColorButton
            // 
            this.SellTextColorButton.Image = global::IxriLia.Properties.Resources.edit_color_16;
            this.SellTextColorButton.Location = new System.Drawing.Point(247, 41);
            this.SellTextColorButton.Name = "SellTextColorButton";
            this.SellTextColorButton.Size = new System.Drawing.Size(26, 26);
            this.SellTextColorButton.TabIndex = 18;
            this.SellTextColorButton.UseVisualStyleBackColor = true;
            this.SellTextColorButton.Click += new System.EventHandler(this.SellTextColorButton_Click);
            // 
            // BuyTextColorButton
            // 
            this.BuyTextColorButton.Image = global::IxriLia.Properties.Resources.edit_color_16;
            this.BuyTextColorButton.Location = new System.Drawing.Point(247, 15);
            this.BuyTextColorButton.Name = "BuyTextColorButton";
            this.BuyTextColorButton.Size = new System.Drawing.Size(26, 26);
            this.BuyTextColorButton.TabIndex = 15;
            this.BuyTextColorButton.UseVisualStyleBackColor = true;
            this.BuyTextColorButton.Click += new System.EventHandler(this.BuyTextColorButton_Click);
            // 
            // GridColorButton
            // 
            this.GridColorButton.Image = global::IxriLia.Properties.Resources.color_swatch_16;
            this.GridColorButton.Location = new System.Drawing.Point(219, 220);
            this.GridColorButton.Name = "GridColorButton";
            this.GridColorButton.Size = new System.Drawing.Size(26, 26);
            this.GridColorButton.TabIndex = 42;
            this.GridColorButton.UseVisualStyleBackColor = true;
            this.GridColorButton.Click += new System.EventHandler(this.GridColorButton_Click);
            // 
            // AveragePositionPriceBackColorButton
            // 
            this.AveragePositionPriceBackColorButton.Image = global::IxriLia.Properties.Resources.color_swatch_16;
            this.AveragePositionPriceBackColorButton.Location = new System.Drawing.Point(219, 194);
            this.AveragePositionPriceBackColorButton.Name = "AveragePositionPriceBackColorButton";
            this.AveragePositionPriceBackColorButton.Size = new System.Drawing.Size(26, 26);
            this.AveragePositionPriceBackColorButton.TabIndex = 37;
            this.AveragePositionPriceBackColorButton.UseVisualStyleBackColor = true;
            this.AveragePositionPriceBackColorButton.Click += new System.EventHandler(this.AveragePositionPriceBackColorButton_Click);
            // 
            // AverageWeightedPriceBackColorButton
            // 
            this.AverageWeightedPriceBackColorButton.Image = global::IxriLia.Properties.Resources.color_swatch_16;
            this.AverageWeightedPriceBackColorButton.Location = new System.Drawing.Point(219, 168);
            this.AverageWeightedPriceBackColorButton.Name = "AverageWeightedPriceBackColorButton";
            this.AverageWeightedPriceBackColorButton.Size = new System.Drawing.Size(26, 26);
            this.AverageWeightedPriceBackColorButton.TabIndex = 32;
            this.AverageWeightedPriceBackColorButton.UseVisualStyleBackColor = true;
            this.AverageWeightedPriceBackColorButton.Click += new System.EventHandler(this.AverageWeightedPriceBackColorButton_Click);
            // 
            // LargeSellOrderBackColorButton
            // 
            this.LargeSellOrderBackColorButton.Image = global::IxriLia.Properties.Resources.color_swatch_16;
            this.LargeSellOrderBackColorButton.Location = new System.Drawing.Point(219, 142);
            this.LargeSellOrderBackColorButton.Name = "LargeSellOrderBackColorButton";
            this.LargeSellOrderBackColorButton.Size = new System.Drawing.Size(26, 26);
            this.LargeSellOrderBackColorButton.TabIndex = 28;
            this.LargeSellOrderBackColorButton.UseVisualStyleBackColor = true;
            this.LargeSellOrderBackColorButton.Click += new System.EventHandler(this.LargeSellOrderBackColorButton_Click);
            // 
            // LargeBuyOrderBackColorButton
            // 
            this.LargeBuyOrderBackColorButton.Image = global::IxriLia.Properties.Resources.color_swatch_16;
            this.LargeBuyOrderBackColorButton.Location = new System.Drawing.Point(219, 116);
            this.LargeBuyOrderBackColorButton.Name = "LargeBuyOrderBackColorButton";
            this.LargeBuyOrderBackColorButton.Size = new System.Drawing.Size(26, 26);
            this.LargeBuyOrderBackColorButton.TabIndex = 24;
            this.LargeBuyOrderBackColorButton.UseVisualStyleBackColor = true;
            this.LargeBuyOrderBackColorButton.Click += new System.EventHandler(this.LargeOrderBackColorButton_Click);
            // 
            // SpreadBackColorButton
            // 
            this.SpreadBackColorButton.Image = global::IxriLia.Properties.Resources.color_swatch_16;
            this.SpreadBackColorButton.Location = new System.Drawing.Point(219, 67);
            this.SpreadBackColorButton.Name = "SpreadBackColorButton";
            this.SpreadBackColorButton.Size = new System.Drawing.Size(26, 26);
            this.SpreadBackColorButton.TabIndex = 20;
            this.SpreadBackColorButton.UseVisualStyleBackColor = true;
            this.SpreadBackColorButton.Click += new System.EventHandler(this.SpreadBackColorButton_Click);
            // 
            // SellBackgroundColorButton
            // 
            this.SellBackgroundColorButton.Image = global::IxriLia.Properties.Resources.color_swatch_16;
            this.SellBackgroundColorButton.Location = new System.Drawing.Point(219, 41);
            this.SellBackgroundColorButton.Name = "SellBackgroundColorButton";
            this.SellBackgroundColorButton.Size = new System.Drawing.Size(26, 26);
            this.SellBackgroundColorButton.TabIndex = 17;
            this.SellBackgroundColorButton.UseVisualStyleBackColor = true;
            this.SellBackgroundColorButton.Click += new System.EventHandler(this.SellBackgroundColorButton_Click);
            // 
            // GrigColorExampleTextBox
            // 
            this.GrigColorExampleTextBox.BackColor = System.Drawing.Color.White;
            this.GrigColorExampleTextBox.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", this.GlobalPropertiesBS, "GridColor", true));
            this.GrigColorExampleTextBox.Location = new System.Drawing.Point(164, 224);
            this.GrigColorExampleTextBox.Name = "GrigColorExampleTextBox";
            this.GrigColorExampleTextBox.ReadOnly = true;
            this.GrigColorExampleTextBox.Size = new System.Drawing.Size(50, 20);
            this.GrigColorExampleTextBox.TabIndex = 41;
            this.GrigColorExampleTextBox.TabStop = false;
            this.GrigColorExampleTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // AveragePositionPriceExampleColor
            // 
            this.AveragePositionPriceExampleColor.BackColor = System.Drawing.Color.White;
            this.AveragePositionPriceExampleColor.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", this.GlobalPropertiesBS, "AveragePositionPriceBackColor", true));
            this.AveragePositionPriceExampleColor.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", this.GlobalPropertiesBS, "AveragePositionPriceTextColor", true));
            this.AveragePositionPriceExampleColor.Location = new System.Drawing.Point(164, 198);
            this.AveragePositionPriceExampleColor.Name = "AveragePositionPriceExampleColor";
            this.AveragePositionPriceExampleColor.ReadOnly = true;
            this.AveragePositionPriceExampleColor.Size = new System.Drawing.Size(50, 20);
            this.AveragePositionPriceExampleColor.TabIndex = 36;
            this.AveragePositionPriceExampleColor.TabStop = false;
            this.AveragePositionPriceExampleColor.Text = "1234.56";
            this.AveragePositionPriceExampleColor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // AverageWeightedPriceExampleColor
            // 
            this.AverageWeightedPriceExampleColor.BackColor = System.Drawing.Color.White;
            this.AverageWeightedPriceExampleColor.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", this.GlobalPropertiesBS, "AverageWeightedPriceBackColor", true));
            this.AverageWeightedPriceExampleColor.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", this.GlobalPropertiesBS, "AverageWeightedPriceTextColor", true));
            this.AverageWeightedPriceExampleColor.Location = new System.Drawing.Point(164, 172);
            this.AverageWeightedPriceExampleColor.Name = "AverageWeightedPriceExampleColor";
            this.AverageWeightedPriceExampleColor.ReadOnly = true;
            this.AverageWeightedPriceExampleColor.Size = new System.Drawing.Size(50, 20);
            this.AverageWeightedPriceExampleColor.TabIndex = 31;
            this.AverageWeightedPriceExampleColor.TabStop = false;
            this.AverageWeightedPriceExampleColor.Text = "1234.56";
            this.AverageWeightedPriceExampleColor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LargeSellOrderColorExample
            // 
            this.LargeSellOrderColorExample.BackColor = System.Drawing.Color.White;
            this.LargeSellOrderColorExample.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", this.GlobalPropertiesBS, "LargeSellOrderBackColor", true));
            this.LargeSellOrderColorExample.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", this.GlobalPropertiesBS, "LargeSellOrderTextColor", true));
            this.LargeSellOrderColorExample.Location = new System.Drawing.Point(164, 146);
            this.LargeSellOrderColorExample.Name = "LargeSellOrderColorExample";
            this.LargeSellOrderColorExample.ReadOnly = true;
            this.LargeSellOrderColorExample.Size = new System.Drawing.Size(50, 20);
            this.LargeSellOrderColorExample.TabIndex = 27;
            this.LargeSellOrderColorExample.TabStop = false;
            this.LargeSellOrderColorExample.Text = "1234.56";
            this.LargeSellOrderColorExample.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LargeBuyOrderColorExample
            // 
            this.LargeBuyOrderColorExample.BackColor = System.Drawing.Color.White;
            this.LargeBuyOrderColorExample.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", this.GlobalPropertiesBS, "LargeBuyOrderBackColor", true));
            this.LargeBuyOrderColorExample.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", this.GlobalPropertiesBS, "LargeBuyOrderTextColor", true));
            this.LargeBuyOrderColorExample.Location = new System.Drawing.Point(164, 120);
            this.LargeBuyOrderColorExample.Name = "LargeBuyOrderColorExample";
            this.LargeBuyOrderColorExample.ReadOnly = true;
            this.LargeBuyOrderColorExample.Size = new System.Drawing.Size(50, 20);
            this.LargeBuyOrderColorExample.TabIndex = 23;
            this.LargeBuyOrderColorExample.TabStop = false;
            this.LargeBuyOrderColorExample.Text = "1234.56";
            this.LargeBuyOrderColorExample.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // SpreadColorExample
            // 
            this.SpreadColorExample.BackColor = System.Drawing.Color.White;
            this.SpreadColorExample.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", this.GlobalPropertiesBS, "SpreadBackColor", true));
            this.SpreadColorExample.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", this.GlobalPropertiesBS, "SpreadTextColor", true));
            this.SpreadColorExample.Location = new System.Drawing.Point(164, 71);
            this.SpreadColorExample.Name = "SpreadColorExample";
            this.SpreadColorExample.ReadOnly = true;
            this.SpreadColorExample.Size = new System.Drawing.Size(50, 20);
            this.SpreadColorExample.TabIndex = 19;
            this.SpreadColorExample.TabStop = false;
            this.SpreadColorExample.Text = "1234.56";
            this.SpreadColorExample.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // SellBGExample
            // 
            this.SellBGExample.BackColor = System.Drawing.Color.White;
            this.SellBGExample.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", this.GlobalPropertiesBS, "SellBackColor", true));
            this.SellBGExample.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", this.GlobalPropertiesBS, "SellTextColor", true));
            this.SellBGExample.Location = new System.Drawing.Point(164, 45);
            this.SellBGExample.Name = "SellBGExample";
            this.SellBGExample.ReadOnly = true;
            this.SellBGExample.Size = new System.Drawing.Size(50, 20);
            this.SellBGExample.TabIndex = 16;
            this.SellBGExample.TabStop = false;
            this.SellBGExample.Text = "1234.56";
            this.SellBGExample.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 74);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Спред:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Продажа:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Покупка:";
            // 
            // BuyBackgroundColorButton
            // 
            this.BuyBackgroundColorButton.Image = global::IxriLia.Properties.Resources.color_swatch_16;
            this.BuyBackgroundColorButton.Location = new System.Drawing.Point(219, 15);
            this.BuyBackgroundColorButton.Name = "BuyBackgroundColorButton";
            this.BuyBackgroundColorButton.Size = new System.Drawing.Size(26, 26);
            this.BuyBackgroundColorButton.TabIndex = 14;
            this.BuyBackgroundColorButton.UseVisualStyleBackColor = true;
            this.BuyBackgroundColorButton.Click += new System.EventHandler(this.BuyBackgroundColorButton_Click);
            // 
            // BuyBGExample
            // 
            this.BuyBGExample.BackColor = System.Drawing.Color.White;
            this.BuyBGExample.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", this.GlobalPropertiesBS, "BuyBackColor", true));
            this.BuyBGExample.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", this.GlobalPropertiesBS, "BuyTextColor", true));
            this.BuyBGExample.Location = new System.Drawing.Point(164, 19);
            this.BuyBGExample.Name = "BuyBGExample";
            this.BuyBGExample.ReadOnly = true;
            this.BuyBGExample.Size = new System.Drawing.Size(50, 20);
            this.BuyBGExample.TabIndex = 13;
            this.BuyBGExample.TabStop = false;
            this.BuyBGExample.Text = "1234.56";
            this.BuyBGExample.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // DOMColorDialog
            // 
            this.DOMColorDialog.AnyColor = true;
            this.DOMColorDialog.ShowHelp = true;
            // 
            // ToolsDataGridView
            // 
            this.ToolsDataGridView.AllowUserToAddRows = false;
            this.ToolsDataGridView.AllowUserToDeleteRows = false;
            this.ToolsDataGridView.AllowUserToResizeColumns = false;
            this.ToolsDataGridView.AllowUserToResizeRows = false;
            this.ToolsDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ToolsDataGridView.AutoGenerateColumns = false;
            this.ToolsDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.ToolsDataGridView.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.ToolsDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ToolsDataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.ToolsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ToolsDataGridView.ColumnHeadersVisible = false;
            this.ToolsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.isCheckedDataGridViewCheckBoxColumn,
            this.ButtonImg,
            this.nameDataGridViewTextBoxColumn});
            this.ToolsDataGridView.DataSource = this.DOMToolsBSource;
            this.ToolsDataGridView.Location = new System.Drawing.Point(7, 19);
            this.ToolsDataGridView.MultiSelect = false;
            this.ToolsDataGridView.Name = "ToolsDataGridView";
            this.ToolsDataGridView.RowHeadersVisible = false;
            this.ToolsDataGridView.RowTemplate.Height = 17;
            this.ToolsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.ToolsDataGridView.Size = new System.Drawing.Size(225, 115);
            this.ToolsDataGridView.TabIndex = 8;
            this.ToolsDataGridView.TabStop = false;
            this.ToolsDataGridView.SelectionChanged += new System.EventHandler(this.ToolsDataGridView_SelectionChanged);
            // 
            // isCheckedDataGridViewCheckBoxColumn
            // 
            this.isCheckedDataGridViewCheckBoxColumn.DataPropertyName = "IsChecked";
            this.isCheckedDataGridViewCheckBoxColumn.FillWeight = 20F;
            this.isCheckedDataGridViewCheckBoxColumn.HeaderText = "IsChecked";
            this.isCheckedDataGridViewCheckBoxColumn.Name = "isCheckedDataGridViewCheckBoxColumn";
            // 
            // ButtonImg
            // 
            this.ButtonImg.DataPropertyName = "ButtonImg";
            this.ButtonImg.FillWeight = 20F;
            this.ButtonImg.HeaderText = "ButtonImg";
            this.ButtonImg.Name = "ButtonImg";
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // DOMToolsBSource
            // 
            this.DOMToolsBSource.DataSource = typeof(IxriLia.Dialogs.DepthOfMarketFormConfig.DOMTool);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.ToolsPanelPositionComboBox);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.ToolsDataGridView);
            this.groupBox3.Controls.Add(this.UpButton);
            this.groupBox3.Controls.Add(this.checkBox1);
            this.groupBox3.Controls.Add(this.DownButton);
            this.groupBox3.Location = new System.Drawing.Point(6, 228);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(271, 189);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Панель инструментов";
            // 
            // ToolsPanelPositionComboBox
            // 
            this.ToolsPanelPositionComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ToolsPanelPositionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ToolsPanelPositionComboBox.FormattingEnabled = true;
            this.ToolsPanelPositionComboBox.Items.AddRange(new object[] {
            "Снизу",
            "Сверху",
            "Слева",
            "Справа"});
            this.ToolsPanelPositionComboBox.Location = new System.Drawing.Point(193, 142);
            this.ToolsPanelPositionComboBox.Name = "ToolsPanelPositionComboBox";
            this.ToolsPanelPositionComboBox.Size = new System.Drawing.Size(68, 21);
            this.ToolsPanelPositionComboBox.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 145);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(181, 13);
            this.label7.TabIndex = 16;
            this.label7.Text = "Положение панели инструментов:";
            // 
            // UpButton
            // 
            this.UpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.UpButton.Image = global::IxriLia.Properties.Resources.br_up_16;
            this.UpButton.Location = new System.Drawing.Point(236, 18);
            this.UpButton.Name = "UpButton";
            this.UpButton.Size = new System.Drawing.Size(28, 20);
            this.UpButton.TabIndex = 9;
            this.UpButton.UseVisualStyleBackColor = true;
            this.UpButton.Click += new System.EventHandler(this.UpButton_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBox1.AutoSize = true;
            this.checkBox1.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.GlobalPropertiesBS, "FlowLayoutPanelShowLabels", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBox1.Location = new System.Drawing.Point(6, 165);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(189, 17);
            this.checkBox1.TabIndex = 12;
            this.checkBox1.Text = "Отображать обозначения полей";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // DownButton
            // 
            this.DownButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.DownButton.Image = global::IxriLia.Properties.Resources.br_down_16;
            this.DownButton.Location = new System.Drawing.Point(236, 42);
            this.DownButton.Name = "DownButton";
            this.DownButton.Size = new System.Drawing.Size(28, 20);
            this.DownButton.TabIndex = 10;
            this.DownButton.UseVisualStyleBackColor = true;
            this.DownButton.Click += new System.EventHandler(this.DownButton_Click);
            // 
            // AppyButton
            // 
            this.AppyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.AppyButton.Location = new System.Drawing.Point(342, 423);
            this.AppyButton.Name = "AppyButton";
            this.AppyButton.Size = new System.Drawing.Size(80, 28);
            this.AppyButton.TabIndex = 6;
            this.AppyButton.Text = "Применить";
            this.AppyButton.UseVisualStyleBackColor = true;
            this.AppyButton.Click += new System.EventHandler(this.AppyButton_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label17);
            this.groupBox4.Controls.Add(this.label16);
            this.groupBox4.Controls.Add(this.FrontRunIndentNUD);
            this.groupBox4.Controls.Add(this.label15);
            this.groupBox4.Controls.Add(this.TakeSpreadIndentNUD);
            this.groupBox4.Controls.Add(this.LargeOrderNUD);
            this.groupBox4.Controls.Add(this.OrderOffsetNUD);
            this.groupBox4.Controls.Add(this.label14);
            this.groupBox4.Location = new System.Drawing.Point(283, 265);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(306, 152);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Индивидуальные параметры инструмента";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(6, 95);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(169, 13);
            this.label17.TabIndex = 2;
            this.label17.Text = "Отступ FrontRun (в шагах цены):";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(6, 71);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(184, 13);
            this.label16.TabIndex = 2;
            this.label16.Text = "Отступ TakeSpread (в шагах цены):";
            // 
            // FrontRunIndentNUD
            // 
            this.FrontRunIndentNUD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.FrontRunIndentNUD.Location = new System.Drawing.Point(242, 93);
            this.FrontRunIndentNUD.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.FrontRunIndentNUD.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.FrontRunIndentNUD.Name = "FrontRunIndentNUD";
            this.FrontRunIndentNUD.Size = new System.Drawing.Size(56, 20);
            this.FrontRunIndentNUD.TabIndex = 4;
            this.FrontRunIndentNUD.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 47);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(133, 13);
            this.label15.TabIndex = 2;
            this.label15.Text = "Крупная заявка (объем):";
            // 
            // TakeSpreadIndentNUD
            // 
            this.TakeSpreadIndentNUD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.TakeSpreadIndentNUD.Location = new System.Drawing.Point(242, 69);
            this.TakeSpreadIndentNUD.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.TakeSpreadIndentNUD.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.TakeSpreadIndentNUD.Name = "TakeSpreadIndentNUD";
            this.TakeSpreadIndentNUD.Size = new System.Drawing.Size(56, 20);
            this.TakeSpreadIndentNUD.TabIndex = 3;
            this.TakeSpreadIndentNUD.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // LargeOrderNUD
            // 
            this.LargeOrderNUD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LargeOrderNUD.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.LargeOrderNUD.Location = new System.Drawing.Point(219, 45);
            this.LargeOrderNUD.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.LargeOrderNUD.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LargeOrderNUD.Name = "LargeOrderNUD";
            this.LargeOrderNUD.Size = new System.Drawing.Size(79, 20);
            this.LargeOrderNUD.TabIndex = 2;
            this.LargeOrderNUD.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // OrderOffsetNUD
            // 
            this.OrderOffsetNUD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.OrderOffsetNUD.Location = new System.Drawing.Point(242, 21);
            this.OrderOffsetNUD.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.OrderOffsetNUD.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.OrderOffsetNUD.Name = "OrderOffsetNUD";
            this.OrderOffsetNUD.Size = new System.Drawing.Size(56, 20);
            this.OrderOffsetNUD.TabIndex = 1;
            this.OrderOffsetNUD.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 23);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(194, 13);
            this.label14.TabIndex = 0;
            this.label14.Text = "Отступ своей заявки (в шагах цены):";
            // 
            // DepthOfMarketFormConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(595, 458);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.AppyButton);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DepthOfMarketFormConfig";
            this.ShowInTaskbar = false;
            this.Text = "Параметры таблицы котировок";
            this.Load += new System.EventHandler(this.DepthOfMarketFormConfig_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FontSize_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GlobalPropertiesBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RowsHeight_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DOMRows_NUD)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolsDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DOMToolsBSource)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FrontRunIndentNUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TakeSpreadIndentNUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LargeOrderNUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OrderOffsetNUD)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
