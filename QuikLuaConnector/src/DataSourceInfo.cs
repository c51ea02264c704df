/*
 * Immutable description of a data source: an instrument given by class and security code, a candle
 * interval and an optional parameter name, all set once in the constructor.
 */
using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    public class DataSourceInfo
    {
        public string ClassCode { get; }
        public string SecCode { get; }
        public CandleInterval Interval { get; }
        public ParamName? Param { get; }

        public DataSourceInfo(string class_code, string sec_code, CandleInterval interval, ParamName? param)
        {
            ClassCode = class_code;
            SecCode = sec_code;
            Interval = interval;
            Param = param;
        }
    }
}
