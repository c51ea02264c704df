using IxriLia.Strategy;
using StrategyInterface;
using System;
using System.Linq;
using System.Windows.Forms;

namespace IxriLia.Dialogs
{
    /// <summary>
    /// Форма для добавления и редактирования пользовательского индикатора (нестандартный индикатор с заданным числом линий)
    /// </summary>
    public partial class StrategyEditorAddIndicator : Form
    {
        /// <summary>
        /// Конфигурация стратегии
        /// </summary>
        CustomStrategyConfig Config;
        /// <summary>
        /// Индикатор, который нужно редактировать (null для создания нового индикатора)
        /// </summary>
        CustomIndicatorConfig EditedIndicator;
        /// <summary>
        /// ID нового или изменённого индикатора
        /// </summary>
        public int ResultID;

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="Cfg">Конфигурация стратегии</param>
        public StrategyEditorAddIndicator(CustomStrategyConfig Cfg)
        {
            InitializeComponent();

            Config = Cfg;
            ShowIndicator(new CustomIndicatorConfig());
        }

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="Cfg">Конфигурация стратегии</param>
        /// <param name="Indicator">Редактируемый индикатор</param>
        public StrategyEditorAddIndicator(CustomStrategyConfig Cfg, CustomIndicatorConfig Indicator) : this(Cfg)
        {
            EditedIndicator = Indicator;
            ShowIndicator(Indicator);
            AddButton.Text = "Изменить";
            Text = "Редактирование индикатора";
        }

        private void ShowIndicator(CustomIndicatorConfig Ind)
        {
            NameTextBox.Text = Ind.Name;
            PrefixTextBox.Text = Ind.Prefix;
            IsPriceCheckBox.Checked = Ind.IsPrice;
            CurvesTextBox.Lines = Ind.Curves;
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            // One curve per non-empty line; conditions refer to curves by their position.
            string[] curves = CurvesTextBox.Lines.Select(a => a.Trim()).Where(a => a != string.Empty).ToArray();
            if (curves.Length == 0)
            {
                MessageBox.Show(this, "Укажите названия линий индикатора (по одной в строке).", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Conditions keep curve indexes, and a config with an index past the last curve fails
            // CheckConfig on load, so a used indicator cannot lose curves.
            if (EditedIndicator != null && curves.Length < EditedIndicator.Count &&
                Config.UsedIndicators.Exists(a => a.IType == IndicatorType.CustomIndicator && a.CustomIndicatorID == EditedIndicator.ID))
            {
                MessageBox.Show(this, "Индикатор используется в условиях, \nчисло его линий нельзя уменьшить.", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (EditedIndicator == null)
            {
                // ID 0 means "no custom indicator" in the condition parameters, so IDs start at 1.
                EditedIndicator = new CustomIndicatorConfig { ID = Config.Indicators.Count == 0 ? 1 : Config.Indicators.Max(a => a.ID) + 1 };
                Config.Indicators.Add(EditedIndicator);
            }
            EditedIndicator.Name = NameTextBox.Text;
            EditedIndicator.Prefix = PrefixTextBox.Text;
            EditedIndicator.IsPrice = IsPriceCheckBox.Checked;
            EditedIndicator.Curves = curves;
            ResultID = EditedIndicator.ID;

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
