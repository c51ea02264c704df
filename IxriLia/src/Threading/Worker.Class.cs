using System;
using System.Threading;
using System.Threading.Tasks;

namespace IxriLia.Threading
{
    /// <summary>
    /// Runs a long loop (the emulator's callback processing) on its own thread of the given
    /// scheduler. An exception that ends the loop is reported through Error.
    /// </summary>
    internal class Worker
    {
        private readonly TaskScheduler Scheduler;

        public event WorkerExceptionEventHandler Error;

        public Worker(TaskScheduler scheduler)
        {
            Scheduler = scheduler;
        }

        public void DoWork(Action action)
        {
            Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.LongRunning, Scheduler)
                .ContinueWith(t => Error?.Invoke(t.Exception.InnerException), TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
