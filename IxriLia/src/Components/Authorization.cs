/*
 * Checks a remote service for a newer build of the running program and reports it through the
 * NewVersionAvailable event. The static constructor configures one shared client before first use:
 * it turns off Expect100Continue, adds TLS 1.2 on Windows below 10, sets a timeout and builds a
 * proxy from settings. Any later change to a proxy setting rebuilds that proxy. CheckUpdateAsync
 * sends the local assembly version, and the completion handler checks the reply, decodes its
 * base64 URL and raises the event only when the server's version is higher.
 */
using IxriLia.Components.Log;
using IxriLia.Dialogs.Helpers;
using IxriLia.Properties;
using IxriLia.UpdateServices;
using System;
using System.ComponentModel;
using System.Net;
using System.Reflection;

namespace IxriLia.Components
{
    internal static class Authorization
    {
        /// <summary>
        /// Single client shared by every call; its Proxy is swapped in place when settings change,
        /// so later requests pick up the new proxy without recreating the client.
        /// </summary>
        private static AuthService WS = new AuthService();

        /// <summary>
        /// Configuration runs before the completion handler and settings hook are attached, so the
        /// first request already has the timeout and proxy applied.
        /// </summary>
        static Authorization()
        {
            ConfigureService();
            WS.CheckUpdateCompleted += WS_CheckUpdateCompleted;

            Settings.Default.PropertyChanged += Default_PropertyChanged;
        }

        public static event EventHandler<NewVersionEventArgs> NewVersionAvailable;

        private static void Default_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these six proxy-related setting names rebuild the proxy; any other property
            // change leaves WS untouched.
            if (e.PropertyName == "ProxyUse"
             || e.PropertyName == "ProxyHttp"
             || e.PropertyName == "ProxyHttpPort"
             || e.PropertyName == "ProxyUseLoginPassword"
             || e.PropertyName == "ProxyLogin"
             || e.PropertyName == "ProxyPassword")
            {
                WS.Proxy = GetProxy();
            }
        }

        private static void ConfigureService()
        {
            ServicePointManager.Expect100Continue = false;
            // The TLS 1.2 flag is OR-ed into the existing value, so protocols already enabled stay
            // enabled.
            if (FormHelper.GetWindowsVersion().Major < 10)
            {
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            }
            WS.Timeout = 15000;
            WS.Proxy = GetProxy();
        }

        /// <summary>
        /// Builds a fresh proxy from current settings on each call. With ProxyUse off, it returns a
        /// WebProxy with no address.
        /// </summary>
        public static IWebProxy GetProxy()
        {
            IWebProxy Proxy;
            if (Settings.Default.ProxyUse)
            {
                Proxy = new WebProxy(Settings.Default.ProxyHttp, Settings.Default.ProxyHttpPort);
                if (Settings.Default.ProxyUseLoginPassword)
                {
                    // The stored password is base64 text; if it isn't valid base64, base64Decode
                    // throws and the exception leaves GetProxy, whether called from the static
                    // constructor or the settings handler.
                    Proxy.Credentials = new NetworkCredential(Settings.Default.ProxyLogin, Crypt.base64Decode(Settings.Default.ProxyPassword));
                }
            }
            else
            {
                Proxy = new WebProxy()
                {
                    BypassProxyOnLocal = false,
                    UseDefaultCredentials = false
                };
            }
            return Proxy;
        }

        public static void CheckUpdateAsync()
        {
            Version local = Assembly.GetExecutingAssembly().GetName().Version;
            WS.CheckUpdateAsync(new CheckUpdateRequest { version = local.ToString() });
        }

        private static void WS_CheckUpdateCompleted(object sender, CheckUpdateCompletedEventArgs e)
        {
            // Request failures are only logged; no event is raised.
            if (e.Error != null)
            {
                LogHelper.WarnException(e.Error.Message, e.Error);
                return;
            }
            // All four reply fields must be non-null before anything is parsed, although modules
            // itself is not read below.
            if (e.Result == null || e.Result.version == null || e.Result.url == null || e.Result.modules == null || e.Result.description == null)
            {
                LogHelper.Add("Ошибка получения информации о новой версии программы, сервер вернул NULL", LogIcon.None);
                return;
            }

            Version NewVersion = new Version(e.Result.version);
            string Description = e.Result.description;
            string Url = Crypt.base64Decode(e.Result.url);

            if (Assembly.GetExecutingAssembly().GetName().Version.CompareTo(NewVersion) < 0)
            {
                NewVersionAvailable?.Invoke(null, new NewVersionEventArgs(new LastVersion(NewVersion, Description, Url)));
            }
        }
    }
}
