/*
 * Serializable time-window settings: start and end TimeSpans plus an optional day-of-week filter
 * given as integers. Both TimeSpans are written to XML through XmlTimeSpan as whole milliseconds.
 */
using System;
using System.Xml.Serialization;

namespace CysaNix.Config
{
	[Serializable]
	public class TimeParams
	{
		[XmlElement(Type = typeof(XmlTimeSpan))]
		public TimeSpan Start { get; set; }

		[XmlElement(Type = typeof(XmlTimeSpan))]
		public TimeSpan End { get; set; }

		public bool DayOfWeekFilter { get; set; }

		public int[] DaysOfWeek { get; set; }

		public TimeParams()
		{
			this.Start = new TimeSpan();
			this.End = new TimeSpan();
			this.DayOfWeekFilter = false;
			// DaysOfWeek defaults to an empty array rather than null.
			this.DaysOfWeek = new int[ 0 ];
		}

		public TimeParams( TimeSpan Start, TimeSpan End, bool DayOfWeekFilter, int[] DaysOfWeek )
		{
			this.Start = Start;
			this.End = End;
			this.DayOfWeekFilter = DayOfWeekFilter;
			this.DaysOfWeek = DaysOfWeek;
		}
	}
}
