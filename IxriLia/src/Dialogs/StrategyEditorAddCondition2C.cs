/*
 * Dialog that adds or edits a cross condition comparing two indicators, each with its own
 * indicator, index, line, candle and value modifier. The first constructor fills the condition,
 * indicator and modifier lists, then loads both sides through SetSide from the given or default
 * CrossParams. The editing constructor reuses it and then selects the condition whose ID matches.
 * On Add, the fields become a new CrossParams; an edited condition is updated in place, otherwise
 * a new ConditionID is added to the signal's list and its UID is stored in ResultID for the
 * caller.
 */
using IxriLia.Strategy;
using StrategyInterface;
using System;
using System.Linq;
using System.Windows.Forms;

using CysaNix;
using CysaNix.Config;

namespace IxriLia.Dialogs
{
    /// <summary>
    /// Форма для добавления и редактирования универсального условия по двум индикаторам (тип cross)
    /// </summary>
    public partial class StrategyEditorAddCondition2C : Form
    {
        /// <summary>
        /// Конфигурация стратегии
        /// </summary>
        CustomStrategyConfig Config;
        /// <summary>
        /// Сигнал, к которому относится условие
        /// </summary>
        SignalType Signal;
        /// <summary>
        /// Условие, которое нужно редактировать (null для создания нового условия)
        /// </summary>
        ConditionID EditedCondition;
        /// <summary>
        /// Номер группы условий (0 - без группы)
        /// </summary>
        int GroupID;
        /// <summary>
        /// UID нового условия
        /// </summary>
        public int ResultID;

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="Cfg">Конфигурация стратегии</param>
        /// <param name="Signal">Сигнал, к которому относится условие</param>
        /// <param name="GroupID">Номер (ID) группы, к которой относится условие</param>
        /// <param name="Params">Начальные параметры индикаторов (null - по умолчанию)</param>
        public StrategyEditorAddCondition2C(CustomStrategyConfig Cfg, SignalType Signal, int GroupID, CrossParams Params)
        {
            // Must run first: the controls and their event handlers are created there.
            InitializeComponent();

            Config = Cfg;
            this.Signal = Signal;
            this.GroupID = GroupID;

            // Selecting the first condition fires ConditionComboBox_SelectedIndexChanged, which
            // fills in the description.
            ConditionComboBox.Items.AddRange(CustomStrategyHelper.CrossConditionList.ToArray());
            if (ConditionComboBox.Items.Count > 0) ConditionComboBox.SelectedIndex = 0;
            // One array fills both indicator lists, so both sides offer the same items in the same
            // order.
            object[] Indicators = Cfg.GetAvailableIndicators().Cast<object>().ToArray();
            Indicator1ComboBox.Items.AddRange(Indicators);
            Indicator2ComboBox.Items.AddRange(Indicators);
            // The list position is cast to and from IndicatorModifier in SetSide and
            // AddButton_Click, so this order must follow the enum's numeric values.
            string[] Modifiers = new string[] { "Нет", "Множитель", "Процент", "Значение" };
            Modifier1ComboBox.Items.AddRange(Modifiers);
            Modifier2ComboBox.Items.AddRange(Modifiers);

            // With no parameters given, both sides start from a default CrossParams.
            Params = Params ?? new CrossParams();
            // SetSide selects the indicator first, so its change handler fills the line list
            // before the line index is checked against it.
            SetSide(Indicator1ComboBox, Index1NumericUpDown, Curve1ComboBox, Candle1NumericUpDown, Modifier1ComboBox, ModifierValue1NumericUpDown,
                Params.Indicator1, Params.CustomIndicator1ID, Params.Indicator1Index, Params.Curve1Index, Params.Candle1Index, Params.Indicator1Modifier, Params.Indicator1ModifierValue);
            SetSide(Indicator2ComboBox, Index2NumericUpDown, Curve2ComboBox, Candle2NumericUpDown, Modifier2ComboBox, ModifierValue2NumericUpDown,
                Params.Indicator2, Params.CustomIndicator2ID, Params.Indicator2Index, Params.Curve2Index, Params.Candle2Index, Params.Indicator2Modifier, Params.Indicator2ModifierValue);
        }

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="Cfg">Конфигурация стратегии</param>
        /// <param name="Signal">Сигнал, к которому относится условие</param>
        /// <param name="Condition">Редактируемое условие</param>
        public StrategyEditorAddCondition2C(CustomStrategyConfig Cfg, SignalType Signal, ConditionID Condition) : this(Cfg, Signal, Condition.Group_ID, Condition.CrossParams)
        {
            // Stored after the chained constructor so AddButton_Click updates this condition
            // instead of creating one.
            EditedCondition = Condition;

            AddButton.Text = "Изменить";
            Text = "Редактирование универсального условия";
            // If no cross condition has this ID, null is assigned, and AddButton_Click will not
            // save until a condition is chosen.
            ConditionComboBox.SelectedItem = ConditionComboBox.Items.Cast<IConditionIndCross>().FirstOrDefault(a => a.ID == Condition.ID);
        }

