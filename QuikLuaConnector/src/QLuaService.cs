/*
 * Bridges to a Lua server over two loopback TCP connections: IO_Client carries request/reply
 * traffic and CB_Client carries an unsolicited stream of callback events. ProcessCommand queues a
 * request by priority and waits; the send loop writes it as one JSON line, waits for the reply
 * line with the same Id and raises the private ResponseMessage event, which wakes the matching
 * ProcessCommand. Callback bytes are cut into newline-terminated JSON lines, queued, and
 * dispatched by event name to QLuaEvents on a separate loop. Both loops start when the connector
 * becomes Connected and exit after it leaves that state. Closed channels are restarted by a
 * one-shot timer when auto-reconnect applies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Diagnostics;
using System.Collections.Concurrent;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Priority_Queue;

using SocketSlim;
using SocketSlim.Extensions;
using SocketSlim.ChannelWrapper;

using QuikLuaConnector.DataStructures;
using QuikLuaConnector.Threading;

namespace QuikLuaConnector
{
    public class QLuaService : Connector.IConnector
    {
        public IQLuaEvents Events { get; private set; }
        public IConnectorConfig Config { get; private set; }
        public Connector.ConnectorState State { get; private set; }

        public event EventHandler<Connector.ConnectorStateChangedEventArgs> StateChanged;
        public event EventHandler<Connector.ExceptionEventArgs> ErrorException;
        public event EventHandler<Connector.ErrorEventArgs> Error;


        private ClientSocketSlimEx IO_Client;
        private ClientSocketSlimEx CB_Client;

        /// <summary>
        /// One encoding decodes and encodes every byte on both sockets, so requests, replies and
        /// callbacks must all use this code page.
        /// </summary>
        private Encoding _Encoding = Encoding.GetEncoding("Windows-1251");

        private const int DefaultBufferSize = 8192;

        private const int maxCallbackQueueLength = 2147483647; // int.MaxValue
        /// <summary>
        /// _callbackQueue is filled on the CB receive thread and drained by ProcessCallback; the
        /// signal wakes that loop whenever a line is queued or the connection drops.
        /// </summary>
        private readonly AutoResetEvent _callbackSignal = new AutoResetEvent(false);
        private readonly ConcurrentQueue<string> _callbackQueue = new ConcurrentQueue<string>();

        private const int maxSendQueueLength = 2147483647; // int.MaxValue
        private readonly AutoResetEvent _sendSignal = new AutoResetEvent(false);
        /// <summary>
        /// The Priority_Queue library's SimplePriorityQueue dequeues the item with the lowest
        /// priority value first, so message.Priority orders pending requests.
        /// </summary>
        private readonly SimplePriorityQueue<IRequestMessage> _sendQueue = new SimplePriorityQueue<IRequestMessage>();

        private Stopwatch stopwatch = new Stopwatch();

        /// <summary>
        /// Holds the unterminated tail of the callback stream between receives; it is used only by
        /// CB_Client_BytesReceived and is reset on CB errors.
        /// </summary>
        private string msg_part = string.Empty;

        /// <summary>
        /// Raised on the send loop for each reply; every pending ProcessCommand call subscribes for
        /// its own duration and picks its reply by Id.
        /// </summary>
        private event EventHandler<ResponseMessageEventArgs> ResponseMessage;

        /// <summary>
        /// One-shot timer, created disarmed and armed by Client_StateChanged.
        /// </summary>
        private Timer ReconnectTimer;

        /// <summary>
        /// Volatile because it is written by Start and Stop and read on timer and socket threads.
        /// </summary>
        private volatile bool _closedExplicitly;

        private object State_LockObject = new object();
        /// <summary>
        /// Tail of a task chain that delivers StateChanged notifications in order; it starts
        /// already completed so the first continuation runs at once.
        /// </summary>
        private System.Threading.Tasks.Task StateChanged_Task = System.Threading.Tasks.Task.FromResult(0);
        /// <summary>
        /// Used for callback payloads and carries both converters, unlike the settings behind
        /// FromJson, which only convert decimals.
        /// </summary>
        internal JsonSerializer jsonSerializer ;

        public QLuaService()
        {
            Events = new QLuaEvents();
            Config = ConnectorConfig.LoadConfig();

            jsonSerializer = new JsonSerializer();
            jsonSerializer.Converters.Add(new DecimalFormatConverter());
            jsonSerializer.Converters.Add(new LongFormatConverter());

            ReconnectTimer = new Timer(ReconnectTimerCallBack, null, Timeout.Infinite, Timeout.Infinite);

            IO_Client = new ClientSocketSlimEx(DefaultBufferSize, DefaultBufferSize, true, AddressFamily.InterNetwork) { Host = IPAddress.Loopback.ToString(), Port = Config.Server_IO_Port };
            IO_Client.Connected += (object sender, ChannelEventArgs eargs) =>
            {
                ISocketChannel channel = eargs.Channel;
                // Caps queued outgoing data at 1000 items; on overflow the oldest item is
                // discarded to make room for the new one.
                channel.SettingsAndStats.MaxOutgoingQueueLength = 1000;
                channel.SettingsAndStats.OutgoingQueueOverflowBehavior = OutgoingQueueOverflowBehavior.DiscardOldValueAndQueueNewValue;
            };
            // This handler does nothing; replies are read by the handler that ProcessSendMessage
            // attaches for each request.
            IO_Client.BytesReceived += IO_Client_BytesReceived;
            // Both clients share one handler so the connector state is recomputed from both
            // channels on any change.
            IO_Client.StateChanged += Client_StateChanged;
            IO_Client.Error += IO_Client_Error;

            CB_Client = new ClientSocketSlimEx(DefaultBufferSize, DefaultBufferSize, true, AddressFamily.InterNetwork) { Host = IPAddress.Loopback.ToString(), Port = Config.Server_CB_Port };
            CB_Client.BytesReceived += CB_Client_BytesReceived;
            CB_Client.StateChanged += Client_StateChanged;
            CB_Client.Error += CB_Client_Error;

            State = Connector.ConnectorState.Disconnected;

            ((ConnectorConfig)Config).IO_PortChanged += (object s, EventArgs e) => 
            { 
                // Stopping the client on a port change makes it report Closed, which arms the
                // reconnect timer when auto-reconnect applies, so it restarts on the new port.
                SaveConfig(); 
                IO_Client.Port = ((ConnectorConfig)s).Server_IO_Port; 
                IO_Client.Stop(); 
            };
            ((ConnectorConfig)Config).CB_PortChanged += (object s, EventArgs e) => 
            { 
                SaveConfig(); 
                CB_Client.Port = ((ConnectorConfig)s).Server_CB_Port; 
                CB_Client.Stop();
            };
        }

        /// <summary>
        /// Only closed clients are started, so calling Start while a channel is open or opening
        /// leaves that channel alone.
        /// </summary>
        public void Start() {
            _closedExplicitly = false;
            if (IO_Client.State == ChannelState.Closed) { IO_Client.Start(); }
            if (CB_Client.State == ChannelState.Closed) { CB_Client.Start(); }
        }
        public void Stop() { Stop(false);}

        /// <summary>
        /// Restart=true keeps _closedExplicitly false, so the Closed transitions that follow arm
        /// the reconnect timer; Stop() disables reconnecting.
        /// </summary>
        public void Stop(bool Restart) {
            _closedExplicitly = !Restart;
            if (IO_Client.State != ChannelState.Closed) { IO_Client.Stop(); }
            if (CB_Client.State != ChannelState.Closed) { CB_Client.Stop(); }
        }

        private void ReconnectTimerCallBack(Object state)
        {
            // Both conditions are checked again because Stop or a config change may happen during
            // the 2.5 s delay.
            if (Config.AutoReconnect == true && !_closedExplicitly) {
                Start();
            }
        }

        private void ProcessCallback()
        {
            // Runs until a wake-up finds the connector not Connected; the disconnect branch sets
            // the signal so a waiting loop can exit.
            while (State == Connector.ConnectorState.Connected)
            {
                // A line queued after the inner loop saw the queue empty has already set this
                // event, so WaitOne returns at once and nothing waits unprocessed.
                _callbackSignal.WaitOne();
                while (!_callbackQueue.IsEmpty)
                {
                    string result;
                    if (_callbackQueue.TryDequeue(out result))
                    {
                        // A failing handler is reported and the loop continues with the next line.
                        try { ProcessCallbackMessage(result); }
                        catch (Exception e) { RaiseErrorException(e); }
                    }
                }
            }
        }
        private void ProcessSend() 
        {
            while (State == Connector.ConnectorState.Connected)
            {
                _sendSignal.WaitOne();
                while (_sendQueue.Count > 0)
                {
                    try { ProcessSendMessage(_sendQueue.Dequeue()); }
                    catch (TimeoutException e) { if (State == Connector.ConnectorState.Connected) { RaiseErrorException(e); } }
                    catch (Exception e) { RaiseErrorException(e); }
                }
            }
        }

        private void ProcessSendMessage(IRequestMessage message) 
        {
            string result = string.Empty;
            using (ManualResetEventSlim complete = new ManualResetEventSlim())
            {
                string msg_part = string.Empty;
                // Collects chunks until one ends in '\n', then checks the Id of the last complete
                // line. Example: "{\"Id\":5," then "...}\n" forms one line; with Id 5 it finishes
                // the wait, any other Id clears the buffer and waiting continues.
                ChannelMessageHandler<ClientSocketSlim> Receiver = (socket, msg) =>
                {
                    string S = _Encoding.GetString(msg);
                    if (S[S.Length - 1] != '\n') { msg_part += S; }
                    // A late reply to an earlier request that timed out is dropped; only this
                    // request's own reply ends the wait.
                    else if (ReplyId(msg_part + S) == message.Id) { result = msg_part + S; complete.Set(); }
                    else { msg_part = string.Empty; }
                };
                // Attached before Send so a fast reply cannot arrive unobserved; removed in
                // finally even when the wait times out.
                IO_Client.BytesReceived += Receiver;
                try
                {
                    string reqstr = message.ToJson() + "\n";
                    IO_Client.Send(_Encoding.GetBytes(reqstr));
                    // The timeout propagates to ProcessSend, which decides whether to report it.
                    if (!complete.Wait(message.TimeOut)) { throw new TimeoutException("ProcessSendMessage. Receive timeout"); }
                }
                finally { IO_Client.BytesReceived -= Receiver; }
            }

            if (result != string.Empty){
                // Searches backward from the character before the final '\n' to keep only the last
                // line. Example: "{a}\n{b}\n" has length 8; the search starts at index 6, finds
                // '\n' at 3, and leaves "{b}\n".
                int last_new_line_pos = result.LastIndexOf('\n', result.Length - 2, result.Length - 1);
                if (last_new_line_pos != -1){ result = result.Substring(last_new_line_pos + 1); }
                ResponseMessage resp = result.FromJson<ResponseMessage>();
                // Raised synchronously on the send loop, so the waiting ProcessCommand is woken
                // before the next request is written.
                if (resp != null && ResponseMessage != null) { ResponseMessage(this, new ResponseMessageEventArgs(resp)); }
            }
            
        }

        /// <summary>
        /// Id of the last reply line in the received text, or null when it cannot be read.
        /// </summary>
        private static int? ReplyId(string lines)
        {
            // Trailing newlines are trimmed first so the last element is the final line rather
            // than an empty string; unreadable JSON yields null, which never equals a request Id.
            try { return lines.TrimEnd('\n').Split('\n').Last().FromJson<ResponseMessage>()?.Id; }
            catch (JsonException) { return null; }
        }

        /// <summary>
        /// Returns null when not connected, and also when the reply does not come within
        /// message.TimeOut; callers must handle null either way.
        /// </summary>
        internal IResponseMessage ProcessCommand(IRequestMessage message)
        {
            if (message == null) { throw new ArgumentNullException("message"); }

            IResponseMessage Response = null;
            if (State != Connector.ConnectorState.Connected) { return null; }
            using (ManualResetEventSlim complete = new ManualResetEventSlim())
            {
                EventHandler<ResponseMessageEventArgs> Receiver = (object s, ResponseMessageEventArgs e) =>
                {
                    if (message.Id == e.Message.Id)
                    {
                        Response = e.Message;
                        complete.Set();
                    }
                };
                // Subscribed before enqueueing so a reply raised before Wait begins is still
                // caught.
                ResponseMessage += Receiver;
                try
                {
                    if (_sendQueue.Count > maxSendQueueLength) { throw new QueueOverflowException(maxSendQueueLength); }
                    _sendQueue.Enqueue(message, message.Priority);
                    _sendSignal.Set();
                    // A timeout is reported only while connected. The request may still be sent
                    // later, but its reply is ignored because this handler is removed in finally.
                    if (!complete.Wait(message.TimeOut) && State == Connector.ConnectorState.Connected)
                    {
                        string args = message.Args != null ?
                            string.Join(";", message.Args.Select(x => x.Key + "=" + x.Value).ToArray()) :
                            ("null");
                        RaiseErrorException(new TimeoutException(string.Format(
                            "ProcessCommand. Receive timeout:{0} ms, Queue:{1}, Priority:{2}, Command:{3}, Args:{4}",
                            message.TimeOut, _sendQueue.Count, message.Priority, message.Command, args)));
                    }
                }
                finally { ResponseMessage -= Receiver; }
            }
            return Response;
        }

        private void ProcessCallbackMessage(string json_message)
        {
            QLuaEvents Callbacks = (QLuaEvents)Events;
            // The envelope is read with FromJson, and each payload with jsonSerializer so decimal
            // and long fields get both converters; event names not listed are ignored.
            ICallbackMessage packet = json_message.FromJson<CallbackMessage>();
            if (packet == null) { return; }
            switch (packet.EventName)
            {
                case EventNames.OnAllTrade:
                    var AllTrade = packet.Data.ToObject<AllTrade>(jsonSerializer);
                    Callbacks.OnAllTradeCall(AllTrade);
                    break;
                case EventNames.OnCleanUp:
                    Callbacks.OnCleanUpCall();
                    break;
                case EventNames.OnClose:
                    Callbacks.OnCloseCall();
                    break;
                case EventNames.OnConnected:
                    Callbacks.OnConnectedCall();
                    break;     
                case EventNames.OnDataSource:
                    var CandleInfoEx = packet.Data.ToObject<CandleInfoEx>(jsonSerializer);
                    Callbacks.OnDataSourceCall(CandleInfoEx);
                    break;
                case EventNames.OnDepoLimit:
                    var DepoLimit = packet.Data.ToObject<DepoLimit>(jsonSerializer);
                    Callbacks.OnDepoLimitCall(DepoLimit);
                    break;
                case EventNames.OnDepoLimitDelete:
                    var DepoLimitDelete = packet.Data.ToObject<DepoLimitDelete>(jsonSerializer);
                    Callbacks.DepoLimitDeleteCall(DepoLimitDelete);
                    break;
                case EventNames.OnDisconnected:
                    Callbacks.OnDisconnectedCall();
                    break;
                case EventNames.OnFirm:
                    var Firm = packet.Data.ToObject<FirmInfo>(jsonSerializer);
                    Callbacks.OnFirmCall(Firm);
                    break;    
                case EventNames.OnFuturesClientHolding:
                    var FuturesClientHolding = packet.Data.ToObject<FuturesClientHolding>(jsonSerializer);
                    Callbacks.OnFuturesClientHoldingCall(FuturesClientHolding);
                    break;
                case EventNames.OnFuturesLimitChange:
                    var FuturesLimit = packet.Data.ToObject<FuturesLimit>(jsonSerializer);
                    Callbacks.OnFuturesLimitChangeCall(FuturesLimit);
                    break;
                case EventNames.OnFuturesLimitDelete:
                    var FuturesLimitDelete = packet.Data.ToObject<FuturesLimitDelete>(jsonSerializer);
                    Callbacks.OnFuturesLimitDeleteCall(FuturesLimitDelete);
                    break;
                case EventNames.OnMoneyLimit:
                    var MoneyLimit = packet.Data.ToObject<MoneyLimit>(jsonSerializer);
                    Callbacks.OnMoneyLimitCall(MoneyLimit);
                    break;
                case EventNames.OnMoneyLimitDelete:
                    var MoneyLimitDelete = packet.Data.ToObject<MoneyLimitDelete>(jsonSerializer);
                    Callbacks.OnMoneyLimitDeleteCall(MoneyLimitDelete);
                    break;
                case EventNames.OnOrder:
                    var Order = packet.Data.ToObject<Order>(jsonSerializer);
                    Callbacks.OnOrderCall(Order);
                    break;
                case EventNames.OnParam:
                    OnParamsResult OnParamsResult = packet.Data.ToObject<OnParamsResult>(jsonSerializer);
                    Callbacks.OnParamCall(OnParamsResult);
                    break;
                case EventNames.OnQuote:
                    QuoteLevel2 Quote = packet.Data.ToObject<QuoteLevel2>(jsonSerializer);
                    Callbacks.OnQuoteCall(Quote);
                    break;
                case EventNames.OnStop:
                    // The payload must contain "signal"; without it the lookup throws
                    // KeyNotFoundException, which ProcessCallback reports.
                    Dictionary<string, int> OnStop = packet.Data.ToObject<Dictionary<string, int>>(jsonSerializer);
                    Callbacks.OnStopCall(OnStop["signal"]);
                    break;
                case EventNames.OnStopOrder:
                    var StopOrder = packet.Data.ToObject<StopOrder>(jsonSerializer);
                    Callbacks.OnStopOrderCall(StopOrder);
                    break;
                case EventNames.OnTrade:
                    var Trade = packet.Data.ToObject<Trade>(jsonSerializer);
                    Callbacks.OnTradeCall(Trade);
                    break;
                case EventNames.OnTransReply:
                    var TransactionReply = packet.Data.ToObject<TransactionReply>(jsonSerializer);
                    Callbacks.OnTransReplyCall(TransactionReply);
                    break;

                default:
                    break;
            }
        }

        private void CB_Client_BytesReceived(ClientSocketSlim socket, byte[] message)
        {
            string input = _Encoding.GetString(message);

            if (msg_part != String.Empty)
            {
                // A tail longer than 65536 characters is dropped and the error thrown before this
                // chunk is used, so the chunk is lost too.
                if (msg_part.Length > 65536) 
                {
                    msg_part = String.Empty;
                    throw new System.IO.InternalBufferOverflowException("Receive buffer overflow. Use message separator \"\\n\""); }

                input = msg_part + input;
                msg_part = String.Empty;
            }

            // Splits off an unfinished last line. Example: "{a}\n{b" queues "{a}" and keeps "{b";
            // the next chunk "c}\n" becomes "{bc}\n". A chunk with no '\n' is stored whole and
            // nothing is queued.
            if (input[input.Length - 1] != '\n')
            {
                int last_new_line_pos = input.LastIndexOf('\n');
                if (last_new_line_pos != -1)
                {
                    msg_part = input.Substring(last_new_line_pos + 1);
                    input = input.Substring(0, last_new_line_pos + 1);
                }
                else { msg_part = input; return; }
            }

            // RemoveEmptyEntries skips blank lines such as those between "\n\n".
            string[] spl = input.Split(new Char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string json_message in spl)
            {
                if (_callbackQueue.Count > maxCallbackQueueLength) { throw new QueueOverflowException(maxCallbackQueueLength); }
                // Only queueing happens here, so the receive thread never waits on event handlers.
                _callbackQueue.Enqueue(json_message);
                _callbackSignal.Set();
            }
        }

        private void IO_Client_BytesReceived(ClientSocketSlim socket, byte[] message)
        {
            
        }

        private void Client_StateChanged(object sender, StateChangedEventArgs<ChannelState> e)
        {
            lock (State_LockObject)
            {
                Connector.ConnectorState OldState = State;
                // The connector state is the lower numeric value of the two channel states cast to
                // ConnectorState, so it follows the less advanced channel.
                State = (Connector.ConnectorState)(Math.Min((int)IO_Client.State, (int)CB_Client.State));

                // The event is raised on a pool thread so that subscribers never run under
                // State_LockObject; they run there one after another, in subscription order, and
                // each change only after the previous one has been handled.
                if (OldState != State && StateChanged != null) { var handler = StateChanged; var args = new Connector.ConnectorStateChangedEventArgs(OldState, State); StateChanged_Task = StateChanged_Task.ContinueWith(t => handler(this, args), System.Threading.Tasks.TaskScheduler.Default); }
                if (OldState != State && State == Connector.ConnectorState.Connected)
                {
                    // Each transition into Connected gives the callback and send loops to new
                    // Worker instances; the loops end once State leaves Connected.
                    Worker Worker_Callback = new Worker();
                    Worker_Callback.DoWork(ProcessCallback);

                    Worker Worker_Send = new Worker();
                    Worker_Send.DoWork(ProcessSend);
                }
                else if (OldState != State && State == Connector.ConnectorState.Disconnected)
                {
                    // Pending callbacks and requests are discarded, and both signals are set so
                    // waiting loops wake, see the new state and exit.
                    while (!_callbackQueue.IsEmpty) { string result; _callbackQueue.TryDequeue(out result); }
                    _callbackSignal.Set();
                    
                    _sendQueue.Clear();
                    _sendSignal.Set();
                }
            }
            
            // Any channel reaching Closed re-arms the one-shot timer for 2500 ms; closes close
            // together push the single restart back rather than queueing several.
            if (Config.AutoReconnect == true && !_closedExplicitly && e.NewState == ChannelState.Closed) {
                ReconnectTimer.Change(2500, Timeout.Infinite);
            }
        }

        private void SaveConfig() { Config.Save(); }

        private void CB_Client_Error(object sender, SocketSlim.Client.ExceptionEventArgs e)
        {
            // Clearing the tail keeps a stale fragment from being joined to data from the next
            // connection.
            msg_part = string.Empty;
            // Errors while connecting or closing are not reported; only those on a connected
            // channel reach ErrorException.
            if(CB_Client.State == ChannelState.Connected) { RaiseErrorException(e.Exception); }
        }
        private void IO_Client_Error(object sender, SocketSlim.Client.ExceptionEventArgs e)
        {
            if (IO_Client.State == ChannelState.Connected) { RaiseErrorException(e.Exception);  }
        }
        
        internal void RaiseErrorException(Exception e) 
        {
            // Handlers run synchronously on whichever thread raised the error, such as a socket or
            // worker thread.
            ErrorException?.Invoke(this, new Connector.ExceptionEventArgs(e));
        }
        internal void RaiseError(string error) 
        {
            Error?.Invoke(this, new Connector.ErrorEventArgs(error));
        }
    }
}
