using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace IxriLia.Components.Log
{
    /// <summary>
    /// The switches of one log window, one per EventType. System records are always shown (locked).
    /// The instrument log has no Connector switch: connection records belong to the main log.
    /// </summary>
    public class LogFilterCollection
    {
        private readonly List<LogFilter> _Filters;

        public IEnumerable<LogFilter> Filters => _Filters;

        public LogFilterCollection(bool secLog)
        {
            _Filters = Enum.GetValues(typeof(EventType)).Cast<EventType>()
                .Where(t => !(secLog && t == EventType.Connector))
                .Select(t => new LogFilter(t, LogRow.GetTypeName(t), t == EventType.System))
                .ToList();
        }

        public bool IsEnabled(EventType EType)
        {
            return _Filters.Any(a => a.EType == EType && a.Enabled);
        }

        /// <summary>
        /// One "EType,Enabled" line per switch, e.g. "QUIK,False".
        /// </summary>
        public StringCollection GetState()
        {
            StringCollection state = new StringCollection();
            foreach (var filter in _Filters)
            {
                state.Add($"{filter.EType},{filter.Enabled}");
            }
            return state;
        }

        /// <summary>
        /// A null state (nothing saved yet) leaves every switch on. Lines that name no switch of
        /// this collection are skipped.
        /// </summary>
        public void RestoreState(StringCollection state)
        {
            if (state == null)
                return;

            foreach (string line in state)
            {
                string[] parts = line.Split(',');
                if (parts.Length == 2 && Enum.TryParse(parts[0], out EventType EType) && bool.TryParse(parts[1], out bool enabled))
                {
                    var filter = _Filters.SingleOrDefault(a => a.EType == EType);
                    if (filter != null)
                        filter.Enabled = enabled;
                }
            }
        }
    }
}
