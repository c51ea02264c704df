/*
 * Connector settings: the reconnect switch, the two server port numbers and the callback queue
 * length limit, plus a Save call.
 */
namespace QuikLuaConnector
{
    public interface IConnectorConfig
    {
        bool AutoReconnect { get; set; }
        int Server_IO_Port { get; set; }
        int Server_CB_Port { get; set; }
        int MaxCallbackQueueLength { get; set; }
        void Save();
    }
}
