namespace IxriLia.StrategyTester
{
    /// <summary>Элемент таблицы итогового отчета</summary>
    public class ReportRow
    {
        /// <summary>Название</summary>
        public string Name { get; }
        /// <summary>Результат при использовании только длинных позиций</summary>
        public string LongOnly { get; }
        /// <summary>Результат при использовании только коротких позиций</summary>
        public string ShortOnly { get; }
        /// <summary>Результат при использовании коротких и длинных позиций</summary>
        public string LongAndShort { get; }
        /// <summary>Результат покупки и удержания актива</summary>
        public string BuyAndHold { get; }
        /// <summary>Элемент таблицы является заголовком</summary>
        public bool IsTitle { get; }
        /// <summary>Создает новый экземпляр класса</summary>
        /// <param name="Name">Название</param>
        /// <param name="LongAndShort">Результат при использовании коротких и длинных позиций</param>
        /// <param name="LongOnly">Результат при использовании только длинных позиций</param>
        /// <param name="ShortOnly">Результат при использовании только коротких позиций</param>
        /// <param name="BuyAndHold">Результат покупки и удержания актива</param>
        public ReportRow(string Name, string LongAndShort, string LongOnly, string ShortOnly, string BuyAndHold) : base()
        {
            // Data rows always start as non-title; the text constructor overrides this afterwards.
            this.IsTitle = false;
            this.Name = Name;
            this.LongAndShort = LongAndShort;
            this.LongOnly = LongOnly;
            this.ShortOnly = ShortOnly;
            this.BuyAndHold = BuyAndHold;
        }

        /// <summary>Создает новый экземпляр класса</summary>
        /// <param name="Text">Текст</param>
        /// <param name="IsTitle">Элемент таблицы является заголовком</param>
        public ReportRow(string Text, bool IsTitle = true) : this(Text, string.Empty, string.Empty, string.Empty, string.Empty)
        {
            // Runs after the chained constructor, so this value replaces the false set there; all
            // four result columns stay empty.
            this.IsTitle = IsTitle;
        }

        /// <summary>Создает новый экземпляр класса</summary>
        public ReportRow() : this(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty)
        {
            // Gives a blank non-title row, with every text an empty string, never null.
            this.IsTitle = false;
        }
    }
}
