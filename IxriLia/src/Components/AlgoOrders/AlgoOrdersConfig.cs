/*
 * Holds the iceberg and ladder settings of one instrument. XML saves every public settable member
 * except those marked XmlIgnore. PropertyChanged keeps bound settings-window controls current. The
 * computed input-field properties (decimal places, increment, minimum, maximum) have no setters,
 * so the setters of the units, the multiplier type, the direction and SInfo raise change notices
 * for the properties that derive from them. The GUI_* int properties turn combo box indices into
 * enums by casting and write through the enum properties, so those notices fire as well.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using StrategyInterface;

namespace IxriLia.Components.AlgoOrders
{
    /// <summary>
    /// Настройки алгоритмических заявок инструмента. Сохраняются в Trade.cfg вместе с Settings_item
    /// и привязаны к элементам окна настроек торговли (свойства GUI_* и пределы полей ввода).
    /// </summary>
    public class AlgoOrdersConfig : IAlgoOrdersConfig, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling member's name, so a bare OnPropertyChanged()
        /// inside a setter reports that property itself.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Выставляется после загрузки настроек
        /// </summary>
        [XmlIgnore]
        public bool Initialized { get; set; }

        private ISecurityInfo _SInfo;
        /// <summary>
        /// Информация об инструменте: от неё зависят шаг и точность цен в полях ввода
        /// </summary>
        [XmlIgnore]
        public ISecurityInfo SInfo
        {
            get { return _SInfo; }
            // No notice is raised for SInfo itself, only for the step and indent places and
            // increments, because Places and Increment read SInfo.Scale and SInfo.StepPrice.
            set
            {
                _SInfo = value;
                OnPropertyChanged(nameof(LadderStepPlaces));
                OnPropertyChanged(nameof(LadderStepIncrement));
                OnPropertyChanged(nameof(LadderOrdersIndentPlaces));
                OnPropertyChanged(nameof(LadderOrdersIndentIncrement));
            }
        }

        #region Айсберг
        /// <summary>
        /// Plain auto-properties raise no PropertyChanged. Their initializers run in the
        /// constructor, so a value missing from the XML keeps its default, e.g. a visible quantity
        /// of 1.
        /// </summary>
        public int IcebergVisibleQuantity { get; set; } = 1;
        public decimal IcebergLotsScatter { get; set; }
        public decimal IcebergPricesScatter { get; set; }
        public int IcebergDelay { get; set; }
        #endregion

        #region Лесенка
        public int LadderFirstLevelQuantity { get; set; } = 1;
        public decimal LadderLotsMultiplier { get; set; } = 1;

        /// <summary>
        /// Proportion is the starting type, so the multiplier field begins with 2 decimal places
        /// and a 0.1 step.
        /// </summary>
        private LadderLotsMultiplierType _LadderLotsMultiplierType = LadderLotsMultiplierType.Proportion;
        public LadderLotsMultiplierType LadderLotsMultiplierType
        {
            get { return _LadderLotsMultiplierType; }
            set
            {
                _LadderLotsMultiplierType = value;
                OnPropertyChanged();
                // Places and increment both depend on the multiplier type, so each needs its own
                // notice.
                OnPropertyChanged(nameof(LadderLotsMultiplierPlaces));
                OnPropertyChanged(nameof(LadderLotsMultiplierIncrement));
            }
        }

        public decimal LadderStepValue { get; set; } = 1;

        private AlgoOrderUnit _LadderStepUnits = AlgoOrderUnit.Percent;
        public AlgoOrderUnit LadderStepUnits
        {
            get { return _LadderStepUnits; }
            set
            {
                _LadderStepUnits = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(LadderStepPlaces));
                OnPropertyChanged(nameof(LadderStepIncrement));
                // The maximum depends on the units: 100 for percent and 1000000000 for price.
                OnPropertyChanged(nameof(LadderStepMaximum));
            }
        }

        public decimal LadderOrdersIndentValue { get; set; }

        private AlgoOrderUnit _LadderOrdersIndentUnits = AlgoOrderUnit.Percent;
        public AlgoOrderUnit LadderOrdersIndentUnits
        {
            get { return _LadderOrdersIndentUnits; }
            set
            {
                _LadderOrdersIndentUnits = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(LadderOrdersIndentPlaces));
                OnPropertyChanged(nameof(LadderOrdersIndentIncrement));
                // The indent range is symmetric around zero, so an indent may be negative: -100 to
                // 100 in percent, ±1000000000 in price.
                OnPropertyChanged(nameof(LadderOrdersIndentMinimun));
                OnPropertyChanged(nameof(LadderOrdersIndentMaximum));
            }
        }

        private LadderDirection _LadderDirection = LadderDirection.Simultaneously;
        public LadderDirection LadderDirection
        {
            get { return _LadderDirection; }
            set
            {
                _LadderDirection = value;
                OnPropertyChanged();
                // The checkbox for creating all orders at once is enabled only for Simultaneously,
                // so it has to refresh whenever the direction changes.
                OnPropertyChanged(nameof(GUI_LadderInstantlyCreateOrdersEnabled));
            }
        }

        public bool LadderInstantlyCreateOrders { get; set; }
        #endregion

        #region Для окна настроек
        // Индексы выпадающих списков совпадают со значениями перечислений
        [XmlIgnore]
        public int GUI_LadderDirection
        {
            get { return (int)LadderDirection; }
            // Assigning through LadderDirection, not the field, makes its notices reach the
            // window.
            set { LadderDirection = (LadderDirection)value; }
        }

        [XmlIgnore]
        public int GUI_LadderLotsMultiplierType
        {
            get { return (int)LadderLotsMultiplierType; }
            set { LadderLotsMultiplierType = (LadderLotsMultiplierType)value; }
        }

        [XmlIgnore]
        public int GUI_LadderStepUnits
        {
            get { return (int)LadderStepUnits; }
            set { LadderStepUnits = (AlgoOrderUnit)value; }
        }

        [XmlIgnore]
        public int GUI_LadderOrdersIndentUnits
        {
            get { return (int)LadderOrdersIndentUnits; }
            set { LadderOrdersIndentUnits = (AlgoOrderUnit)value; }
        }

        /// <summary>
        /// Выставлять все заявки сразу можно только при одновременном выставлении уровней
        /// </summary>
        [XmlIgnore]
        public bool GUI_LadderInstantlyCreateOrdersEnabled => LadderDirection == LadderDirection.Simultaneously;

        // Пропорция дробная, разница задается в лотах
        [XmlIgnore]
        public int LadderLotsMultiplierPlaces => LadderLotsMultiplierType == LadderLotsMultiplierType.Proportion ? 2 : 0;
        [XmlIgnore]
        public decimal LadderLotsMultiplierIncrement => LadderLotsMultiplierType == LadderLotsMultiplierType.Proportion ? 0.1M : 1M;

        // Проценты задаются с точностью 0.01, цена - с точностью и шагом цены инструмента
        [XmlIgnore]
        public int LadderStepPlaces => Places(LadderStepUnits);
        [XmlIgnore]
        public decimal LadderStepIncrement => Increment(LadderStepUnits);
        /// <summary>
        /// In price units the bound stays wide, since no price scale is known here.
        /// </summary>
        [XmlIgnore]
        public decimal LadderStepMaximum => LadderStepUnits == AlgoOrderUnit.Percent ? 100M : 1000000000M;

        [XmlIgnore]
        public int LadderOrdersIndentPlaces => Places(LadderOrdersIndentUnits);
        [XmlIgnore]
        public decimal LadderOrdersIndentIncrement => Increment(LadderOrdersIndentUnits);
        [XmlIgnore]
        public decimal LadderOrdersIndentMinimun => LadderOrdersIndentUnits == AlgoOrderUnit.Percent ? -100M : -1000000000M;
        [XmlIgnore]
        public decimal LadderOrdersIndentMaximum => LadderOrdersIndentUnits == AlgoOrderUnit.Percent ? 100M : 1000000000M;

        /// <summary>
        /// Percent always uses 2 places. Price uses the instrument's Scale, e.g. 4 for a scale of
        /// 4, and falls back to 2 while SInfo is null.
        /// </summary>
        private int Places(AlgoOrderUnit Units) => Units == AlgoOrderUnit.Percent ? 2 : (SInfo?.Scale ?? 2);

        /// <summary>
        /// Percent, a missing SInfo or a zero StepPrice all give 0.01. Otherwise the instrument's
        /// price step is used, e.g. 0.5.
        /// </summary>
        private decimal Increment(AlgoOrderUnit Units) => Units == AlgoOrderUnit.Percent || SInfo == null || SInfo.StepPrice == 0 ? 0.01M : SInfo.StepPrice;
        #endregion
    }
}
