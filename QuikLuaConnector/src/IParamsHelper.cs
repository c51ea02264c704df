/*
 * Reads instrument parameters by name, given either as a raw string or as ParamName, one at a time
 * or as a batch keyed by ParamName. It also manages per-instrument parameter subscriptions.
 */
using QuikLuaConnector.DataStructures;
using System.Collections.Generic;

namespace QuikLuaConnector
{
    public interface IParamsHelper
    {
        ParamValue getParamEx(string class_code, string sec_code, string param_name);
        ParamValue getParamEx(string class_code, string sec_code, ParamName param_name);
        Dictionary<ParamName, ParamValue> getParams(string class_code, string sec_code, ParamName[] params_list);
        /// <summary>
        /// The @ prefix lets the C# keyword params serve as the argument name.
        /// </summary>
        bool SubscribeOnParam(string class_code, string sec_code, ParamName[] @params);
        bool UnSubscribeOnParam(string class_code, string sec_code);
    }
}
