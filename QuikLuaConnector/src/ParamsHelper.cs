using QuikLuaConnector.DataStructures;
using System.Collections.Generic;
using System.Linq;

namespace QuikLuaConnector
{
    /// <summary>
    /// Reads current parameters and manages parameter subscriptions in the terminal.
    /// </summary>
    internal class ParamsHelper: IParamsHelper
    {
        private QLuaAPI qLua_api;

        public ParamsHelper(QLuaAPI qLua_api)
        {
            this.qLua_api = qLua_api;
        }

        /// <summary>
        /// Возвращает данные выбранного параметра
        /// </summary>
        /// <param name="class_code">Идентификатор площадки</param>
        /// <param name="sec_code">Код инструмента</param>
        /// <param name="param_name">Имя параметра</param> 
        /// <returns>Данные выбранного параметра</returns>
        public ParamValue getParamEx(string class_code, string sec_code, string param_name)
        {
            string script = string.Format(@"return getParamEx(""{0}"",""{1}"",""{2}"")", class_code, sec_code, param_name);
            return qLua_api.RunScript<ParamValue>(script);
        }
        public ParamValue getParamEx(string class_code, string sec_code, ParamName param_name)
        {
            // Sends the enum member name as the parameter name, so member names must match the
            // terminal's parameter names.
            return getParamEx(class_code, sec_code, param_name.ToString());
        }

        public Dictionary<ParamName, ParamValue> getParams(string class_code, string sec_code, ParamName[] params_list)
        {
            // Builds a Lua list of quoted names, for example {"LAST","BID"}; the doubled braces
            // are literal braces in string.Format.
            string script = string.Format(@"local tbl={{}} local pl={{{0}}} for key,p in ipairs(pl) do tbl[p]=getParamEx(""{1}"",""{2}"",p) end return tbl",
                string.Join(",", params_list.Select(a => "\"" + a + "\"")), class_code, sec_code);
            return qLua_api.RunScript<Dictionary<ParamName, ParamValue>>(script);
        }

        /// <summary>
        /// Подписывает на изменение набора параметров
        /// </summary>
        /// <param name="class_code">Идентификатор площадки</param>
        /// <param name="sec_code">Код инструмента</param>
        /// <param name="params">Имена параметров</param>
        /// <returns>Возвращает True, если подписка на изменение набора параметров выполнена успешно, в противном случае - False</returns>
        public bool SubscribeOnParam(string class_code, string sec_code, ParamName[] @params)
        {
            // The result is wrapped in a one-element table so that it comes back as a JSON array
            // and deserializes into bool[].
            string script = string.Format(@"local tbl={{}} table.insert(tbl, SubscribeOnParam(""{0}"",""{1}"",{{{2}}})) return tbl",
                                            class_code, sec_code, string.Join(",", @params.Select(a => "\"" + a + "\"")));
            bool[] res = qLua_api.RunScript<bool[]>(script, 3000, 1f);
            // Anything other than exactly one element is treated as failure.
            if (res == null || res.Length != 1)
            {
                return false;
            }
            else
            {
                return res[0];
            }
        }

        /// <summary>
        /// Отменяет подписку на изменение параметров указанного инструмента
        /// </summary>
        /// <param name="class_code">Идентификатор площадки</param> 
        /// <param name="sec_code">Код инструмента</param>
        /// <returns>Возвращает True, если отмена подписки на изменение набора параметров выполнена успешно, в противном случае - False</returns>
        public bool UnSubscribeOnParam(string class_code, string sec_code)
        {
            string script = string.Format(@"local tbl={{}} table.insert(tbl, UnSubscribeOnParam(""{0}"",""{1}"")) return tbl", class_code, sec_code);
            bool[] res = qLua_api.RunScript<bool[]>(script);
            if (res == null || res.Length != 1)
            {
                return false;
            }
            else
            {
                return res[0];
            }
        }
   }
}
