using IxriLia.Strategy;
using System;
using System.Linq;
using System.Windows.Forms;

namespace IxriLia.Dialogs
{
    /// <summary>
    /// Форма для добавления и переименования группы условий (условия группы объединяются логическим «И»)
    /// </summary>
    public partial class StrategyEditorAddGroup : Form
    {
        /// <summary>
        /// Конфигурация стратегии
        /// </summary>
        CustomStrategyConfig Config;
        /// <summary>
        /// Группа, которую нужно редактировать (null для создания новой группы)
        /// </summary>
        ConditionGroup EditedGroup;
        /// <summary>
        /// Сигнал, к которому относится новая группа
        /// </summary>
        SignalType Signal;
        /// <summary>
        /// ID новой или изменённой группы
        /// </summary>
        public int ResultID;

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="Cfg">Конфигурация стратегии</param>
        /// <param name="Signal">Сигнал, к которому относится группа</param>
        public StrategyEditorAddGroup(CustomStrategyConfig Cfg, SignalType Signal)
        {
            InitializeComponent();

            Config = Cfg;
            this.Signal = Signal;
            NameTextBox.Text = new ConditionGroup().Name;
        }

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="Cfg">Конфигурация стратегии</param>
        /// <param name="Group">Редактируемая группа</param>
        public StrategyEditorAddGroup(CustomStrategyConfig Cfg, ConditionGroup Group) : this(Cfg, Group.Signal)
        {
            EditedGroup = Group;
            NameTextBox.Text = Group.Name;
            AddButton.Text = "Изменить";
            Text = "Редактирование группы условий";
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            if (EditedGroup == null)
            {
                // Conditions refer to a group by its ID and 0 means "no group", so IDs start at 1
                // and are unique across all signals.
                EditedGroup = new ConditionGroup
                {
                    ID = Config.Groups.Count == 0 ? 1 : Config.Groups.Max(a => a.ID) + 1,
                    Signal = Signal
                };
                Config.Groups.Add(EditedGroup);
            }
            EditedGroup.Name = NameTextBox.Text;
            ResultID = EditedGroup.ID;

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