        /// <summary>
        /// Заполняет поля одного из индикаторов. Неизвестный индикатор (None) заменяется первым в списке.
        /// </summary>
        private void SetSide(ComboBox Ind, NumericUpDown Index, ComboBox Curve, NumericUpDown Candle, ComboBox Mod, NumericUpDown ModValue,
            IndicatorType IType, int CustomID, int IndIndex, int CurveIndex, int CandleIndex, IndicatorModifier Modifier, decimal ModifierValue)
        {
            // FindIndex returns −1 for an indicator that is not listed. Math.Min(0, Count − 1) is
            // 0 for a non-empty list and −1 for an empty one. So with 5 items an unknown indicator
            // falls back to index 0, while an empty list stays at −1.
            Ind.SelectedIndex = Math.Max(Ind.Items.Cast<IndicatorName>().ToList().FindIndex(a => a.Indicator == IType && a.CustomIndicatorID == CustomID), Math.Min(0, Ind.Items.Count - 1));
            // Values above the control's maximum, 8, are cut down to it.
            Index.Value = Math.Min(IndIndex, Index.Maximum);
            // An out-of-range line index keeps the first line, which the indicator change handler
            // has already chosen.
            if (CurveIndex < Curve.Items.Count) Curve.SelectedIndex = CurveIndex;
            // Candle offsets above 1000 are cut to 1000.
            Candle.Value = Math.Min(CandleIndex, Candle.Maximum);
            Mod.SelectedIndex = (int)Modifier;
            // The value is clamped into ±1000000 so the control accepts it.
            ModValue.Value = Math.Max(Math.Min(ModifierValue, ModValue.Maximum), ModValue.Minimum);
        }

        /// <summary>
        /// Линии выбранного индикатора.
        /// </summary>
        private void IndicatorComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both indicator lists share this handler; the sender decides which line list to
            // rebuild.
            ComboBox Ind = (ComboBox)sender;
            ComboBox Curve = Ind == Indicator1ComboBox ? Curve1ComboBox : Curve2ComboBox;
            Curve.Items.Clear();
            // The line list stays empty while no indicator is selected.
            if (Ind.SelectedIndex < 0) return;
            Curve.Items.AddRange(Config.GetIndicatorCurvesList((IndicatorName)Ind.SelectedItem).ToArray());
            if (Curve.Items.Count > 0) Curve.SelectedIndex = 0;
        }

        private void ConditionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The description is the only thing that follows the condition choice here; all fields
            // stay enabled.
            IConditionIndCross Cond = ConditionComboBox.SelectedItem as IConditionIndCross;
            DescriptionLabel.Text = Cond == null ? string.Empty : Cond.Description;
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            IConditionIndCross Cond = ConditionComboBox.SelectedItem as IConditionIndCross;
            // Nothing is saved until a condition and both indicators are chosen.
            if (Cond == null || Indicator1ComboBox.SelectedIndex < 0 || Indicator2ComboBox.SelectedIndex < 0) return;

            IndicatorName Ind1 = (IndicatorName)Indicator1ComboBox.SelectedItem;
            IndicatorName Ind2 = (IndicatorName)Indicator2ComboBox.SelectedItem;
            // Math.Max turns an empty line or modifier selection (−1) into 0.
            var P = new CrossParams(
                Ind1.Indicator, Ind1.CustomIndicatorID, (int)Index1NumericUpDown.Value, Math.Max(Curve1ComboBox.SelectedIndex, 0), (int)Candle1NumericUpDown.Value,
                (IndicatorModifier)Math.Max(Modifier1ComboBox.SelectedIndex, 0), ModifierValue1NumericUpDown.Value,
                Ind2.Indicator, Ind2.CustomIndicatorID, (int)Index2NumericUpDown.Value, Math.Max(Curve2ComboBox.SelectedIndex, 0), (int)Candle2NumericUpDown.Value,
                (IndicatorModifier)Math.Max(Modifier2ComboBox.SelectedIndex, 0), ModifierValue2NumericUpDown.Value);

            if (EditedCondition != null)
            {
                // The cached condition instance was built from the old ID and parameters.
                EditedCondition.ID = Cond.ID;
                // The new ID and parameters replace the old ones on the same object. ResetInstance
                // then drops the instance cached from the old values.
                EditedCondition.CrossParams = P;
                EditedCondition.ResetInstance();
            }
            else
            {
                // A new condition of type cross in the dialog's group.
                var newCond = new ConditionID(Config, ConditionType.cross, Cond.ID, GroupID, 0, P);
                Config.GetListOfConditionID(Signal).Add(newCond);
                // Only set when a condition is created; when editing, ResultID keeps its default.
                ResultID = newCond.UID;
            }

            // Setting OK before closing lets the caller tell a save from a cancel.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
