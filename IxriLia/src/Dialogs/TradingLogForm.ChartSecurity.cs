namespace IxriLia.Dialogs
{
    public partial class TradingLogForm
    {
        /// <summary>
        /// Инструмент из журнала для выбора на графике сделок
        /// </summary>
        public class ChartSecurity
        {
            public string SecCode { get; set; }
            public string ClassCode { get; set; }
        }
    }
}
