/*
 * One security code in the log filter; Show starts true and raises PropertyChanged only on a real
 * change, which a BindingList holding the row reports as an item change.
 */
using System.ComponentModel;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm
    {
        /// <summary>
        /// Бумага в фильтре журнала
        /// </summary>
        public class SecFilterRow : INotifyPropertyChanged
        {
            private bool show = true;

            public event PropertyChangedEventHandler PropertyChanged;

            public string SecCode { get; set; }

            public bool Show
            {
                get => show;
                set
                {
                    // Setting the same value returns early without an event.
                    if (show == value) return;
                    show = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Show)));
                }
            }
        }
    }
}
