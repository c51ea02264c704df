/*
 * Service queries: message display, connection state, script and working paths, info parameters,
 * versions, server time and ping.
 */
using System;

namespace QuikLuaConnector
{
    public interface IServiceFunctions
    {
        bool showMessage(string message, MessageIcon icon_type);
        bool isConnected();
        string getScriptPath();
        string getWorkingFolder();
        string getInfoParam(InfoParams param);
        Version getQuikVersion();
        Version getScriptVersion();
        /// <summary>
        /// The result is nullable, so a call may yield no server time.
        /// </summary>
        DateTime? getServerTime();
        long[] Ping(int count);
    }

    /// <summary>
    /// The members take implicit values from 0 upward in declared order, so Version is 0 and
    /// MaxPingDuration is 33. Inserting or reordering members shifts every value after the change.
    /// </summary>
    public enum InfoParams
    {
        Version,
        TradeDate,
        ServerTime,
        LastRecordTime,
        NumRecords,
        LastRecord,
        LateRecord,
        Connection,
        IpAddress,
        IpPport,
        IpComment,
        Server,
        SessionId,
        User,
        Userid,
        Org,
        Memory,
        Localtime,
        ConnectionTime,
        MessagesSent,
        AllSent,
        BytesSent,
        BytesPerSecSent,
        MessagesRecv,
        BytesRecv,
        AllRecv,
        BytesPerSecRecv,
        AvgSent,
        AvgRecv,
        LastPingTime,
        LastPingDuration,
        AvgPingDuration,
        MaxPingTime,
        MaxPingDuration
    }

    /// <summary>
    /// The values start at 1, so 0 is not a defined icon.
    /// </summary>
    public enum MessageIcon
    {
        Info = 1,
        Warning = 2,
        Error = 3
    }
}
