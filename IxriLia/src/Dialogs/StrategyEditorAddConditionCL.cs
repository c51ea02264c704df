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
    /// Форма для добавления и редактирования условия сравнения индикатора с уровнем (тип crosslevel)
    /// или с сеткой уровней (тип gridlevels)
    /// </summary>
    public partial class StrategyEditorAddConditionCL : Form
    {
        /// <summary>
        /// Конфигурация стратегии
        /// </summary>
        CustomStrategyConfig Config;
        /// <summary>
        /// Одиночный уровень или сетка уровней
        /// </summary>
        LevelType LType;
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
        /// <param name="LType">Одиночный уровень или сетка уровней</param>
        /// <param name="Signal">Сигнал, к которому относится условие</param>
        /// <param name="GroupID">Номер (ID) группы, к которой относится условие</param>
        /// <param name="Params">Начальные параметры (null - по умолчанию); для сетки - GridLevelsParams</param>
        public StrategyEditorAddConditionCL(CustomStrategyConfig Cfg, LevelType LType, SignalType Signal, int GroupID, CrossLevelParams Params)
        {
            InitializeComponent();

            Config = Cfg;
            this.LType = LType;
            this.Signal = Signal;
            this.GroupID = GroupID;

            bool Grid = LType == LevelType.Grid;
            if (Grid)
            {
                Text = "Добавление условия по сетке уровней";
                LevelLabel.Text = "Сетка уровней:";
                ConditionComboBox.Items.AddRange(CustomStrategyHelper.GridLevelsConditionList.ToArray());
            }
            else
            {
                ConditionComboBox.Items.AddRange(CustomStrategyHelper.CrossLevelConditionList.ToArray());
            }
            GridGroupBox.Visible = Grid;
            if (!Grid) ClientSize = new System.Drawing.Size(ClientSize.Width, ClientSize.Height - GridGroupBox.Height);

            IndicatorComboBox.Items.AddRange(Cfg.GetAvailableIndicators().Cast<object>().ToArray());
            // Levels of this type, then a new one that is added to the strategy only if chosen.
            LevelComboBox.Items.AddRange(Cfg.Levels.Where(a => a.LType == LType).ToArray());
            LevelComboBox.Items.Add(StrategyEditorAddLevel.NewLevel(Cfg, LType));

            Params = Params ?? new CrossLevelParams();
            IndicatorComboBox.SelectedIndex = Math.Max(IndicatorComboBox.Items.Cast<IndicatorName>().ToList()
                .FindIndex(a => a.Indicator == Params.Indicator && a.CustomIndicatorID == Params.CustomIndicatorID), Math.Min(0, IndicatorComboBox.Items.Count - 1));
            IndexNumericUpDown.Value = Math.Min(Params.Index, IndexNumericUpDown.Maximum);
            if (Params.CurveIndex < CurveComboBox.Items.Count) CurveComboBox.SelectedIndex = Params.CurveIndex;
            CandleNumericUpDown.Value = Math.Min(Params.CandleIndex, CandleNumericUpDown.Maximum);
            LevelComboBox.SelectedIndex = Math.Max(LevelComboBox.Items.Cast<LevelID>().ToList().FindIndex(a => a.ID == Params.LevelId), 0);
            if (Params is GridLevelsParams GP)
            {
                NumCandlesNumericUpDown.Value = Math.Max(Math.Min(GP.NumCandles, NumCandlesNumericUpDown.Maximum), NumCandlesNumericUpDown.Minimum);
                NumLevelsNumericUpDown.Value = Math.Max(Math.Min(GP.NumLevels, NumLevelsNumericUpDown.Maximum), NumLevelsNumericUpDown.Minimum);
                NumOfTimesNumericUpDown.Value = Math.Max(Math.Min(GP.NumOfTimes, NumOfTimesNumericUpDown.Maximum), NumOfTimesNumericUpDown.Minimum);
            }
            if (ConditionComboBox.Items.Count > 0) ConditionComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="Cfg">Конфигурация стратегии</param>
        /// <param name="LType">Одиночный уровень или сетка уровней</param>
        /// <param name="Signal">Сигнал, к которому относится условие</param>
        /// <param name="Condition">Редактируемое условие</param>
        public StrategyEditorAddConditionCL(CustomStrategyConfig Cfg, LevelType LType, SignalType Signal, ConditionID Condition)
            : this(Cfg, LType, Signal, Condition.Group_ID, LType == LevelType.Grid ? Condition.GridLevelsParams : Condition.CrossLevelParams)
        {
            EditedCondition = Condition;

            AddButton.Text = "Изменить";
            Text = "Редактирование условия";
            ConditionComboBox.SelectedItem = ConditionComboBox.Items.Cast<ICondition>().FirstOrDefault(a => a.ID == Condition.ID);
        }

        /// <summary>
        /// Линии выбранного индикатора.
        /// </summary>
        private void IndicatorComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            CurveComboBox.Items.Clear();
            if (IndicatorComboBox.SelectedIndex < 0) return;
            CurveComboBox.Items.AddRange(Config.GetIndicatorCurvesList((IndicatorName)IndicatorComboBox.SelectedItem).ToArray());
            if (CurveComboBox.Items.Count > 0) CurveComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Для сетки уровней доступны только те параметры, которые использует выбранное условие.
        /// </summary>
        private void ConditionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ICondition Cond = ConditionComboBox.SelectedItem as ICondition;
            DescriptionLabel.Text = Cond == null ? string.Empty : Cond.Description;
            IConditionGridLevels GCond = Cond as IConditionGridLevels;
            CandleNumericUpDown.Enabled = GCond == null || GCond.CandleSelection;
            NumCandlesNumericUpDown.Enabled = GCond != null && GCond.NumCandles;
            NumLevelsNumericUpDown.Enabled = GCond != null && GCond.NumLevels;
            NumOfTimesNumericUpDown.Enabled = GCond != null && GCond.NumOfTimes;
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            ICondition Cond = ConditionComboBox.SelectedItem as ICondition;
            LevelID Level = LevelComboBox.SelectedItem as LevelID;
            if (Cond == null || Level == null || IndicatorComboBox.SelectedIndex < 0) return;

            // The placeholder level is added on first use; the editor then rebuilds the Levels branch.
            if (!Config.Levels.Contains(Level)) Config.Levels.Add(Level);

            IndicatorName Ind = (IndicatorName)IndicatorComboBox.SelectedItem;
            int Index = (int)IndexNumericUpDown.Value;
            int Curve = Math.Max(CurveComboBox.SelectedIndex, 0);
            int Candle = CandleNumericUpDown.Enabled ? (int)CandleNumericUpDown.Value : 0;
            ConditionType CondType;
            object P;
            if (LType == LevelType.Grid)
            {
                CondType = ConditionType.gridlevels;
                P = new GridLevelsParams(Ind.Indicator, Ind.CustomIndicatorID, Index, Curve, Candle, Level.ID)
                {
                    NumCandles = NumCandlesNumericUpDown.Enabled ? (int)NumCandlesNumericUpDown.Value : 0,
                    NumLevels = NumLevelsNumericUpDown.Enabled ? (int)NumLevelsNumericUpDown.Value : 0,
                    NumOfTimes = NumOfTimesNumericUpDown.Enabled ? (int)NumOfTimesNumericUpDown.Value : 0
                };
            }
            else
            {
                CondType = ConditionType.crosslevel;
                P = new CrossLevelParams(Ind.Indicator, Ind.CustomIndicatorID, Index, Curve, Candle, Level.ID);
            }

            if (EditedCondition != null)
            {
                // The cached condition instance was built from the old ID and parameters.
                EditedCondition.ID = Cond.ID;
                if (LType == LevelType.Grid) EditedCondition.GridLevelsParams = (GridLevelsParams)P;
                else EditedCondition.CrossLevelParams = (CrossLevelParams)P;
                EditedCondition.ResetInstance();
            }
            else
            {
                var newCond = new ConditionID(Config, CondType, Cond.ID, GroupID, 0, P);
                Config.GetListOfConditionID(Signal).Add(newCond);
                ResultID = newCond.UID;
            }

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
