using System;

namespace IxriLia.StrategyTester
{
    /// <summary>Инфомация для формирование нового события "Обновилась позиция"</summary>
    public class StatementEventArgs : EventArgs
    {
        /// <summary>Позиция</summary>
        public TesterStatement Statement { get; }
        /// <summary>Создает новый экземпляр класса</summary>
        /// <param name="Statement"></param>
        public StatementEventArgs(TesterStatement Statement) : base()
        {
            // Kept read-only, so handlers all see the statement passed in at raising time.
            this.Statement = Statement;
        }
    }
}
