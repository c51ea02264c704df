using QuikLuaConnector.DataStructures;
using System.Collections.Generic;

namespace QuikLuaConnector
{
    /// <summary>
    /// Reads order books and manages quote subscriptions in the terminal.
    /// </summary>
    internal class DepthOfMarket : IDepthOfMarket
    {
        private QLuaAPI qLua_api;

        public DepthOfMarket(QLuaAPI qLua_api)
        {
            this.qLua_api = qLua_api;
        }
        public QuoteLevel2 GetQuoteLevel2(string class_code, string sec_code)
        {
            // Timeout 1000 ms and priority 0; the terminal's result has no codes, so they are
            // filled in below.
            QuoteLevel2 ql2 = qLua_api.RunScript<QuoteLevel2>(string.Format(@"return getQuoteLevel2(""{0}"",""{1}"")", class_code, sec_code), 1000, 0f);
            if (ql2 != null)
            {
                ql2.ClassCode = class_code;
                ql2.SecCode = sec_code;
            }
            return ql2;
        }

        /// <summary>
        /// Подписывает на получение стакана
        /// </summary>
        /// <param name="class_code">Идентификатор площадки</param>
        /// <param name="sec_code">Код инструмента</param>
        public bool Subscribe(string class_code, string sec_code)
        {
            string script = string.Format(@"local tbl={{}} table.insert(tbl, SubscribeOnQuote(""{0}"",""{1}"")) return tbl", class_code, sec_code);
            bool[] res = qLua_api.RunScript<bool[]>(script, 3000, 1f);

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
        /// Отменяет получение стакана
        /// </summary>
        /// <param name="class_code">Идентификатор площадки</param>
        /// <param name="sec_code">Код инструмента</param>
        public bool UnSubscribe(string class_code, string sec_code)
        {
            string script = string.Format(@"local tbl={{}} table.insert(tbl, UnSubscribeOnQuote(""{0}"",""{1}"")) return tbl", class_code, sec_code);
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

        /// <summary>
        /// Отменяет все подписки на стакан
        /// </summary>
        /// <param name="on_server">Отменить подписку в QUIK</param>
        public bool UnSubscribeAll(bool on_server)
        {
            // The result is read from the key "res" of a table; the flag goes to the bridge, which
            // then drops the terminal's order-book subscriptions too.
            string procudere_call = string.Format(@"local tbl = {{ res=UnSubscribeAllOnQuote({0}) }} return tbl", on_server ? "true" : "false");
            Dictionary<string, bool> res = qLua_api.RunScript<Dictionary<string, bool>>(procudere_call);
            if (res != null && res.ContainsKey("res"))
            {
                return res["res"];
            }
            return false;
        }

        /// <summary>
        /// Подписан ли на стакан?
        /// </summary>
        /// <param name="class_code">Идентификатор площадки</param>
        /// <param name="sec_code">Код инструмента</param>
        public bool IsSubscribed(string class_code, string sec_code)
        {
            bool is_subscribed = false;
            string procudere_call = string.Format(@"local tbl = {{ is_subscribed=IsSubscribedOnQuote(""{0}"",""{1}"") }} return tbl", class_code, sec_code);
            Dictionary<string, bool> res = qLua_api.RunScript<Dictionary<string, bool>>(procudere_call);
            if (res != null && res.ContainsKey("is_subscribed"))
            {
                is_subscribed = res["is_subscribed"];
            }
            return is_subscribed;
        }

        /// <summary>
        /// Подписывает на получение стакана
        /// </summary>
        /// <param name="class_code">Идентификатор площадки</param>
        /// <param name="sec_code">Код инструмента</param>
        public bool ServerSubscribe(string class_code, string sec_code)
        {
            // Subscribes only when there is no subscription yet, so an existing subscription
            // returns false and not true.
            string script = $"local tbl={{ r=false }} if not IsSubscribed_Level_II_Quotes(\"{class_code}\",\"{sec_code}\") then tbl.r=Subscribe_Level_II_Quotes(\"{class_code}\",\"{sec_code}\") end return tbl";
            Dictionary<string,bool> res = qLua_api.RunScript<Dictionary<string, bool>>(script);
            if (res == null || !res.ContainsKey("r"))
            {
                return false;
            }
            else
            {
                return res["r"];
            }
        }

        /// <summary>
        /// Подписан ли на получение стакана в сервере?
        /// </summary>
        /// <param name="class_code">Идентификатор площадки</param>
        /// <param name="sec_code">Код инструмента</param>
        public bool IsServerSubscribed(string class_code, string sec_code)
        {
            bool is_subscribed = false;
            string procudere_call = string.Format(@"local tbl = {{ is_subscribed=IsSubscribed_Level_II_Quotes(""{0}"",""{1}"") }} return tbl", class_code, sec_code);
            Dictionary<string, bool> res = qLua_api.RunScript<Dictionary<string, bool>>(procudere_call);
            if (res != null && res.ContainsKey("is_subscribed"))
            {
                is_subscribed = res["is_subscribed"];
            }
            return is_subscribed;
        }

    }
}
