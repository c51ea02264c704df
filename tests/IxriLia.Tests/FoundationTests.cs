/*
 * Both tests act on program-wide state. The first writes Settings.Default to disk, so it records
 * the values it changes and saves them back at its end. The second reads the static LogHelper,
 * which other code also fills, so it keeps only the records carrying its own GUID tag.
 */
using IxriLia.Components.Log;
using IxriLia.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Xunit;

namespace IxriLia.Tests
{
    /// <summary>
    /// The program's settings (Properties.Settings through its settings provider) and its log
    /// (LogHelper and the log filters of the log windows).
    /// </summary>
    public class FoundationTests
    {
        [Fact]
        public void SettingsKeepSavedValuesAndTheLogFilterStateOverReload()
        {
            // The shared settings instance; the values recorded here are written back and saved at
            // the end.
            var s = Settings.Default;
            int maxRows = s.WinLogMaxRows;
            var filterState = s.SecLogFilterState;
            var filter = new LogFilterCollection(true);
            // Only the Emulator filter is turned off, so the restored state must keep that one off
            // and leave the others on.
            filter.Filters.Single(f => f.EType == EventType.Emulator).Enabled = false;

            s.WinLogMaxRows = 321;
            s.SecLogFilterState = filter.GetState();
            // A value nothing was stored for yet stands at its default and must be saved as that.
            s.PropertyValues["DOMGridColor"].SerializedValue = null;
            // With nothing serialized the property reads as its default, Gainsboro.
            Assert.Equal(Color.Gainsboro, s.DOMGridColor);
            s.Save();
            // Changed after Save so that Reload has to bring back the saved values and not the
            // ones in memory.
            s.WinLogMaxRows = 1;
            s.SecLogFilterState = null;
            s.Reload();

            Assert.Equal(321, s.WinLogMaxRows);
            var restored = new LogFilterCollection(true);
            // A new collection given the reloaded state: Emulator off, QUIK still on.
            restored.RestoreState(s.SecLogFilterState);
            Assert.False(restored.Filters.Single(f => f.EType == EventType.Emulator).Enabled);
            Assert.True(restored.Filters.Single(f => f.EType == EventType.QUIK).Enabled);
            Assert.Equal(Color.Gainsboro, s.DOMGridColor);

            s.WinLogMaxRows = maxRows;
            s.SecLogFilterState = filterState;
            s.Save();
        }

        [Fact]
        public void AddedRecordsReachSubscribersAndGetLogAppliesTheFilter()
        {
            // Picks this test's records out of the shared log.
            string tag = Guid.NewGuid().ToString("N");
            var seen = new List<LogRow>();
            // The handler adds under a lock on seen, and the check below reads under the same
            // lock.
            EventHandler<LogEventArgs> onLog = (sender, e) => { lock (seen) seen.Add(e.Message); };
            LogHelper.OnLogEvent += onLog;
            try
            {
                LogHelper.Add(EventType.QUIK, "quik " + tag, LogIcon.Info);
                LogHelper.Add("system " + tag, LogIcon.Warning);
            }
            finally
            {
                // Unsubscribed in finally so later records never reach this list, even if Add
                // throws.
                LogHelper.OnLogEvent -= onLog;
            }
            lock (seen)
                Assert.Equal(new[] { "quik " + tag, "system " + tag }, seen.Where(r => r.Message.EndsWith(tag)).Select(r => r.Message));

            var filter = new LogFilterCollection(false);
            filter.Filters.Single(f => f.EType == EventType.QUIK).Enabled = false;
            filter.Filters.Single(f => f.EType == EventType.System).Enabled = false;
            // QUIK and System are both turned off, yet the system record is expected back.
            var rows = LogHelper.GetLog(0, filter, 10000).Where(r => r.Message.EndsWith(tag)).ToList();

            // System is locked in the filter menus: its records stay visible.
            Assert.Equal(new[] { "system " + tag }, rows.Select(r => r.Message));
            Assert.Equal(EventType.System, rows[0].EType);
        }
    }
}
