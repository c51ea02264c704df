/*
 * Internal reply matched to its request by Id. It carries a status, error text and data that may
 * be a JSON object or array.
 */
using Newtonsoft.Json.Linq;

namespace QuikLuaConnector
{
    internal interface IResponseMessage
    {
        int Id { get; set; }
        ResponseStatus Status { get; set; }
        string Error { get; set; }
        JContainer Data { get; set; }
    }
}
