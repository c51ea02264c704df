using QuikLuaConnector.DataStructures;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace QuikLuaConnector
{
    /// <summary>
    /// Sends transactions to the terminal with its sendTransaction function.
    /// </summary>
    internal class TransactionHelper : ITransactionHelper
    {
        private QLuaAPI qLua_api;

        public TransactionHelper(QLuaAPI qLua_api)
        {
            this.qLua_api = qLua_api;
        }

        private static string LuaEscape(string value)
        {
            if (value == null)
                return value;
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\0", "\\000");
        }

        /// <summary>
        /// Отправляет транзакцию. Возвращает True, если терминал принял транзакцию
        /// </summary>
        /// <param name="transParams">Параметры транзакции (TRANS_ID, ACTION, CLASSCODE, SECCODE ...); all values are strings</param>
        public bool sendTransaction(Dictionary<string, string> transParams)
        {
            // The terminal returns an empty string when it accepts the transaction, otherwise the
            // error text.
            string script = string.Format(@"local tbl={{res=sendTransaction({{{0}}})}} return tbl",
                string.Join(",", transParams.Select(p => string.Format(@"[""{0}""]=""{1}""", LuaEscape(p.Key), LuaEscape(p.Value)))));
            Dictionary<string, string> response = qLua_api.RunScript<Dictionary<string, string>>(script, 0, 1f);
            if (response == null || !response.ContainsKey("res"))
                return false;
            if (response["res"] != string.Empty)
            {
                qLua_api.RaiseError(response["res"]);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Отправляет транзакцию и ждет ответ на нее (OnTransReply с тем же TRANS_ID) не дольше timeout мс.
        /// Возвращает null, если транзакция не принята или ответ не получен
        /// </summary>
        public TransactionReply sendSyncTransaction(Dictionary<string, string> transParams, int timeout)
        {
            long trans_id;
            string trans_id_str;
            transParams.TryGetValue("TRANS_ID", out trans_id_str);
            long.TryParse(trans_id_str, out trans_id);

            TransactionReply reply = null;
            using (ManualResetEventSlim complete = new ManualResetEventSlim())
            {
                // Subscribed before sending, so a fast reply is not missed.
                TransReplyHandler Receiver = (TransactionReply r) =>
                {
                    if (r.TransID == trans_id)
                    {
                        reply = r;
                        complete.Set();
                    }
                };
                qLua_api.Events.OnTransReply += Receiver;
                try
                {
                    if (sendTransaction(transParams))
                        complete.Wait(timeout);
                }
                finally { qLua_api.Events.OnTransReply -= Receiver; }
            }
            return reply;
        }
    }
}
