/*
 * Holds one account and client code pair for the log filter, with a Show flag that starts true and
 * raises PropertyChanged only when its value actually changes.
 */
using System.ComponentModel;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm
    {
        /// <summary>
        /// Счет и код клиента в фильтре журнала
        /// </summary>
        public class AccountFilterRow : INotifyPropertyChanged
        {
            private bool show = true;

            public event PropertyChangedEventHandler PropertyChanged;

            public string Account { get; set; }
            public string ClientCode { get; set; }

            public bool Show
            {
                get => show;
                set
                {
                    // Setting the same value returns early, so no event is raised.
                    if (show == value) return;
                    show = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Show)));
                }
            }
        }
    }
}
