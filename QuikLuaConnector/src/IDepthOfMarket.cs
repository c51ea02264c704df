/*
 * Order book quotes per instrument, keyed by class and security code. Local and server-side
 * subscription are separate operations, each with its own query.
 */
using QuikLuaConnector.DataStructures;

namespace QuikLuaConnector
{
    public interface IDepthOfMarket
    {
        QuoteLevel2 GetQuoteLevel2(string class_code, string sec_code);
        bool Subscribe(string class_code, string sec_code);
        bool UnSubscribe(string class_code, string sec_code);
        /// <summary>
        /// The on_server argument selects whether unsubscribing covers the server-side
        /// subscriptions.
        /// </summary>
        bool UnSubscribeAll(bool on_server);
        bool IsSubscribed(string class_code, string sec_code);
        bool ServerSubscribe(string class_code, string sec_code);
        bool IsServerSubscribed(string class_code, string sec_code);
    }
}
