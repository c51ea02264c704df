/*
 * Keeps the look of the tester price chart as named values with defaults and reports each change
 * through PropertyChanged under the property's name. Only values that have been set are stored, in
 * a dictionary keyed by property name, so an unset property returns the default written in its
 * getter. The helper loads and saves these properties through TypeDescriptor. OnLoad then repeats
 * a change notice for every property once listeners are attached.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms.DataVisualization.Charting;
using IxriLia.Components.Charting;

namespace IxriLia.StrategyTester
{
    /// <summary>
    /// Настройки графика цены тестера (цвета, масштаб, вид графика)
    /// </summary>
    public class TesterGraphSettings : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// The key comes from CallerMemberName, so it is the calling property's name, and the
        /// stored object is cast back to that property's type.
        /// </summary>
        private T Get<T>(T def, [CallerMemberName] string name = null) => values.TryGetValue(name, out object v) ? (T)v : def;
        private void Set<T>(T value, [CallerMemberName] string name = null)
        {
            // Setting the stored value again raises nothing. The first set is always stored and
            // announced, even when it equals the getter's default, because defaults are never put
            // in the dictionary.
            if (values.TryGetValue(name, out object v) && Equals(v, value)) return;
            values[name] = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public Color BackColor { get => Get(Color.WhiteSmoke); set => Set(value); }
        public Color BackSecondaryColor { get => Get(Color.White); set => Set(value); }
        public Color BackColorArea { get => Get(Color.White); set => Set(value); }
        public Color BorderColor { get => Get(Color.DimGray); set => Set(value); }
        public Color TextColor { get => Get(Color.Black); set => Set(value); }
        public Color GridColor { get => Get(Color.Silver); set => Set(value); }
        public Color PriceColor { get => Get(Color.Black); set => Set(value); }
        public Color PriceUpColor { get => Get(Color.LimeGreen); set => Set(value); }
        public Color PriceDownColor { get => Get(Color.Red); set => Set(value); }
        public Color VolumeColor { get => Get(Color.SteelBlue); set => Set(value); }
        public Color LongPositionColor { get => Get(Color.FromArgb(80, Color.Green)); set => Set(value); }
        public Color ShortPositionColor { get => Get(Color.FromArgb(80, Color.Red)); set => Set(value); }

        /// <summary>Видимое число баров</summary>
        public double AreaSize { get => Get(100d); set => Set(value); }
        /// <summary>Число видимых баров, начиная с которого цена рисуется линией</summary>
        public double LineThreshold { get => Get(300d); set => Set(value); }
        public bool ShowVolume { get => Get(true); set => Set(value); }
        public bool ShowPosSize { get => Get(true); set => Set(value); }
        public AntiAliasingStyles AntiAliasing { get => Get(AntiAliasingStyles.All); set => Set(value); }
        public VisibleYAxis YAxis { get => Get(VisibleYAxis.Right); set => Set(value); }
        /// <summary>0 - бары, 1 - свечи, 2 - линия</summary>
        public int GraphTypeValue { get => Get(1); set => Set(value); }

        /// <summary>
        /// Hidden from property grids and read-only, so the helper neither saves nor loads it; it
        /// changes only through GraphTypeValue.
        /// </summary>
        [Browsable(false)]
        public GraphType GraphType => (GraphType)GraphTypeValue;

        /// <summary>
        /// Сообщает обо всех свойствах, чтобы привязанные элементы и форма применили загруженные значения
        /// </summary>
        public void OnLoad()
        {
            // Needed because LoadConfig sets values on a new object that has no listeners yet, so
            // the notices raised by those setters reach nobody.
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(this))
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(p.Name));
            }
        }
    }
}
