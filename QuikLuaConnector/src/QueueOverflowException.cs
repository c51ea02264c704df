using System;

namespace QuikLuaConnector
{
    /// <summary>
    /// Превышена максимальная длина очереди
    /// </summary>
    public class QueueOverflowException: Exception
    {
        /// <summary>
        /// Максимально разрешённая длина очереди
        /// </summary>
        private readonly int maxLimit;

        /// <summary>
        /// Создает экземпляр класса
        /// </summary>
        /// <param name="maxLimit">Максимально разрешённая длина очереди</param>
        public QueueOverflowException(int maxLimit) 
        {
            // Only the limit is stored; the base Exception message is left at its default.
            this.maxLimit = maxLimit;
        }

        /// <summary>
        /// Максимально разрешённая длина очереди
        /// </summary>
        public int MaxLimit { get { return maxLimit; } }
    }
}
