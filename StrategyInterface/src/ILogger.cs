/*
 * Strategy log that writes plain messages and errors, and keeps a LastError text with a ResetError
 * call.
 */
namespace StrategyInterface
{
    public interface ILogger
    {
        string LastError { get; set; }
        
        void Error(string msg);
        
        void WriteToLog(string msg);
        
        void ResetError();
    }
}
