/*
 * Lets a TimeSpan be XML-serialized as whole milliseconds in an element's text. Implicit
 * conversions to and from TimeSpan and TimeSpan? mean callers rarely touch the wrapper, and the
 * non-nullable conversions treat a null wrapper and a zero TimeSpan as the same value.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace IxriLia
{
    [Serializable()]
    public class XmlTimeSpan
    {
        [XmlText()]
        public long Default
        {
            get
            {
                // Integer division drops sub-millisecond ticks, so 15,000 ticks reads back as 1.
                return m_value.Ticks / TICKS_PER_MS;
            }
            set
            {
                m_value = new TimeSpan(value * TICKS_PER_MS);
            }
        }

        const long TICKS_PER_MS = 10000;//technically 10,000 ticks per ms

        TimeSpan m_value = TimeSpan.Zero;

        public XmlTimeSpan() { }
        public XmlTimeSpan(TimeSpan source)
        {
            m_value = source;
        }

        public static implicit operator TimeSpan? (XmlTimeSpan o)
        {
            return o == null ? null : new TimeSpan?(o.m_value);
        }
        public static implicit operator XmlTimeSpan(TimeSpan? o)
        {          
            return o == null ? null : new XmlTimeSpan(o.Value);
        }
        public static implicit operator TimeSpan(XmlTimeSpan o)
        {
            return o == null ? new TimeSpan() : o.m_value;
        }
        public static implicit operator XmlTimeSpan(TimeSpan o)
        {
            // Zero becomes null, and the conversion above turns null back into zero.
            return o == new TimeSpan() ? null : new XmlTimeSpan(o);
        }
    }
}
