namespace IxriLia.Dialogs
{
    public partial class TradingLogForm
    {
        /// <summary>
        /// Вид записи в таблице сделок: Position - сделка, Position_1 - вспомогательная отметка
        /// позиции на графике
        /// </summary>
        public enum TransactionType
        {
            Position,
            Position_1
        }
    }
}
