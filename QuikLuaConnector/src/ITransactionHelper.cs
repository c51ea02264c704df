/*
 * Sends a transaction given as string key-value pairs. The result is either just a bool or, with a
 * timeout argument, a TransactionReply.
 */
using QuikLuaConnector.DataStructures;
using System.Collections.Generic;

namespace QuikLuaConnector
{
    public interface ITransactionHelper
    {
        bool sendTransaction(Dictionary<string, string> transParams);
        TransactionReply sendSyncTransaction(Dictionary<string, string> transParams, int timeout);
    }
}
