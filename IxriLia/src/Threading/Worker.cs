/*
 * Internal delegates: one receives an Exception, the other takes no arguments.
 */
using System;

namespace IxriLia.Threading
{
    internal delegate void WorkerExceptionEventHandler(Exception exception);
    internal delegate void WorkerSucceededEventHandler();
}
