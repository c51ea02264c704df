/*
 * Stop order lookups from all, to client and account, to instrument, to active only. Single stop
 * orders can be fetched by transaction id or by order number.
 */
using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    public interface IStopOrdersHelper
    {
        StopOrder[] getStopOrders();
        StopOrder[] getStopOrders(string client_code, string account);
        StopOrder[] getStopOrders(string client_code, string account, string class_code, string sec_code);
        StopOrder[] getActiveStopOrders(string client_code, string account, string class_code, string sec_code);
        StopOrder getStopOrderByTransID(long trans_id);
        StopOrder getStopOrderByOrderNumber(long order_num);
    }
}
