/*
 * Keeps one replacement-commission row whose key (Id, account, client code, security and class
 * code) is fixed at construction and whose commission values are editable. Each editable property
 * writes through Set. Set raises the shared static PropertyChanged event only when the value
 * really changes, with the row as sender and the calling property's name. The constructor writes
 * the backing fields directly, so building a row raises no event.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm
    {
        /// <summary>
        /// Строка таблицы Commission: замена комиссий сделок для счета, кода клиента и бумаги.
        /// Изменения свойств сообщаются общим статическим событием, отправитель - сама строка.
        /// </summary>
        public class dbСommissions
        {
            /// <summary>
            /// Static, so one subscription hears changes from every row, and a handler must use
            /// sender to tell rows apart. The class keeps each subscribed handler referenced until
            /// it is removed.
            /// </summary>
            public static event PropertyChangedEventHandler PropertyChanged;

            private bool isPercent;
            private decimal brocker_Open;
            private decimal brocker_Close;
            private decimal tS_Open;
            private decimal tS_Close;
            private bool tS_Use;

            public long Id { get; }
            public string Account { get; }
            public string ClientCode { get; }
            public string SecCode { get; }
            public string ClassCode { get; }

            public bool IsPercent { get => isPercent; set => Set(ref isPercent, value); }
            public decimal Brocker_Open { get => brocker_Open; set => Set(ref brocker_Open, value); }
            public decimal Brocker_Close { get => brocker_Close; set => Set(ref brocker_Close, value); }
            public decimal TS_Open { get => tS_Open; set => Set(ref tS_Open, value); }
            public decimal TS_Close { get => tS_Close; set => Set(ref tS_Close, value); }
            public bool TS_Use { get => tS_Use; set => Set(ref tS_Use, value); }

            public dbСommissions(long id, string account, string clientCode, string secCode, string classCode, bool isPercent,
                decimal brockerOpen, decimal brockerClose, decimal tsOpen, decimal tsClose, bool tsUse)
            {
                Id = id;
                Account = account;
                ClientCode = clientCode;
                SecCode = secCode;
                ClassCode = classCode;
                this.isPercent = isPercent;
                brocker_Open = brockerOpen;
                brocker_Close = brockerClose;
                tS_Open = tsOpen;
                tS_Close = tsClose;
                tS_Use = tsUse;
            }

            private void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
            {
                // The values are boxed and compared by value. For decimals the scale is ignored,
                // so setting 1.0m where 1.00m is stored leaves the field unchanged and raises
                // nothing.
                if (Equals(field, value))
                    return;
                field = value;
                // The name comes from CallerMemberName, so inside a property setter it is that
                // property's name, for example Brocker_Open.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
