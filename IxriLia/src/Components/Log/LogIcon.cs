namespace IxriLia.Components.Log
{
    /// <summary>
    /// Picture shown beside a log record. Information is another name of Info.
    /// </summary>
    public enum LogIcon
    {
        None,
        Info,
        Information = Info,
        Ok,
        Warning,
        Error,
        Exception,
        Tick,
        Stop,
        Up,
        Down,
        UpBlue,
        DownBlue,
        GreenCircle,
        RedCircle,
        GrayCircle,
        BlueCircle,
        AlgoOrder,
        AlgoOrderCanceled,
        AlgoOrderCompleted,
        AlgoOrderReplaced
    }
}
