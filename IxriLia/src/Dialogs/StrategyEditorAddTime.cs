/*
 * Dialog that collects a daily time window and an optional set of weekdays, then either creates a
 * new time condition in the strategy configuration or overwrites the parameters of an existing
 * one. The controls are data-bound to a private helper object. The confirm handler reads only that
 * helper, never the controls. Weekdays are numbered Sunday = 0 through Saturday = 6, and that
 * numbering is used both when loading an edited condition and when saving. The editing constructor
 * first runs the creating one, then marks the condition as edited and copies its stored values
 * into the helper.
 */
using IxriLia.Strategy;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using CysaNix;
using CysaNix.Config;

namespace IxriLia.Dialogs
{
    /// <summary>
    /// Форма для добавления и редактирования условий типа TimeCondition
    /// </summary>
    public class StrategyEditorAddTime : Form
    {
        /// <summary>
        /// Класс для хранения временных параметров и создания на их основе объекта-условия
        /// </summary>
        [Obfuscation(Feature = "properties renaming")]
        private class AddConditionHelper
        {
            /// <summary>
            /// Only the hour, minute and second of these values are ever stored. The date part
            /// exists only so the pickers hold a valid DateTime.
            /// </summary>
            public DateTime StartTime { get; set; }
            public DateTime EndTime { get; set; }
            public bool DayOfWeekFilter { get; set; }
            public bool Monday { get; set; }
            public bool Tuesday { get; set; }
            public bool Wednesday { get; set; }
            public bool Thursday { get; set; }
            public bool Friday { get; set; }
            public bool Saturday { get; set; }
            public bool Sunday { get; set; }

            /// <summary>
            /// The signal whose condition list receives a newly created condition in
            /// AddButton_Click.
            /// </summary>
            public SignalType Signal;

            /// <summary>
            /// Конструктор объекта
            /// </summary>
            /// <param name="Signal">Сигнал, к которому относится успловие</param>
            public AddConditionHelper(SignalType Signal)
			{
                this.Signal = Signal;

                // Default window is 10:00 to 18:45 on a fixed date. The date is discarded when
                // TimeParams is built.
                StartTime = new DateTime(2013, 1, 1, 10, 0, 0);
                EndTime = new DateTime(2013, 1, 1, 18, 45, 0);

                // The filter is off by default. Monday to Friday are preselected, so switching the
                // filter on starts from a working week.
                DayOfWeekFilter = false;
                Monday = true;
                Tuesday = true;
                Wednesday = true;
                Thursday = true;
                Friday = true;
                Saturday = false;
                Sunday = false;
			}
        }

        /// <summary>
        /// Конфигурация стратегии
        /// </summary>
		CustomStrategyConfig Config;
        /// <summary>
        /// Объект, хранящий временные параметры условия
        /// </summary>
        AddConditionHelper Helper;
        /// <summary>
        /// Условие, которое нужно редактировать (null для создания нового условия)
        /// </summary>
		ConditionID EditedCondition;
        /// <summary>
        /// Номер новой группы условий
        /// </summary>
		int GroupID;
        /// <summary>
        /// ID нового условия
        /// </summary>
        public int ResultID;

