namespace IxriLia.Components.Log
{
    /// <summary>
    /// One switch of a log filter: records of EType are shown while Enabled. A locked filter is
    /// always enabled.
    /// </summary>
    public class LogFilter
    {
        public string Name { get; }
        public EventType EType { get; }
        public bool Locked { get; }

        private bool _Enabled = true;
        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = Locked || value;
            }
        }

        public LogFilter(EventType EType, string Name, bool Locked = false)
        {
            this.EType = EType;
            this.Name = Name;
            this.Locked = Locked;
        }
    }
}
