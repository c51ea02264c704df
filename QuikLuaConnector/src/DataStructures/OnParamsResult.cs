/*
 * Holds a parameter result for one security, identified by class and security codes, with its
 * values in a dictionary.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    [JsonObject(ItemRequired = Required.Always)]
    public class OnParamsResult
    {
        [JsonProperty("class_code")] public string class_code { get; protected set; }
        [JsonProperty("sec_code")] public string sec_code { get; protected set; }
        /// <summary>
        /// Each JSON key under params becomes a dictionary key mapped to a parsed ParamValue.
        /// </summary>
        [JsonProperty("params")] public Dictionary<string, ParamValue> parameters { get; protected set; }
    }
#pragma warning restore CS0649
}
