// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. A collection of named chart elements, indexed by name as well as by position.

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartNamedElementCollection<T> : ChartElementCollection<T> where T : ChartNamedElement
    {
        internal ChartNamedElementCollection(Chart chart) : base(chart)
        {
        }

        public T this[string name]
        {
            get
            {
                T item = FindByName(name);
                if (item == null)
                    throw new ArgumentException(string.Format("A chart element with the name '{0}' could not be found in the '{1}'.", name, GetType().Name));
                return item;
            }
        }

        public int IndexOf(string name)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Name == name)
                    return i;
            }
            return -1;
        }

        public T FindByName(string name)
        {
            int index = IndexOf(name);
            return index == -1 ? null : this[index];
        }
    }
}
