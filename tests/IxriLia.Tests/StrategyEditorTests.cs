/*
 * Tests the custom strategy editor's dialogs, how CustomStrategy.cfg is saved and loaded, and the
 * signal logic of CustomStrategy. CustomStrategy runs against interfaces faked by a RealProxy. The
 * main test deletes the config, builds a long-entry group of conditions through the add dialogs,
 * saves and reloads it, and then drives CustomStrategy's timer. A reflection reset of the helper's
 * cached list makes it read the file again each time. Dialogs are filled by finding controls by
 * name and pressing their buttons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using CysaNix;
using CysaNix.Config;
using IxriLia.Connector.DataStructures;
using IxriLia.Dialogs;
using IxriLia.Strategy;
using StrategyInterface;
using Xunit;

namespace IxriLia.Tests
{
    public class StrategyEditorTests
    {
        // Stand-in for a program interface: a property keeps what was set, any other call is
        // answered by the given function (value types default when it gives null).
        internal class Fake<T> : RealProxy
        {
            /// <summary>
            /// This function answers any call that isn't a property; it receives the method name
            /// and its argument array.
            /// </summary>
            private readonly Func<string, object[], object> answer;
            private readonly Dictionary<string, object> props = new Dictionary<string, object>();
            private Fake(Func<string, object[], object> answer) : base(typeof(T)) { this.answer = answer; }
            public static T Of(Func<string, object[], object> answer) => (T)new Fake<T>(answer).GetTransparentProxy();

            /// <summary>
            /// set_X stores its value under X. Both get_X and a method called X return the stored
            /// value if there is one, and otherwise ask the answer function. The args array is
            /// handed back to the caller as the out arguments, so an answer that writes into it, as
            /// a[2] below, sets the caller's out parameter.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (MethodInfo)call.MethodBase;
                object[] args = call.Args;
                object ret = null;
                if (method.Name.StartsWith("set_")) props[method.Name.Substring(4)] = args[0];
                else if (!props.TryGetValue(method.Name.Substring(method.Name.StartsWith("get_") ? 4 : 0), out ret)) ret = answer(method.Name, args);
                // A null answer for a value-type return becomes that type's default value. Without
                // this, a method returning decimal or bool would get null back through the proxy.
                if (ret == null && method.ReturnType.IsValueType && method.ReturnType != typeof(void)) ret = Activator.CreateInstance(method.ReturnType);
                return new ReturnMessage(ret, args, args.Length, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// This is the file that Reload makes the helper read again.
        /// </summary>
        private static readonly string CfgFile = Path.Combine(Program.ConfigPath, "CustomStrategy.cfg");

        // Drops the helper's cached list, so the next read loads CustomStrategy.cfg again.
        private static void Reload() =>
            typeof(CustomStrategyHelper).GetField("ConfigList", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

        // Shows a dialog, picks combo box items by name and presses its OK button.
        private static void Fill(Form frm, params (string Combo, Func<object, bool> Item)[] picks)
        {
            frm.Show();
            foreach (var p in picks)
            {
                var combo = (ComboBox)frm.Controls.Find(p.Combo, true).Single();
                // FindIndex gives -1 when no item matches, and that leaves the combo box with
                // nothing selected.
                combo.SelectedIndex = combo.Items.Cast<object>().ToList().FindIndex(new Predicate<object>(p.Item));
            }
            ((Button)frm.Controls.Find("AddButton", true).Single()).PerformClick();
            // The dialog closes with DialogResult.OK only when it accepts what was filled in.
            Assert.Equal(DialogResult.OK, frm.DialogResult);
        }

        private static bool Rsi(object i) => ((IndicatorName)i).Indicator == IndicatorType.RSI;

        [Fact]
        public void StrategyBuiltInTheDialogsIsSavedLoadedAndGivesTheSignal()
        {
            Directory.CreateDirectory(Program.ConfigPath);
            // With the file deleted, GetConfigList starts from scratch, and Single asserts that it
            // then holds exactly one config.
            File.Delete(CfgFile);
            Reload();
            CustomStrategyConfig cfg = CustomStrategyHelper.GetConfigList().Single();

            // Long opens when, all at once (one group): RSI rises, RSI is above level 1, time is 10:00-18:45.
            int group;
            // With no picks, Fill just presses the button. ResultID then gives the new group's ID,
            // which the condition dialogs need.
            using (var frm = new StrategyEditorAddGroup(cfg, SignalType.OpenLong)) { Fill(frm); group = frm.ResultID; }
            using (var frm = new StrategyEditorAddCondition(cfg, SignalType.OpenLong, group))
                Fill(frm, ("IndicatorComboBox", Rsi), ("ConditionComboBox", c => ((ICondition)c).ID == 1000));
            using (var frm = new StrategyEditorAddConditionCL(cfg, LevelType.Single, SignalType.OpenLong, group, null))
                Fill(frm, ("IndicatorComboBox", Rsi), ("ConditionComboBox", c => ((ICondition)c).ID == 1));
            using (var frm = new StrategyEditorAddTime(cfg, SignalType.OpenLong, group))
                Fill(frm);

            CustomStrategyHelper.Save(new List<CustomStrategyConfig> { cfg });
            Reload();
            CustomStrategyConfig loaded = CustomStrategyHelper.GetConfigByID(cfg.Id);
            // Reading back the condition types of the group in order shows that save and load kept
            // both the conditions and their order.
            Assert.Equal("indicator crosslevel datetime", string.Join(" ", loaded.OpenLong.Where(a => a.Group_ID == group).Select(a => a.CondType)));

            decimal level = 55;
            var sent = new List<StrategySignal>();
            var strategy = new CustomStrategy
            {
                Settings = Fake<ISettingsExtended>.Of((n, a) => n == "get_CustomStrategyConfigId" ? cfg.Id : null),
                Trade = Fake<ITradeHelper>.Of((n, a) => { if (n == "SetSignal") sent.Add((StrategySignal)a[0]); return null; }),
                Log = Fake<ILogger>.Of((n, a) => { if (n == "Error") throw new Xunit.Sdk.XunitException((string)a[0]); return null; }),
                Helper = Fake<IHelper>.Of((n, a) => n == "toDecimal" ? decimal.Parse((string)a[0]) : null),
                Data = Fake<IDataHelper>.Of((n, a) =>
                {
                    switch (n)
                    {
                        case "getSecurityInfo": return Fake<ISecurityInfo>.Of((m, b) => null);
                        case "getPrices": return Fake<IPriceInfo>.Of((m, b) => m == "get_LastPrice" ? 100m : null);
                        // 12:00 falls inside the 10:00–18:45 time condition, so the time condition
                        // holds on both ticks.
                        case "getServerTime": return new DateTime(2026, 12, 14, 12, 0, 0);
                        // Level_ID_1 gets the level variable, read again on each call, so changing
                        // level between timer ticks changes the threshold. Every other control
                        // gets "CHART".
                        case "getControlValue": return (string)a[0] == "Level_ID_1" ? level.ToString() : "CHART";
                        case "getPriceCandles":
                            a[2] = string.Empty;
                            return Enumerable.Repeat((ICandleInfo)new CandleInfo(DateTime.Today, 100, 101, 99, 100, 10), 10).ToArray();
                        case "getIndicatorValuesEx":
                            // RSI, newest first: rising to 60.
                            a[2] = string.Empty;
                            return new decimal[] { 60, 50, 40, 30 }.Select(v => (IIndicatorValueEx)new IndicatorValue(DateTime.Today, new ICurveValue[] { new CurveValue(v, true) })).ToArray();
                    }
                    return null;
                })
            };

            // OnStart comes before the timer ticks, so the strategy is set up from the faked
            // settings before it is asked for signals.
            strategy.OnStart();
            strategy.OnTimer();
            level = 65;
            // With the level at 55, RSI 60 is above it and rising from 50, so all three conditions
            // hold and Buy is sent. At 65, 60 is no longer above the level, and the next signal is
            // Empty.
            strategy.OnTimer();

            // Two signals are expected, one per tick in the same order, and any call to Log.Error
            // would already have thrown and failed the test.
            Assert.Equal(new[] { new StrategySignal(OpenSignal.Buy), new StrategySignal(OpenSignal.Empty) }, sent);
        }

        [Fact]
        public void RemovingACustomIndicatorTakesItsGridLevelConditionsWithIt()
        {
            var cfg = new CustomStrategyConfig { Id = 5 };
            cfg.Indicators.Add(new CustomIndicatorConfig { ID = 1, Name = "Свой", Prefix = "S", Curves = new[] { "Линия" } });
            // The grid-levels condition points at custom indicator ID 1, the one removed below.
            cfg.OpenLong.Add(new ConditionID(cfg, ConditionType.gridlevels, CustomStrategyHelper.GridLevelsConditionList[0].ID, 0, 0,
                new GridLevelsParams(IndicatorType.CustomIndicator, 1, 0, 0, 0, 1)));

            Assert.True(cfg.RemoveCustomIndicator(1));

            Assert.Empty(cfg.OpenLong);
            // Building the controls after the removal must not throw, since nothing may still
            // refer to the removed indicator.
            cfg.GetControls();
        }

        [Fact]
        public void EditorRefusesAFourthStrategy()
        {
            Directory.CreateDirectory(Program.ConfigPath);
            CustomStrategyHelper.GetConfigList();
            // Three saved strategies fill the list, so adding another must be refused.
            CustomStrategyHelper.Save(Enumerable.Range(1, 3).Select(i => new CustomStrategyConfig { Id = i }).ToList());

            using (var editor = new StrategyEditor(1))
            {
                editor.Show();
                string message = null;
                // The refusal is a modal box that blocks PerformClick. This WinForms timer still
                // ticks inside the box's message loop, records its title and closes it.
                var closer = new Timer { Interval = 100 };
                closer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != editor).ToArray()) { message = box.Text; box.Close(); }
                };
                closer.Start();
                ((ToolStrip)editor.Controls.Find("StrategyManagerToolStrip", true).Single()).Items["AddToolStripButton"].PerformClick();
                closer.Stop();

                Assert.Equal("Достигнут максимум кол-ва стратегий", message);
                // The grid still shows only the three saved strategies after the refusal.
                Assert.Equal(3, ((DataGridView)editor.Controls.Find("dataGridView1", true).Single()).Rows.Count);
            }
        }
    }
}
