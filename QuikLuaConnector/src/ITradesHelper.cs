/*
 * Own trade lookups returning Trade arrays: all trades, by client and account, or also by class
 * and security code.
 */
using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    public interface ITradesHelper
    {
        Trade[] getTrades();
        Trade[] getTrades(string client_code, string account);
        Trade[] getTrades(string client_code, string account, string class_code, string sec_code);
    }
}
