using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuikLuaConnector.Threading
{
    /// <summary>
    /// Runs a long loop (ProcessSend, ProcessCallback) on its own thread.
    /// </summary>
    internal class Worker
    {
        public void DoWork(Action action)
        {
            Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }
    }
}
