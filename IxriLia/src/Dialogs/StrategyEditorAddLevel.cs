using IxriLia.Strategy;
using System;
using System.Linq;
using System.Windows.Forms;

namespace IxriLia.Dialogs
{
    /// <summary>
    /// Форма для добавления и переименования уровня или сетки уровней
    /// </summary>
    public partial class StrategyEditorAddLevel : Form
    {
        /// <summary>
        /// Конфигурация стратегии
        /// </summary>
        CustomStrategyConfig Config;
        /// <summary>
        /// Уровень, который нужно редактировать (null для создания нового уровня)
        /// </summary>
        LevelID EditedLevel;
        /// <summary>
        /// Тип нового уровня
        /// </summary>
        LevelType LType;
        /// <summary>
        /// ID нового или изменённого уровня
        /// </summary>
        public int ResultID;

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="Cfg">Конфигурация стратегии</param>
        /// <param name="LType">Одиночный уровень или сетка уровней</param>
        public StrategyEditorAddLevel(CustomStrategyConfig Cfg, LevelType LType)
        {
            InitializeComponent();

            Config = Cfg;
            this.LType = LType;
            NameTextBox.Text = NewLevel(Cfg, LType).Name;
            if (LType == LevelType.Grid) Text = "Добавление сетки уровней";
        }

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="Cfg">Конфигурация стратегии</param>
        /// <param name="Level">Редактируемый уровень</param>
        public StrategyEditorAddLevel(CustomStrategyConfig Cfg, LevelID Level) : this(Cfg, Level.LType)
        {
            EditedLevel = Level;
            NameTextBox.Text = Level.Name;
            AddButton.Text = "Изменить";
            Text = Level.LType == LevelType.Grid ? "Редактирование сетки уровней" : "Редактирование уровня";
        }

        /// <summary>
        /// Новый уровень заданного типа со следующим свободным ID (в конфигурацию не добавляется).
        /// </summary>
        internal static LevelID NewLevel(CustomStrategyConfig Cfg, LevelType LType)
        {
            // The tree finds levels by ID and deletes them by ID, so IDs are unique across single
            // levels and grids; conditions refer to them by this ID.
            int id = Cfg.Levels.Count == 0 ? 1 : Cfg.Levels.Max(a => a.ID) + 1;
            return new LevelID { ID = id, LType = LType, Name = (LType == LevelType.Grid ? "Сетка уровней " : "Уровень ") + id };
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            if (EditedLevel == null)
            {
                EditedLevel = NewLevel(Config, LType);
                Config.Levels.Add(EditedLevel);
            }
            EditedLevel.Name = NameTextBox.Text;
            ResultID = EditedLevel.ID;

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
