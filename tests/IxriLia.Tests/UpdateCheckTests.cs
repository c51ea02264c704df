/*
 * Tests the start-up update check by running a Lua update service script on the port of the
 * service client's URL, calling Authorization.CheckUpdateAsync and inspecting the
 * NewVersionAvailable notice and the completion error. CheckWithService reads the private static
 * WS client by reflection, subscribes its handlers, blocks until CheckUpdateCompleted fires, then
 * unsubscribes and kills the script. Offered versions are derived from the tested assembly's own
 * version.
 */
using IxriLia.Components;
using IxriLia.Components.Log;
using IxriLia.UpdateServices;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

namespace IxriLia.Tests
{
    /// <summary>
    /// The update check at start (Authorization.CheckUpdateAsync) against the stand-in update service
    /// (stubs/update), started on the port of the URL the service client uses.
    /// </summary>
    public class UpdateCheckTests
    {
        /// <summary>
        /// Version of the assembly holding LastVersion; each test offers a version relative to it.
        /// </summary>
        private static readonly Version Local = typeof(LastVersion).Assembly.GetName().Version;

        [Fact]
        public void NewerVersionRaisesNoticeWithDescriptionAndDecodedUrl()
        {
            Version offered = new Version(Local.Major + 1, 0, 0, 0);

            // The description mixes an ampersand, angle brackets and Cyrillic text, so it must
            // reach the notice unaltered.
            LastVersion notice = CheckWithService(offered.ToString(), "http://127.0.0.1/IxriLia-new.zip", "Исправления & <улучшения>", out _);

            Assert.NotNull(notice);
            Assert.Equal(offered, notice.Version);
            Assert.Equal("Исправления & <улучшения>", notice.Description);
            Assert.Equal("http://127.0.0.1/IxriLia-new.zip", notice.Url);
        }

        [Fact]
        public void OlderVersionRaisesNothing()
        {
            Version older = new Version(Local.Major - 1, 9, 9, 9);

            Assert.Null(CheckWithService(older.ToString(), "http://127.0.0.1/old.zip", "old", out Exception error));
            // The reply arrived without failure; an older version just raises no notice.
            Assert.Null(error);
        }

        [Fact]
        public void NoServiceLogsTheFailureAndRaisesNothing()
        {
            var logged = new List<string>();
            // Locked because the log event may fire on the thread that completes the async call.
            EventHandler<LogEventArgs> onLog = (s, e) => { lock (logged) logged.Add(e.Message.Message); };
            LogHelper.OnLogEvent += onLog;
            try
            {
                // A null version starts no script, so the connection fails and the failure's
                // message must have been logged.
                Assert.Null(CheckWithService(null, null, null, out Exception error));
                Assert.NotNull(error);
                lock (logged) Assert.Contains(error.Message, logged);
            }
            finally
            {
                LogHelper.OnLogEvent -= onLog;
            }
        }

        /// <summary>
        /// Runs the check with the stand-in offering the given version (none listening when version is
        /// null) and waits until Authorization has handled the reply: its handler is subscribed first,
        /// so the one added here runs after it. Returns the notice raised, if any.
        /// </summary>
        private static LastVersion CheckWithService(string version, string url, string description, out Exception error)
        {
            // The private static field WS is the client that Authorization itself calls.
            var ws = (AuthService)typeof(Authorization).GetField("WS", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            LastVersion notice = null;
            Exception replyError = null;
            var done = new ManualResetEventSlim();
            EventHandler<NewVersionEventArgs> onNew = (s, e) => notice = e.VersionInfo;
            CheckUpdateCompletedEventHandler onDone = (s, e) => { replyError = e.Error; done.Set(); };
            // The port comes from ws.Url so the script listens where the client connects.
            Process service = version == null ? null : StartService(new Uri(ws.Url).Port, version, url, description);
            Authorization.NewVersionAvailable += onNew;
            ws.CheckUpdateCompleted += onDone;
            try
            {
                Authorization.CheckUpdateAsync();
                // A 20-second limit keeps a silent service from hanging the run; the finally block
                // still cleans up.
                Assert.True(done.Wait(20000), "no reply from the update check");
            }
            finally
            {
                ws.CheckUpdateCompleted -= onDone;
                Authorization.NewVersionAvailable -= onNew;
                if (service != null)
                {
                    // Waiting for exit ensures the process is gone before the next test starts one
                    // on the same port.
                    service.Kill();
                    service.WaitForExit();
                }
            }
            error = replyError;
            return notice;
        }

        private static Process StartService(int port, string version, string url, string description)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the base directory until the script is found.
            while (!File.Exists(Path.Combine(dir, "stubs", "update", "update_service.lua")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            // Path, URL and description are quoted so spaces stay inside single arguments.
            var service = Process.Start(new ProcessStartInfo("lua5.4",
                $"\"{Path.Combine(dir, "stubs", "update", "update_service.lua")}\" {port} {version} \"{url}\" \"{description}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // The stand-in prints "listening on PORT" once it accepts connections.
            Assert.StartsWith("listening", service.StandardOutput.ReadLine());
            // Returned only after the listening line, so the check cannot run before the script
            // accepts connections.
            return service;
        }
    }
}
