/*
 * Subscribes to and unsubscribes from anonymous trades per instrument, keyed by class code and
 * security code, and returns them as AllTrade arrays.
 */
using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    public interface IAllTradesHelper
    {
        bool Subscribe(string class_code, string sec_code);
        bool UnSubscribe(string class_code, string sec_code);
        AllTrade[] getAllTrades(string class_code, string sec_code);
    }
}
