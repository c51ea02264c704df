/*
 * Pairs a fixed key with a string value and raises PropertyChanged on every Value assignment.
 */
using System.ComponentModel;

namespace IxriLia.Strategy
{
    public class InfoBoxData : INotifyPropertyChanged
    {
        private string _Value;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public string Value
        {
            get => _Value;
            set
            {
                _Value = value;
                // Fires even when the new value equals the old one, since nothing compares them.
                OnPropertyChanged(nameof(Value));
            }
        }

        public string Key { get; }

        public InfoBoxData(string Key, string Value)
        {
            this.Key = Key;
            // Goes through the setter, but no handler can be attached yet, so nothing is notified.
            this.Value = Value;
        }
    }
}
