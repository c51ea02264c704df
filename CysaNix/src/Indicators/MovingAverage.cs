/*
 * Describes the moving average indicator to the strategy UI: one curve, a graph identifier
 * defaulting to "MA", and the settings controls that cond_1 and cond_2 read by key in GetResult to
 * build a stepped price-level ladder. The keys must match those conditions' Fields lists and
 * getControlValue calls. Combo boxes are read as selected indices, and text boxes as strings
 * passed through toDecimal.
 */
using System;
using System.Collections.Generic;

namespace CysaNix.Indicators
{
    public partial class MovingAverage : ConditionOfindicatorBase, IConditionOfindicator
    {
        public MovingAverage()
            : base(StrategyInterface.IndicatorType.MovingAverage)
        {
            NamesCurves.Add("Moving Average");
        }

        public override StrategyInterface.S_GraphID_TextBox GetIndGraphID()
        {
            return new StrategyInterface.S_GraphID_TextBox(IndType, "Идентификатор Moving Average:", "MA");
        }

        public override Dictionary<string, StrategyInterface.S_Control> GetControls()
        {
            Dictionary<string, StrategyInterface.S_Control> _cnt = new Dictionary<string, StrategyInterface.S_Control>();

            _cnt.Add("Price_level", new StrategyInterface.S_TextBox()
            {
                LabelText = "Первый ценовой уровень MA:",
                Text = "0",
                ValueType = StrategyInterface.TextBoxValueType.Double,
                Width = 60
            });

            // Index 0 is "Нет" and 1 is "Да". A nonzero index makes the conditions take the close
            // of the bar set below as the base level, and they then refuse daily or longer
            // timeframes.
            _cnt.Add("Price_level_as_firstbar", new StrategyInterface.S_ComboBox()
            {
                LabelText = "Уровень MA по закрытию первого бара:",
                Width = 60,
                Items = new string[] { "Нет", "Да" },
                SelectedItem = 0,
                AllowEdit = false
            });

            DateTime _btime = DateTime.Today;
            // Only the time of day is read, with minutes floored to the chart period; for example,
            // 10:37 on a 15-minute chart matches the 10:30 bar.
            _cnt.Add("Price_level_opentime", new StrategyInterface.S_DateTimePicker()
            {
                LabelText = "Время открытия первого бара MA:",
                Width = 80,
                Format = StrategyInterface.DTPickerFormat.Time,
                Value = _btime.AddHours(10),
                MinDate = (_btime = DateTime.Today).AddHours(4),
                MaxDate = (_btime = DateTime.Today).AddHours(23).AddMinutes(50)
            });

            // Conditions take the absolute value and round it down to a multiple of a positive
            // price step; for example, 0.7 with a step of 0.25 becomes 0.5.
            _cnt.Add("Price_level_step", new StrategyInterface.S_TextBox()
            {
                LabelText = "Шаг ценового уровня MA (пункты):",
                Text = "0",
                ValueType = StrategyInterface.TextBoxValueType.Double,
                Width = 60
            });

            // The conditions use floor(value/2) steps on each side, so 100 gives max = base +
            // 50·step and min = base − 50·step, and 0 pins the level at the base.
            _cnt.Add("Number_of_steps", new StrategyInterface.S_NumericUpDown()
            {
                LabelText = "Число шагов уровня MA вверх/вниз общее:",
                Width = 60,
                Value = 100,
                Min = 0,
                Max = 999999,
                Increment = 2
            });

            // cond_1 compares the MA with level + offset and cond_2 with level − offset; cond_1
            // uses this offset when the position quantity is ≥0, and cond_2 when it is ≤0.
            _cnt.Add("Pips_open", new StrategyInterface.S_TextBox()
            {
                LabelText = "Отступ уровня MA для открытия (пункты):",
                Text = "0",
                ValueType = StrategyInterface.TextBoxValueType.Double,
                Width = 60
            });

            _cnt.Add("Pips_close", new StrategyInterface.S_TextBox()
            {
                LabelText = "Отступ уровня MA для закрытия (пункты):",
                Text = "0",
                ValueType = StrategyInterface.TextBoxValueType.Double,
                Width = 60
            });

            // The index, 0 or 1, is added to CandleIndex to choose which MA value moves the
            // ladder; the signal still compares the MA at CandleIndex.
            _cnt.Add("Price_level_calculate", new StrategyInterface.S_ComboBox()
            {
                LabelText = "Расчет уровня MA по значению:",
                Width = 112,
                Items = new string[] { "Текущее MA", "Предыдущее MA" },
                SelectedItem = 0,
                AllowEdit = false
            });

            _cnt.Add("LogMsg", new StrategyInterface.S_CheckBox()
            {
                LabelText = "Логировать расчет уровней MA",
                Checked = false
            });

            return _cnt;
        }

        public override bool CheckData(ConditionIndParam P, out string Error)
        {
            return base.CheckData(P, out Error, true);
        }
    }
}