        private IContainer components;
        private GroupBox DayOfWeekGroupBox;
        private CheckBox SundayCheckBox;
        private CheckBox SaturdayCheckBox;
        private CheckBox FridayCheckBox;
        private CheckBox ThursdayCheckBox;
        private CheckBox WednesdayCheckBox;
        private CheckBox TuesdayCheckBox;
        private CheckBox MondayCheckBox;
        private CheckBox DayOfWeekFilterCheckBox;
        private GroupBox groupBox2;
        private Label label2;
        private Label label1;
        private Button button2;
        private Button AddButton;
        private DateTimePicker StartDateTimePicker;
        private DateTimePicker EndDateTimePicker;

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="Cfg">Конфигурация стратегии</param>
        /// <param name="Signal">Сигнал, к которому относится условие</param>
        /// <param name="GroupID">Номер (ID) группы, к которой относится условие</param>
        public StrategyEditorAddTime(CustomStrategyConfig Cfg, SignalType Signal, int GroupID)
        {
            // The controls must exist before the bindings below can be attached to them.
            InitializeComponent();

			Config = Cfg;
			this.GroupID = GroupID;

            // The helper is the single binding source, and AddButton_Click reads the user's
            // choices back from it.
            Helper = new AddConditionHelper(Signal);

            // The picker bindings use the default update mode, which writes on validation. The
            // check boxes use OnPropertyChanged, so each click reaches the helper at once.
            StartDateTimePicker.DataBindings.Add("Value", Helper, "StartTime", true);
            EndDateTimePicker.DataBindings.Add("Value", Helper, "EndTime", true);
            DayOfWeekFilterCheckBox.DataBindings.Add("Checked", Helper, "DayOfWeekFilter", true, DataSourceUpdateMode.OnPropertyChanged);
            // Binding Enabled to the same flag greys out the weekday boxes while the filter is
            // off.
            DayOfWeekGroupBox.DataBindings.Add("Enabled", Helper, "DayOfWeekFilter", true, DataSourceUpdateMode.OnPropertyChanged);
            MondayCheckBox.DataBindings.Add("Checked", Helper, "Monday", true, DataSourceUpdateMode.OnPropertyChanged);
            TuesdayCheckBox.DataBindings.Add("Checked", Helper, "Tuesday", true, DataSourceUpdateMode.OnPropertyChanged);
            WednesdayCheckBox.DataBindings.Add("Checked", Helper, "Wednesday", true, DataSourceUpdateMode.OnPropertyChanged);
            ThursdayCheckBox.DataBindings.Add("Checked", Helper, "Thursday", true, DataSourceUpdateMode.OnPropertyChanged);
            FridayCheckBox.DataBindings.Add("Checked", Helper, "Friday", true, DataSourceUpdateMode.OnPropertyChanged);
            SaturdayCheckBox.DataBindings.Add("Checked", Helper, "Saturday", true, DataSourceUpdateMode.OnPropertyChanged);
            SundayCheckBox.DataBindings.Add("Checked", Helper, "Sunday", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="Cfg">Конфигурация стратегии</param>
        /// <param name="Signal">Сигнал, к которому относится условие</param>
        /// <param name="Condition">Редактируемое условие</param>
        public StrategyEditorAddTime(CustomStrategyConfig Cfg, SignalType Signal, ConditionID Condition) : this(Cfg, Signal, Condition.Group_ID)
        {
            // A non-null EditedCondition switches AddButton_Click from creating to updating.
            EditedCondition = Condition;

            AddButton.Text = "Изменить";
            Text = "Редактирование интервала времени";

            // When the condition has no time parameters yet, the helper keeps its constructor
            // defaults.
            if (EditedCondition.TimeParams != null)
            {
                // The stored span is added to the fixed date, so a Start of 09:30 shows as 09:30
                // in the picker.
                Helper.StartTime = new DateTime(2013, 1, 1).Add(EditedCondition.TimeParams.Start);
                Helper.EndTime = new DateTime(2013, 1, 1).Add(EditedCondition.TimeParams.End);
                Helper.DayOfWeekFilter = EditedCondition.TimeParams.DayOfWeekFilter;
                // A box is checked if its number appears anywhere in DaysOfWeek, so order and
                // duplicates in the array do not matter.
                Helper.Monday = Array.Exists(EditedCondition.TimeParams.DaysOfWeek, a => a == 1);
                Helper.Tuesday = Array.Exists(EditedCondition.TimeParams.DaysOfWeek, a => a == 2);
                Helper.Wednesday = Array.Exists(EditedCondition.TimeParams.DaysOfWeek, a => a == 3);
                Helper.Thursday = Array.Exists(EditedCondition.TimeParams.DaysOfWeek, a => a == 4);
                Helper.Friday = Array.Exists(EditedCondition.TimeParams.DaysOfWeek, a => a == 5);
                Helper.Saturday = Array.Exists(EditedCondition.TimeParams.DaysOfWeek, a => a == 6);
                Helper.Sunday = Array.Exists(EditedCondition.TimeParams.DaysOfWeek, a => a == 0);
            }
        }

        /// <summary>
        /// Builds TimeParams from the helper, commits them to the configuration and closes the
        /// dialog with OK.
        /// </summary>
        private void AddButton_Click(object sender, EventArgs e)
        {
            // Weekdays are collected even when the filter is off, so the user's selection is kept
            // in the saved parameters.
            var DOW = new List<int>();
            if (Helper.Monday) DOW.Add(1);
            if (Helper.Tuesday) DOW.Add(2);
            if (Helper.Wednesday) DOW.Add(3);
            if (Helper.Thursday) DOW.Add(4);
            if (Helper.Friday) DOW.Add(5);
            if (Helper.Saturday) DOW.Add(6);
            // Sunday is appended last, so all seven days give [1,2,3,4,5,6,0] and the default
            // gives [1,2,3,4,5].
            if (Helper.Sunday) DOW.Add(0);

            // Milliseconds and the date are dropped. End is not compared with Start, so a window
            // such as 22:00 to 02:00 is stored as entered.
            var TP = new TimeParams(new TimeSpan(Helper.StartTime.Hour, Helper.StartTime.Minute, Helper.StartTime.Second),
                new TimeSpan(Helper.EndTime.Hour, Helper.EndTime.Minute, Helper.EndTime.Second), Helper.DayOfWeekFilter, DOW.ToArray());

            if (EditedCondition != null)
            {
                // The edited object is updated in place, and ResultID is left unchanged in this
                // branch.
                EditedCondition.TimeParams = TP;
            }
            else
            {
                var newCond = new ConditionID(Config, ConditionType.datetime, 0, GroupID, 0, TP);
                // The condition is appended to the list for the helper's signal. Its UID is
                // exposed through ResultID for the caller to read after an OK result.
                Config.GetListOfConditionID(Helper.Signal).Add(newCond);
                ResultID = newCond.UID;
            }

            // Callers of ShowDialog can tell confirm from cancel, because the cancel button
            // returns Cancel through its own DialogResult property without a handler.
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // Releases the components container only when disposing managed resources and the
                // container exists.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The weekday boxes go inside DayOfWeekGroupBox, the pickers and labels
        /// inside groupBox2, and only AddButton gets a Click handler.
        /// </summary>
        private void InitializeComponent()
        {
            DayOfWeekGroupBox = new GroupBox();
            SundayCheckBox = new CheckBox();
            SaturdayCheckBox = new CheckBox();
            FridayCheckBox = new CheckBox();
            ThursdayCheckBox = new CheckBox();
            WednesdayCheckBox = new CheckBox();
            TuesdayCheckBox = new CheckBox();
            MondayCheckBox = new CheckBox();
            DayOfWeekFilterCheckBox = new CheckBox();
            groupBox2 = new GroupBox();
            EndDateTimePicker = new DateTimePicker();
            StartDateTimePicker = new DateTimePicker();
            label2 = new Label();
            label1 = new Label();
            button2 = new Button();
            AddButton = new Button();
            DayOfWeekGroupBox.SuspendLayout();
            groupBox2.SuspendLayout();
            SuspendLayout();
            //
            // DayOfWeekGroupBox
            //
            DayOfWeekGroupBox.Controls.Add(SundayCheckBox);
            DayOfWeekGroupBox.Controls.Add(SaturdayCheckBox);
            DayOfWeekGroupBox.Controls.Add(FridayCheckBox);
            DayOfWeekGroupBox.Controls.Add(ThursdayCheckBox);
            DayOfWeekGroupBox.Controls.Add(WednesdayCheckBox);
            DayOfWeekGroupBox.Controls.Add(TuesdayCheckBox);
            DayOfWeekGroupBox.Controls.Add(MondayCheckBox);
            DayOfWeekGroupBox.Location = new Point(8, 81);
            DayOfWeekGroupBox.Name = "DayOfWeekGroupBox";
            DayOfWeekGroupBox.Size = new Size(320, 45);
            DayOfWeekGroupBox.TabIndex = 0;
            DayOfWeekGroupBox.TabStop = false;
            DayOfWeekGroupBox.Text = "День недели";
            //
            // SundayCheckBox
            //
            SundayCheckBox.AutoSize = true;
            SundayCheckBox.Location = new Point(276, 19);
            SundayCheckBox.Name = "SundayCheckBox";
            SundayCheckBox.Size = new Size(39, 17);
            SundayCheckBox.TabIndex = 3;
            SundayCheckBox.Text = "Вс";
            SundayCheckBox.UseVisualStyleBackColor = true;
            //
            // SaturdayCheckBox
            //
            SaturdayCheckBox.AutoSize = true;
            SaturdayCheckBox.Location = new Point(231, 19);
            SaturdayCheckBox.Name = "SaturdayCheckBox";
            SaturdayCheckBox.Size = new Size(39, 17);
            SaturdayCheckBox.TabIndex = 3;
            SaturdayCheckBox.Text = "Сб";
            SaturdayCheckBox.UseVisualStyleBackColor = true;
            //
            // FridayCheckBox
            //
            FridayCheckBox.AutoSize = true;
            FridayCheckBox.Location = new Point(186, 19);
            FridayCheckBox.Name = "FridayCheckBox";
            FridayCheckBox.Size = new Size(39, 17);
            FridayCheckBox.TabIndex = 3;
            FridayCheckBox.Text = "Пт";
            FridayCheckBox.UseVisualStyleBackColor = true;
            //
            // ThursdayCheckBox
            //
            ThursdayCheckBox.AutoSize = true;
            ThursdayCheckBox.Location = new Point(141, 19);
            ThursdayCheckBox.Name = "ThursdayCheckBox";
            ThursdayCheckBox.Size = new Size(39, 17);
            ThursdayCheckBox.TabIndex = 3;
            ThursdayCheckBox.Text = "Чт";
            ThursdayCheckBox.UseVisualStyleBackColor = true;
            //
            // WednesdayCheckBox
            //
            WednesdayCheckBox.AutoSize = true;
            WednesdayCheckBox.Location = new Point(96, 19);
            WednesdayCheckBox.Name = "WednesdayCheckBox";
            WednesdayCheckBox.Size = new Size(39, 17);
            WednesdayCheckBox.TabIndex = 2;
            WednesdayCheckBox.Text = "Ср";
            WednesdayCheckBox.UseVisualStyleBackColor = true;
            //
            // TuesdayCheckBox
            //
            TuesdayCheckBox.AutoSize = true;
            TuesdayCheckBox.Location = new Point(52, 19);
            TuesdayCheckBox.Name = "TuesdayCheckBox";
            TuesdayCheckBox.Size = new Size(38, 17);
            TuesdayCheckBox.TabIndex = 1;
            TuesdayCheckBox.Text = "Вт";
            TuesdayCheckBox.UseVisualStyleBackColor = true;
            //
            // MondayCheckBox
            //
            MondayCheckBox.AutoSize = true;
            MondayCheckBox.Location = new Point(6, 19);
            MondayCheckBox.Name = "MondayCheckBox";
            MondayCheckBox.Size = new Size(40, 17);
            MondayCheckBox.TabIndex = 0;
            MondayCheckBox.Text = "Пн";
            MondayCheckBox.UseVisualStyleBackColor = true;
            //
            // DayOfWeekFilterCheckBox
            //
            DayOfWeekFilterCheckBox.AutoSize = true;
            DayOfWeekFilterCheckBox.Location = new Point(8, 58);
            DayOfWeekFilterCheckBox.Name = "DayOfWeekFilterCheckBox";
            DayOfWeekFilterCheckBox.Size = new Size(92, 17);
            DayOfWeekFilterCheckBox.TabIndex = 0;
            DayOfWeekFilterCheckBox.Text = "День недели";
            DayOfWeekFilterCheckBox.UseVisualStyleBackColor = true;
            //
            // groupBox2
            //
            groupBox2.Controls.Add(EndDateTimePicker);
            groupBox2.Controls.Add(StartDateTimePicker);
            groupBox2.Controls.Add(label2);
            groupBox2.Controls.Add(label1);
            groupBox2.Location = new Point(8, 6);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(320, 46);
            groupBox2.TabIndex = 1;
            groupBox2.TabStop = false;
            groupBox2.Text = "Временной интервал";
            //
            // EndDateTimePicker
            //
            EndDateTimePicker.Checked = false;
            EndDateTimePicker.Format = DateTimePickerFormat.Time;
            EndDateTimePicker.Location = new Point(215, 18);
            EndDateTimePicker.Name = "EndDateTimePicker";
            EndDateTimePicker.ShowUpDown = true;
            EndDateTimePicker.Size = new Size(99, 20);
            EndDateTimePicker.TabIndex = 3;
            //
            // StartDateTimePicker
            //
            StartDateTimePicker.Checked = false;
            StartDateTimePicker.Format = DateTimePickerFormat.Time;
            StartDateTimePicker.Location = new Point(54, 18);
            StartDateTimePicker.Name = "StartDateTimePicker";
            StartDateTimePicker.ShowUpDown = true;
            StartDateTimePicker.Size = new Size(99, 20);
            StartDateTimePicker.TabIndex = 3;
            //
            // label2
            //
            label2.AutoSize = true;
            label2.Location = new Point(172, 22);
            label2.Name = "label2";
            label2.Size = new Size(38, 13);
            label2.TabIndex = 2;
            label2.Text = "Конец";
            //
            // label1
            //
            label1.AutoSize = true;
            label1.Location = new Point(7, 22);
            label1.Name = "label1";
            label1.Size = new Size(44, 13);
            label1.TabIndex = 1;
            label1.Text = "Начало";
            //
            // button2
            //
            button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button2.DialogResult = DialogResult.Cancel;
            button2.Location = new Point(173, 136);
            button2.Name = "button2";
            button2.Size = new Size(90, 27);
            button2.TabIndex = 7;
            button2.Text = "Отмена";
            button2.UseVisualStyleBackColor = true;
            //
            // AddButton
            //
            AddButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            AddButton.Location = new Point(74, 136);
            AddButton.Name = "AddButton";
            AddButton.Size = new Size(90, 27);
            AddButton.TabIndex = 6;
            AddButton.Text = "Добавить";
            AddButton.UseVisualStyleBackColor = true;
            AddButton.Click += new EventHandler(AddButton_Click);
            //
            // StrategyEditorAddTime
            //
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(337, 171);
            Controls.Add(button2);
            Controls.Add(AddButton);
            Controls.Add(groupBox2);
            Controls.Add(DayOfWeekGroupBox);
            Controls.Add(DayOfWeekFilterCheckBox);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "StrategyEditorAddTime";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Добавление интервала времени";
            DayOfWeekGroupBox.ResumeLayout(false);
            DayOfWeekGroupBox.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
