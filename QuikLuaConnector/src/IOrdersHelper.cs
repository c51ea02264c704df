/*
 * Order lookups from broad to narrow: all orders, then by client and account, then also by
 * instrument, and active ones only. Single orders can be fetched by class and number or by
 * transaction id.
 */
using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    public interface IOrdersHelper
    {
        Order[] getOrders();
        Order[] getOrders(string client_code, string account);
        Order[] getOrders(string client_code, string account, string class_code, string sec_code);
        Order[] getActiveOrders(string client_code, string account, string class_code, string sec_code);
        Order getOrderByNumber(string class_code, long order_id);
        Order getOrderByTransID(long trans_id);
    }
}
