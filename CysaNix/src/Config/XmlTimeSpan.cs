/*
 * Wraps a TimeSpan so XmlSerializer can store it as element text counting whole milliseconds, with
 * implicit conversions to and from TimeSpan and nullable TimeSpan.
 */
using System;
using System.Xml.Serialization;

namespace CysaNix.Config
{
	[Serializable]
	public class XmlTimeSpan
	{
		const long TICKS_PER_MS = 10000;
		TimeSpan m_value = TimeSpan.Zero;

		public XmlTimeSpan() { }
		public XmlTimeSpan( TimeSpan source ) { this.m_value = source; }

		public static implicit operator TimeSpan?( XmlTimeSpan o ) { return o != null ? o.m_value : null; }
		public static implicit operator XmlTimeSpan( TimeSpan? o ) { return o != null ? new XmlTimeSpan( o.Value ) : null; }

		public static implicit operator TimeSpan( XmlTimeSpan o ) { return o != null ? o.m_value : new TimeSpan(); }
		/// <summary>
		/// A zero TimeSpan converts to null, not to a wrapper.
		/// </summary>
		public static implicit operator XmlTimeSpan( TimeSpan o ) { return o != new TimeSpan() ? new XmlTimeSpan( o ) : null; }

		[XmlText]
		public long Default
		{
			// Integer division truncates: 1.5 ms is 15000 ticks, written as 1.
			get { return this.m_value.Ticks / XmlTimeSpan.TICKS_PER_MS; }
			set { this.m_value = new TimeSpan( value * XmlTimeSpan.TICKS_PER_MS ); }
		}
	}
}
