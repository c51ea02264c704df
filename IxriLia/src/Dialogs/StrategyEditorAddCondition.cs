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
    /// Форма для добавления и редактирования условия по одному индикатору (тип indicator)
    /// </summary>
    public partial class StrategyEditorAddCondition : Form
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
        public StrategyEditorAddCondition(CustomStrategyConfig Cfg, SignalType Signal, int GroupID)
        {
            InitializeComponent();

            Config = Cfg;
            this.Signal = Signal;
            this.GroupID = GroupID;

            // Built-in indicators from the CysaNix catalogue and the strategy's own custom ones.
            IndicatorComboBox.Items.AddRange(Cfg.GetAvailableIndicators().Cast<object>().ToArray());
            if (IndicatorComboBox.Items.Count > 0) IndicatorComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="Cfg">Конфигурация стратегии</param>
        /// <param name="Signal">Сигнал, к которому относится условие</param>
        /// <param name="Condition">Редактируемое условие</param>
        public StrategyEditorAddCondition(CustomStrategyConfig Cfg, SignalType Signal, ConditionID Condition) : this(Cfg, Signal, Condition.Group_ID)
        {
            EditedCondition = Condition;

            AddButton.Text = "Изменить";
            Text = "Редактирование условия";

            IndParams P = Condition.IndParams;
            if (P != null)
            {
                IndicatorComboBox.SelectedIndex = IndicatorComboBox.Items.Cast<IndicatorName>().ToList()
                    .FindIndex(a => a.Indicator == P.Indicator && a.CustomIndicatorID == P.CustomIndicatorID);
                IndexNumericUpDown.Value = P.Index;
                ConditionComboBox.SelectedItem = ConditionComboBox.Items.Cast<IConditionInd>().FirstOrDefault(a => a.ID == Condition.ID);
                CandleNumericUpDown.Value = Math.Min(P.CandleIndex, CandleNumericUpDown.Maximum);
                if (P.CurveIndex < CurveComboBox.Items.Count) CurveComboBox.SelectedIndex = P.CurveIndex;
            }
        }

        /// <summary>
        /// Условия и линии выбранного индикатора.
        /// </summary>
        private void IndicatorComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ConditionComboBox.Items.Clear();
            CurveComboBox.Items.Clear();
            if (IndicatorComboBox.SelectedIndex < 0) return;

            IndicatorName Ind = (IndicatorName)IndicatorComboBox.SelectedItem;
            IConditionOfindicator Conditions = Ind.Indicator == IndicatorType.CustomIndicator ?
                Config.GetCustomIndicatorConditions(Ind.CustomIndicatorID) :
                CustomStrategyHelper.IndicatorsList.Single(a => a.IndType == Ind.Indicator);
            ConditionComboBox.Items.AddRange(Conditions.ConditionList.ToArray());
            CurveComboBox.Items.AddRange(Config.GetIndicatorCurvesList(Ind).ToArray());
            if (ConditionComboBox.Items.Count > 0) ConditionComboBox.SelectedIndex = 0;
            if (CurveComboBox.Items.Count > 0) CurveComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Свеча и линия выбираются только для условий, которые их используют.
        /// </summary>
        private void ConditionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            IConditionInd Cond = ConditionComboBox.SelectedItem as IConditionInd;
            CandleNumericUpDown.Enabled = Cond != null && Cond.CandleSelection;
            CurveComboBox.Enabled = Cond != null && Cond.CurveSelection;
            DescriptionLabel.Text = Cond == null ? string.Empty : Cond.Description;
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            IConditionInd Cond = ConditionComboBox.SelectedItem as IConditionInd;
            if (IndicatorComboBox.SelectedIndex < 0 || Cond == null) return;

            IndicatorName Ind = (IndicatorName)IndicatorComboBox.SelectedItem;
            var P = new IndParams(Ind.Indicator, Ind.CustomIndicatorID, (int)IndexNumericUpDown.Value,
                Cond.CandleSelection ? (int)CandleNumericUpDown.Value : 0,
                Cond.CurveSelection ? Math.Max(CurveComboBox.SelectedIndex, 0) : 0);

            if (EditedCondition != null)
            {
                // The cached condition instance was built from the old ID and parameters.
                EditedCondition.ID = Cond.ID;
                EditedCondition.IndParams = P;
                EditedCondition.ResetInstance();
            }
            else
            {
                var newCond = new ConditionID(Config, ConditionType.indicator, Cond.ID, GroupID, 0, P);
                Config.GetListOfConditionID(Signal).Add(newCond);
                ResultID = newCond.UID;
            }

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
