/*
 * Declares the state and the controls of a Windows Forms dialog made of many inputs arranged in
 * tab pages, group boxes and panels, covering security and account choice, position size, open and
 * close order handling, stop and take levels, risk limits and time windows. Apart from
 * FormIsClosing, no field here has an initializer. Every reference is therefore null, and every
 * height is zero, until other code assigns it, so none of these members can be used before that
 * happens. The open-order and close-order settings are declared as two parallel sets of fields.
 * The ShowWithoutActivation override at the end is the only member with behavior in this part of
 * the class.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Threading;
using System.Windows.Forms;
using IxriLia.Dialogs.Components;
using IxriLia.Dialogs.Controls;

namespace IxriLia.Dialogs
{
    public partial class TradeConfigForm : Form
    {

        /// <summary>
        /// This stays null until assigned. Once it has a data source, its Current property is null
        /// whenever the bound list is empty, so any code that reads the current item through it
        /// must handle that case.
        /// </summary>
        BindingSource BSource;

        /// <summary>
        /// This reference and MForm below have no initializer, so each is null until assigned;
        /// dereferencing either one earlier throws a NullReferenceException.
        /// </summary>
        Anchor2Form AnchorForm;

        MainForm MForm;

        /// <summary>
        /// Starts false and is not set anywhere in this file.
        /// </summary>
        bool FormIsClosing = false;

        /// <summary>
        /// These five heights are only declared here, so each stays zero until assigned. A value
        /// read before that point is zero, not a real height.
        /// </summary>
        int StopIndicator_GroupBox_MaxHeight;
        int TakeIndicator_GroupBox_MaxHeight;
        int StopToZero_GroupBox_MaxHeight;
        int OpenOrder_GroupBox_MaxHeight;
        int CloseOrder_GroupBox_MaxHeight;

        /// <summary>
        /// Holds non-visual components; disposing the container disposes each component that was
        /// added to it, so anything registered here does not need a separate Dispose call.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// A GroupBox draws a frame and caption around its children. The five *_GroupBox_MaxHeight
        /// fields above match by name the stop-indicator, take-indicator, stop-to-zero, open-order
        /// and close-order group boxes, one int for each.
        /// </summary>
        private GroupBox CloseOrder_GroupBox;
        /// <summary>
        /// A NumericUpDown holds a decimal Value kept within Minimum and Maximum. Setting Value in
        /// code outside that range throws ArgumentOutOfRangeException, while typed input is clamped
        /// to the nearer bound when validated.
        /// </summary>
        private NumericUpDown CloseOrderPriceKoefBox;
        private Label label9;
        /// <summary>
        /// When nothing is selected, a ComboBox reports SelectedIndex as -1 and SelectedItem as
        /// null, so code that reads a price type or unit from one of these boxes must handle the
        /// empty case.
        /// </summary>
        private ComboBox CloseOrderPriceTypeBox;
        private Label label10;
        private NumericUpDown CloseOrderWaitingBox;
        /// <summary>
        /// Because slippage is a TextBox rather than a NumericUpDown, its contents are free text.
        /// Any numeric use needs parsing, and an empty or malformed entry such as "1,5.0" has to be
        /// caught by the code that reads it.
        /// </summary>
        private TextBox CloseOrderSlippageBox;
        private GroupBox OpenOrder_GroupBox;
        private NumericUpDown OpenOrderPriceKoefBox;
        /// <summary>
        /// This identifier's first letter of "Сoefficient" is a Cyrillic С, not a Latin C, so a
        /// reference typed with a Latin C names a different, nonexistent member.
        /// </summary>
        private Label OpenPriceCoefficientLabel;
        private ComboBox OpenOrderPriceTypeBox;
        private Label PriceType;
        private NumericUpDown OpenOrderWaitingBox;
        private Label Delta;
        private TextBox OpenOrderSlippageBox;
        /// <summary>
        /// A PictureBox cannot take keyboard focus, so this help button and OpenEditorButton
        /// respond only to mouse clicks and are skipped by Tab navigation.
        /// </summary>
        private PictureBox StrategyHelpButton;
        private Label StrategyVersionLabel;
        private ComboBox StrategyComboBox;
        private BetterPanel MTC_Panel;
        private Label LabelStrategy;
        private GroupBox StopIndicator_GroupBox;
        private TextBox StopIndicatorBox;
        private Label StopIndicatorID_lb;
        private ComboBox StopLossIndicatorIDBox;
        private Label StopIndicator_lb;
        private GroupBox StopToZero_GroupBox;
        private ComboBox UseZeroStopBox;
        private Label UseZeroStop_Label;
        private Label PriceStop_Label;
        private TextBox PriceStopBox;
        private TextBox DealStepBox;
        private Label DealStep_Label;
        private GroupBox SOParams_gp;
        private TextBox TakeSize_TextBox;
        private ComboBox UseStopsBox;
        private ComboBox StopTypeBox;
        private Label UseStops_lb;
        private Label StopType_lb;
        private GroupBox ClearingTime;
        /// <summary>
        /// Each of the three close timers is split into separate hour, minute and second combo
        /// boxes, declared out of order here. A full time of day needs all three read together, so
        /// 14, 5 and 0 give 14:05:00. In the editable DropDown style, Text may also hold a value
        /// that matches no list item.
        /// </summary>
        private ComboBox CloseTimer2_Sec;
        private ComboBox CloseTimer2_Min;
        private ComboBox CloseTimer3_Sec;
        private ComboBox CloseTimer1_Sec;
        private ComboBox CloseTimer3_Min;
        private ComboBox CloseTimer2_Hour;
        private ComboBox CloseTimer3_Hour;
        private ComboBox CloseTimer1_Min;
        private ComboBox CloseTimer1_Hour;
        /// <summary>
        /// Unlike the other controls, the tab control and its tab pages are public, so code outside
        /// this form can reach them directly.
        /// </summary>
        public TabControl Options;
        private ComboBox CustomStrategyConfigComboBox;
        private Panel StrategySelectPanel;
        private Label CustomStrategyLabel;
        private PictureBox OpenEditorButton;
        public TabPage TradeOptions;
        public TabPage OrdersOptions;
        public TabPage MtsOptions;
        public TabPage StopOptions;
        public TabPage RiskOptions;
        public TabPage TimeOptions;
        private CheckBox OpenOrderCheckMaxLotsCB;
        private GroupBox groupBox10;
        private TextBox ServerTimeTextBox;
        private Label label2;
        /// <summary>
        /// This is fully qualified because System.Threading is also imported and declares its own
        /// Timer; an unqualified Timer here would be ambiguous and would not compile.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// One ToolTip instance can serve any number of controls, each with its own text registered
        /// through SetToolTip, so this single field covers every hint on the form.
        /// </summary>
        private ToolTip GeneralToolTip;
        /// <summary>
        /// The minimum-profit setting is spread over this checkbox, the numeric value below it and
        /// the unit combo box after that, and the number only has a meaning when it is read
        /// together with the selected unit.
        /// </summary>
        private CheckBox CloseOrderMinProfitCB;
        private NumericUpDown CloseOrderMinProfitValNUD;
        private ComboBox CloseOrderMinProfitUnitCB;
        private TextBox DeltaStop2TextBox;
        /// <summary>
        /// The "С" in "СheckBox" is Cyrillic; a reference typed with a Latin C will not resolve to
        /// this field.
        /// </summary>
        private CheckBox UseDeltaStop2CheckBox;
        /// <summary>
        /// The "С" in "Сonfirmation" is Cyrillic, here and in the next three fields, so the open
        /// and close confirmation members only match when written with that same letter.
        /// </summary>
        private NumericUpDown OpenOrderConfirmationTimeNUD;
        private CheckBox OpenOrderConfirmationCB;
        private NumericUpDown CloseOrderConfirmationTimeNUD;
        private CheckBox CloseOrderConfirmationCB;
        private NumericUpDown ATR_CoefficientNUD;
        /// <summary>
        /// Order slippage is held in two controls: a free-text amount, OpenOrderSlippageBox, and
        /// this combo box for its type. The close side repeats the same pair with
        /// CloseOrderSlippageBox and CloseOrderSlippageTypeCB.
        /// </summary>
        private ComboBox OpenOrderSlippageTypeCB;
        private ComboBox CloseOrderSlippageTypeCB;
        private Label label27;
        private ComboBox TakeProfitIndicatorIDBox;
        private Label TakeIndicator_lb;
        private NumericUpDown ATR_Take_CoefficientNUD;
        private Label StopATRCoefficient_lb;
        private Label TakeIndicatorID_lb;
        private TextBox TakeIndicatorBox;
        private TextBox TakeIndicator_Indent_TB;
        private TextBox StopIndicator_Indent_TB;
        private Label StopIndicatorIndent_lb;
        private BetterPanel StopOptions_Panel;
        private ComboBox StopExpireBox;
        private Label StopExpire_lb;
        private Label TakeSpreadT_lb;
        private ComboBox TakeSpreadUnitsCBox;
        private TextBox TakeSpreadTBox;
        private Label TakeOffsetT_lb;
        private ComboBox TakeOffsetUnitsCBox;
        private TextBox TakeOffsetTBox;
        private Panel panel2;
        private Button RunWorkButton;
        private Button ApplySettingsButton;
        private Panel Buttons_DownPanel;
        private BetterPanel OrdersOptions_Panel;
        /// <summary>
        /// Unlike the six tab pages declared public above, this tab page is private, so code
        /// outside the form cannot reach it through a field.
        /// </summary>
        private TabPage SecurityTabPage;
        private BetterPanel SecurityScrollPanel;
        private GroupBox groupBox7;
        private Label ClientCode;
        private ComboBox ClientCodeBox;
        private ComboBox AccountBox;
        private Label Account;
        private GroupBox groupBox6;
        private Label SecCode;
        /// <summary>
        /// The security code is typed as free text, while the class code, client code and account
        /// are picked from combo boxes, so only this value can hold text that no list provides.
        /// </summary>
        private TextBox SecCodeBox;
        private Label label4;
        private ComboBox ClassCodeBox;
        /// <summary>
        /// The "С" in "СheckBox" is Cyrillic in all three close-timer checkboxes, unlike the Latin
        /// names of the timer combo boxes and period controls beside them.
        /// </summary>
        private CheckBox CloseTimer3_CheckBox;
        private CheckBox CloseTimer2_CheckBox;
        private CheckBox CloseTimer1_CheckBox;
        private GroupBox PositionOptions_gp;
        private TextBox MaxShortText_TextBox;
        private TextBox MaxLongText_TextBox;
        private Label QuantityType;
        private Label QuantityLong;
        private Label QuantityShort;
        private Label PositionType;
        private TextBox QuantityShort_TextBox;
        /// <summary>
        /// Position sizes for long and short are free-text boxes, so "10" alone is not a complete
        /// setting. It is read together with the item chosen in this quantity-type list, and an
        /// empty selection leaves it undefined.
        /// </summary>
        private ComboBox QuantityTypeList;
        private TextBox QuantityLong_TextBox;
        private ComboBox PositionTypeBox;
        private GroupBox ClosePositionTime_GroupBox;
        private Label label36;
        private Label label35;
        /// <summary>
        /// The close window, like the open window below, is built from a begin and an end time,
        /// each split into hour, minute and second boxes. Nothing in these control types prevents
        /// the begin time from being later than the end time.
        /// </summary>
        private ComboBox CloseTimeBegin_Sec;
        private ComboBox CloseTimeBegin_Min;
        private ComboBox CloseTimeBegin_Hour;
        private ComboBox CloseTimeEnd_Sec;
        private ComboBox CloseTimeEnd_Min;
        private ComboBox CloseTimeEnd_Hour;
        private GroupBox OpenPositionTime_GroupBox;
        private Label label12;
        private Label label25;
        private ComboBox OpenTimeBegin_Sec;
        private ComboBox OpenTimeBegin_Min;
        private ComboBox OpenTimeBegin_Hour;
        private ComboBox OpenTimeEnd_Sec;
        private ComboBox OpenTimeEnd_Min;
        private ComboBox OpenTimeEnd_Hour;
        private Label label26;
        private Label label22;
        private Label label6;
        /// <summary>
        /// Each close timer has one NumericUpDown period alongside its hour, minute and second
        /// boxes and its checkbox, giving five controls per timer and fifteen across the three.
        /// </summary>
        private NumericUpDown CloseTimer3_Period;
        private NumericUpDown CloseTimer2_Period;
        private NumericUpDown CloseTimer1_Period;
        /// <summary>
        /// An ErrorProvider shows an icon beside a control once SetError is called with a non-empty
        /// message. Passing an empty string clears the icon, and a message that is never cleared
        /// stays visible.
        /// </summary>
        private ErrorProvider errorProvider1;
        private Label label37;
        private CheckBox OpenPositionTimeEnableCheckBox;
        /// <summary>
        /// This value and OpenPositionTimeEnableCheckBox just above form a pair; the checkbox state
        /// and the number are separate, so each must be read on its own.
        /// </summary>
        private NumericUpDown OpenPositionTimeUpDown;
        private GroupBox LimitKind_GroupBox;
        private GroupBox groupBox1;
        private TextBox BrokerCommissionCloseTextBox;
        private TextBox ExchangeCommissionCloseTextBox;
        private TextBox BrokerCommissionOpenTextBox;
        /// <summary>
        /// This name begins with a Cyrillic С, so it sorts and searches apart from the other names
        /// that start with a Latin C.
        /// </summary>
        private CheckBox CalculateAvPriceCB;
        private TextBox ExchangeCommissionOpenTextBox;
        private Label label7;
        private Label label23;
        private Label label24;
        /// <summary>
        /// The commission type applies to four free-text amounts, broker and exchange commission
        /// for opening and for closing, and each of the four needs parsing before use.
        /// </summary>
        private ComboBox CommissionTypeCB;
        private GroupBox ImitationGroupBox;
        private CheckBox EMU_SaveStateCheckBox;
        private TextBox EMU_AccountTextBox;
        private CheckBox EMU_LogDealsCheckBox;
        private GroupBox groupBox13;
        private Label TradeMode_Label;
        private ComboBox TradeMode_ComboBox;
        private NumericUpDown LimitKind_NumericUpDown;
        private Label LimitKind_label;
        private BetterPanel RiskOptions_pn;
        private ComboBox RiskRangeUnits_box;
        /// <summary>
        /// The risk range minimum and maximum are separate text boxes sharing one units combo box.
        /// Nothing in these controls keeps the minimum at or below the maximum, so a pair such as
        /// 50 and 20 is accepted as entered.
        /// </summary>
        private TextBox RiskRangeMax_box;
        private Label RiskRangeMin_lb;
        private TextBox RiskRangeMin_box;
        private GroupBox RiskPosition_gp;
        private GroupBox RiskAccResult_gp;
        private TextBox AccFinancialResultsBox;
        private Label label18;
        private ComboBox AccLossProfitTypeBox;
        private TextBox AccProfitOffsetTextBox;
        private TextBox AccMaxProfitBox;
        private Label label21;
        private Label label8;
        private Label label15;
        private TextBox AccProfitLossBox;
        private Label label16;
        private GroupBox RiskSecResult_gp;
        private TextBox SecFinancialResultsBox;
        private Label label17;
        private TextBox SecProfitOffsetTextBox;
        private TextBox SecMaxProfitBox;
        private Label label20;
        private Label label5;
        private Label ProfitLoss;
        private TextBox SecProfitLossBox;
        private GroupBox RiskParams_gp;
        private ComboBox LossesControlBox;
        private Label label19;
        private Panel TradeOptions_pn;
        private GroupBox TradeOptions_gp;
        /// <summary>
        /// The spread for exit by high and low is free text placed next to ExitByHighLow_CheckBox,
        /// so a value can be present while the checkbox is cleared.
        /// </summary>
        private TextBox ExitByHighLowSpread_TextBox;
        private Label ExitByHighLowSpread_label;
        private CheckBox OneTradeOnBar_CheckBox;
        private CheckBox ExitByHighLow_CheckBox;
        private CheckBox TradeBlockingDisable_CheckBox;
        private CheckBox CloseByOpenSignal_CheckBox;
        private CheckBox SignalInversion_CheckBox;
        private CheckBox ReversPosition_CheckBox;
        private CheckBox SkipFirstDeal_CheckBox;
        private NumericUpDown BarCloseTime_NumericUpDown;
        private Label BarCloseTime_Label;
        private ComboBox TradesOnBarCloseType_ComboBox;
        private CheckBox TradesOnBarClose_CheckBox;
        private CheckBox OneWayDealEnable_CheckBox;
        /// <summary>
        /// This limit and OneWayDealEnable_CheckBox just above are independent controls; the
        /// NumericUpDown keeps its Value whatever the checkbox state.
        /// </summary>
        private NumericUpDown OneWayDealLimit_UpDown;
        private Label RiskPosTradeValue_lb;
        private NumericUpDown RiskPosTradeValue_NUD;
        private TextBox RiskPosTradeValue_infoBox;
        private TextBox RiskPosLimit_infoBox;
        private NumericUpDown RiskPosLimit_NUD;
        private Label RiskPosLimit_lb;
        private Label RiskPosBaseEquity_lb;
        private CheckBox RiskPosByMts_cb;
        private NumericUpDown RiskPosBaseEquity_NUD;
        private ComboBox RiskIndicatorOffsetUnits_box;
        private TextBox RiskIndicatorOffset_box;
        private Label RiskIndicatorOffset_lb;
        private Label RiskIndicatorKoef_lb;
        private NumericUpDown RiskIndicatorKoef_NUD;
        private TextBox RiskIndicatorName_box;
        private Label RiskIndicatorName_lb;
        private Label RiskIndicator_lb;
        private ComboBox RiskIndicatorID_box;
        private Label TakeStop_lb;
        private GroupBox StopLossAdditionalParams_GroupBox;
        private CheckBox KillStopOrdersWithoutQuantityCheckBox;
        private GroupBox TakeIndicator_GroupBox;
        private Label DeltaStop_lb;
        private TextBox DeltaStop_TextBox;
        private ComboBox StopSpreadUnitsCBox;
        private Label StopSpreadT_lb;
        private TextBox StopSpread_TextBox;
        private TextBox StepStop_TextBox;
        private Label StepStop_Label;
        private Label TakeIndicatorIndent_lb;
        private Label TakeATRCoefficient_lb;
        private CheckBox RiskPosStrategy_cb;
        /// <summary>
        /// RiskRangeUser_lb and RiskPosUser_lb are CheckBox fields despite the _lb suffix, so each
        /// carries a Checked state like the _cb checkboxes next to them.
        /// </summary>
        private CheckBox RiskRangeUser_lb;
        private CheckBox RiskRangeStrategy_cb;
        private CheckBox RiskPosUser_lb;
        /// <summary>
        /// The stop expiry appears in two controls, StopExpireBox as a combo box and this day count
        /// as a NumericUpDown; because the day count is decimal, reading it as whole days needs a
        /// conversion.
        /// </summary>
        private NumericUpDown StopExpireDays_NUD;
        private ComboBox StopPriceBase_CB;
        private Label StopPriceBase_lb;
        private CheckBox TrailingStopNewDelta_CheckBox;
        private TextBox TrailingStopDelta_TextBox;
        private Bevel TradeConfigSOBevel2;
        private Bevel TradeConfigSOBevel1;
        private Bevel TradeConfigRiskBevel1;
        private Bevel TradeConfigRiskBevel2;
        private Label RiskRangeUnits_label;
        private Label QuantityIncreaseShort_Label;
        private Label QuantityIncreaseLong_Label;
        private CheckBox IncreasePositionBySignal_CheckBox;
        private TextBox QuantityIncreaseShort_TextBox;
        private TextBox QuantityIncreaseLong_TextBox;
        private CheckBox OpenOrderWaitingEnabled_CheckBox;
        private CheckBox CloseOrderWaitingEnabled_CheckBox;
        private ComboBox TakeSizeUnits_ComboBox;
        /// <summary>
        /// The stop-loss indicator, take indicator and zero-stop settings are each split into a
        /// selector panel and a parameters panel, six panels in total, so their visibility can be
        /// set separately.
        /// </summary>
        private Panel StopLossIndicatorParams_Panel;
        private Panel StopLossIndicator_Panel;
        private Panel TakeIndicatorParams_Panel;
        private Panel TakeIndicator_Panel;
        private Panel ZeroStopParams_Panel;
        private Panel UseZeroStop_Panel;
        private PictureBox DeltaStopLock_PictureBox;
        private PictureBox TakeSizeLock_PictureBox;
        private Panel OpenOrderType_Panel;
        /// <summary>
        /// The "С" in "Сoefficient" is Cyrillic, here and in the matching close-order panel below.
        /// </summary>
        private Panel OpenOrderCoefficient_Panel;
        private Panel OpenOrdersOptions_Panel;
        private Panel CloseOrderType_Panel;
        private Panel CloseOrderCoefficient_Panel;
        private Panel CloseOrdersOptions_Panel;
        /// <summary>
        /// The open-order algorithm choice is a checkbox plus a combo box. The iceberg and ladder
        /// panels that follow hold the settings for each algorithm, and the close side declares the
        /// same arrangement.
        /// </summary>
        private ComboBox OpenOrderAlgo_CB;
        private CheckBox OpenOrderUseAlgo_CheckBox;
        private Panel OpenOrderIceberg_Panel;
        private Label OpenOrderIcebergDelay_Label;
        private Label OpenOrderIcebergPricesScatter_Label;
        private NumericUpDown OpenOrderIcebergPricesScatter_NUD;
        private NumericUpDown OpenOrderIcebergLotsScatter_NUD;
        private Label OpenOrderIcebergLotsScatter_Label;
        private Label OpenOrderIcebergVisLabel;
        private NumericUpDown OpenOrderIcebergDelay_NUD;
        private NumericUpDown OpenOrderIcebergVisibleQuantity_NUD;
        private Bevel bevel1;
        /// <summary>
        /// The ladder is set by its direction, first-level quantity, indent, step and lot
        /// multiplier; the indent, step and multiplier each have their own units or type combo box,
        /// so every number is read together with its combo selection.
        /// </summary>
        private Panel OpenOrderLadder_Panel;
        private ComboBox OpenOrderLadderLotsMultiplierType_CB;
        private CheckBox OpenOrderLadderInstantlyCreateOrders_CB;
        private ComboBox OpenOrderLadderDirection_CB;
        private Label OpenOrderLadderDirection_Label;
        private Label OpenOrderLadderFirstLevel_Label;
        private Label OpenOrderLadderIndent_Label;
        private NumericUpDown OpenOrderLadderFirstLevelQuantity_NUD;
        private NumericUpDown OpenOrderLadderStepValue_NUD;
        private NumericUpDown OpenOrderLadderIndent_NUD;
        private NumericUpDown OpenOrderLadderLotsMultiplier_NUD;
        private ComboBox OpenOrderLadderIndentUnits_CB;
        private ComboBox OpenOrderLadderStepUnits_CB;
        private Label OpenOrderLadderStep_Label;
        private Bevel bevel2;
        /// <summary>
        /// The close-order ladder and iceberg fields that follow mirror the open-order fields name
        /// for name, with Close in place of Open, so code written for one side maps onto the other
        /// by that substitution.
        /// </summary>
        private Panel CloseOrderLadder_Panel;
        private Panel CloseOrderIceberg_Panel;
        private Bevel bevel3;
        private Label CloseOrderIcebergDelay_Label;
        private Label CloseOrderIcebergPricesScatter_Label;
        private NumericUpDown CloseOrderIcebergPricesScatter_NUD;
        private NumericUpDown CloseOrderIcebergLotsScatter_NUD;
        private Label CloseOrderIcebergLotsScatter_Label;
        private Label CloseOrderIcebergVisLabel;
        private NumericUpDown CloseOrderIcebergDelay_NUD;
        private NumericUpDown CloseOrderIcebergVisibleQuantity_NUD;
        private ComboBox CloseOrderAlgo_CB;
        private CheckBox CloseOrderUseAlgo_CheckBox;
        private Bevel bevel4;
        private ComboBox CloseOrderLadderLotsMultiplierType_CB;
        private CheckBox CloseOrderLadderInstantlyCreateOrders_CB;
        private ComboBox CloseOrderLadderDirection_CB;
        private Label CloseOrderLadderDirection_Label;
        private Label CloseOrderLadderFirstLevel_Label;
        private Label CloseOrderLadderIndent_Label;
        private NumericUpDown CloseOrderLadderFirstLevelQuantity_NUD;
        private NumericUpDown CloseOrderLadderStepValue_NUD;
        private NumericUpDown CloseOrderLadderIndent_NUD;
        private NumericUpDown CloseOrderLadderLotsMultiplier_NUD;
        private ComboBox CloseOrderLadderIndentUnits_CB;
        private ComboBox CloseOrderLadderStepUnits_CB;
        /// <summary>
        /// This label is the last field declared; the ShowWithoutActivation override comes after
        /// the field list.
        /// </summary>
        private Label CloseOrderLadderStep_Label;


        //-------------------------------------------protected
        protected override bool ShowWithoutActivation
        {
            // ShowWithoutActivation returning true lets Show() display the dialog without
            // activating it, so keyboard focus stays in whichever window had it. Windows Forms
            // reads this when the window handle is created, so the value has to be fixed before
            // the first Show.
            get { return true; }
        }
    }
}
