/*
 * Holds the trading log filter, saves its scalar settings to a config file and turns it into
 * SQLite queries over the Trades and Commission tables. The constructor loads saved values, fills
 * the security and account lists from distinct values in Trades, and then starts forwarding row
 * changes as PropertyChanged for SecFilter or AccountFilter. GetTrades builds a parameterized
 * WHERE clause from the mode, the optional date bounds and the shown rows. Errors while loading,
 * saving or reading trades and commissions are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using IxriLia.Components;
using IxriLia.Components.Log;
using IxriLia.Properties;
using StrategyInterface;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm
    {
        /// <summary>
        /// Фильтр журнала (режим, интервал, счета и бумаги) и чтение сделок и комиссий по нему.
        /// Пока Notify выключен, изменения не сообщаются.
        /// </summary>
        public class TradeFilter : INotifyPropertyChanged
        {
            /// <summary>
            /// Each line is "Name=value", written and read in the invariant culture.
            /// </summary>
            private static readonly string ConfigFile = Path.Combine(Program.ConfigPath, "TradingLogFilter.cfg");
            /// <summary>
            /// Only these properties are saved and restored. The filter rows are not saved, so on a
            /// new instance UpdateFilters builds them with every row shown.
            /// </summary>
            private static readonly string[] SavedProperties = { nameof(IsReal), nameof(Start), nameof(End), nameof(StartDT), nameof(EndDT), nameof(AllAccounts), nameof(AllSecurities), nameof(Show) };

            public event PropertyChangedEventHandler PropertyChanged;

            private bool allAccounts = true;
            private bool allSecurities = true;
            private bool isReal = true;
            private bool start;
            private bool end;
            private bool show = true;
            /// <summary>
            /// The default interval is the current day, from midnight to 23:59:59.
            /// </summary>
            private DateTime startDT = DateTime.Today;
            private DateTime endDT = DateTime.Today.AddDays(1).AddSeconds(-1);

            /// <summary>
            /// Write-only from outside; while false, setters still change values but raise no
            /// PropertyChanged.
            /// </summary>
            public bool Notify { private get; set; } = true;

            public bool AllAccounts { get => allAccounts; set => Set(ref allAccounts, value); }
            public bool AllSecurities { get => allSecurities; set => Set(ref allSecurities, value); }
            /// <summary>
            /// Реальные сделки; иначе - сделки имитатора
            /// </summary>
            public bool IsReal { get => isReal; set => Set(ref isReal, value); }
            /// <summary>
            /// Start and End switch on the StartDT and EndDT bounds in GetTrades; when off, the
            /// dates are kept but ignored.
            /// </summary>
            public bool Start { get => start; set => Set(ref start, value); }
            public bool End { get => end; set => Set(ref end, value); }
            public DateTime StartDT { get => startDT; set => Set(ref startDT, value); }
            public DateTime EndDT { get => endDT; set => Set(ref endDT, value); }

            /// <summary>
            /// Панель фильтра открыта
            /// </summary>
            public bool Show
            {
                get => show;
                set
                {
                    // Set returns true only on a real change, so TurnImage is reported only when
                    // Show flips.
                    if (Set(ref show, value))
                        OnPropertyChanged(nameof(TurnImage));
                }
            }

            /// <summary>
            /// Recomputed from Show on each read; bound controls learn of a change through the
            /// extra notification raised in the Show setter.
            /// </summary>
            public Image TurnImage => Show ? Resources.br_left_16 : Resources.br_right_16;

            public BindingList<SecFilterRow> SecFilter { get; } = new BindingList<SecFilterRow>();
            public BindingList<AccountFilterRow> AccountFilter { get; } = new BindingList<AccountFilterRow>();

            public TradeFilter()
            {
                try
                {
                    if (File.Exists(ConfigFile))
                    {
                        var props = TypeDescriptor.GetProperties(this);
                        // The split limit of 2 keeps any '=' inside the value, and unknown names
                        // are skipped. Values go through the public setters, but no one has
                        // subscribed yet. The first conversion failure stops the loop, leaving
                        // earlier properties set and the rest at their defaults.
                        foreach (var pair in File.ReadAllLines(ConfigFile).Select(l => l.Split(new[] { '=' }, 2)).Where(a => a.Length == 2 && SavedProperties.Contains(a[0])))
                            props[pair[0]].SetValue(this, props[pair[0]].Converter.ConvertFromInvariantString(pair[1]));
                    }
                }
                catch (Exception e)
                {
                    LogHelper.WarnException(e.Message, e);
                }

                // Runs before the handlers below are attached, so filling the lists here raises no
                // PropertyChanged.
                UpdateFilters();

                // BindingList reports a row's Show change as ItemChanged because the rows
                // implement INotifyPropertyChanged; adds and resets are not forwarded.
                SecFilter.ListChanged += (s, e) => { if (e.ListChangedType == ListChangedType.ItemChanged) OnPropertyChanged(nameof(SecFilter)); };
                AccountFilter.ListChanged += (s, e) => { if (e.ListChangedType == ListChangedType.ItemChanged) OnPropertyChanged(nameof(AccountFilter)); };
            }

            public void SaveSettings()
            {
                try
                {
                    var props = TypeDescriptor.GetProperties(this);
                    // Writes each value through its TypeDescriptor converter in the same invariant
                    // form that the constructor reads back.
                    File.WriteAllLines(ConfigFile, SavedProperties.Select(p => p + "=" + props[p].Converter.ConvertToInvariantString(props[p].GetValue(this))));
                }
                catch (Exception e)
                {
                    LogHelper.WarnException(e.Message, e);
                }
            }

            /// <summary>
            /// Перечитывает из журнала списки бумаг и счетов; отметки уже известных строк сохраняются
            /// </summary>
            public void UpdateFilters()
            {
                // Only hidden rows are remembered, keyed by code, so a security or account new to
                // the log appears shown.
                var hiddenSec = new HashSet<string>(SecFilter.Where(a => !a.Show).Select(a => a.SecCode));
                // Account and client code are joined with a line feed into one key, so pairs such
                // as "A"+"BC" and "AB"+"C" stay distinct.
                var hiddenAcc = new HashSet<string>(AccountFilter.Where(a => !a.Show).Select(a => a.Account + "\n" + a.ClientCode));

                // Neither query filters by emulator, so the lists cover real and emulator trades
                // alike.
                DataTable secs = SQLiteDB.db.GetDataTable("SELECT DISTINCT seccode FROM Trades ORDER BY seccode");
                DataTable accs = SQLiteDB.db.GetDataTable("SELECT DISTINCT account, clientcode FROM Trades ORDER BY account, clientcode");

                // Events are off while rebuilding, and ResetBindings then sends a single Reset.
                // Since that is not ItemChanged, it does not trigger the forwarding handler set up
                // in the constructor.
                SecFilter.RaiseListChangedEvents = false;
                SecFilter.Clear();
                foreach (DataRow r in secs.Rows)
                    SecFilter.Add(new SecFilterRow { SecCode = (string)r["seccode"], Show = !hiddenSec.Contains((string)r["seccode"]) });
                SecFilter.RaiseListChangedEvents = true;
                SecFilter.ResetBindings();

                AccountFilter.RaiseListChangedEvents = false;
                AccountFilter.Clear();
                foreach (DataRow r in accs.Rows)
                    AccountFilter.Add(new AccountFilterRow { Account = (string)r["account"], ClientCode = (string)r["clientcode"], Show = !hiddenAcc.Contains(r["account"] + "\n" + r["clientcode"]) });
                AccountFilter.RaiseListChangedEvents = true;
                AccountFilter.ResetBindings();
            }

            /// <summary>
            /// Сделки текущего режима по фильтру, по времени
            /// </summary>
            public List<dbTrade> GetTrades()
            {
                // Conditions are collected here and joined with AND; the mode condition is always
                // present.
                var where = new List<string> { "emulator = @emulator" };
                var parameters = new Dictionary<string, object> { { "@emulator", IsReal ? 0 : 1 } };

                // Bounds are inclusive; datetime() on both sides normalizes the stored text and
                // the parameter, which is passed in the sortable "s" form yyyy-MM-ddTHH:mm:ss.
                if (Start)
                {
                    where.Add("datetime(date_time) >= datetime(@start)");
                    parameters.Add("@start", StartDT.ToString("s"));
                }
                if (End)
                {
                    where.Add("datetime(date_time) <= datetime(@end)");
                    parameters.Add("@end", EndDT.ToString("s"));
                }
                if (!AllSecurities)
                {
                    // The index i counts only shown rows, so two shown codes give "seccode IN
                    // (@s0, @s1)". With none shown, the condition "0" is false in SQLite and no
                    // trade matches.
                    var secs = SecFilter.Where(a => a.Show).Select((a, i) => { parameters.Add("@s" + i, a.SecCode); return "@s" + i; }).ToList();
                    where.Add(secs.Count > 0 ? string.Format("seccode IN ({0})", string.Join(", ", secs)) : "0");
                }
                if (!AllAccounts)
                {
                    // Each shown pair becomes (account = @aN AND clientcode = @cN), and the pairs
                    // are ORed inside parentheses so they group correctly against the surrounding
                    // ANDs.
                    var accs = AccountFilter.Where(a => a.Show).Select((a, i) =>
                    {
                        parameters.Add("@a" + i, a.Account);
                        parameters.Add("@c" + i, a.ClientCode);
                        return string.Format("(account = @a{0} AND clientcode = @c{0})", i);
                    }).ToList();
                    where.Add(accs.Count > 0 ? "(" + string.Join(" OR ", accs) + ")" : "0");
                }

                // Sorting by id after the time gives a fixed order for trades with the same time.
                return ReadTrades("SELECT * FROM Trades WHERE " + string.Join(" AND ", where) + " ORDER BY datetime(date_time), id", parameters);
            }

            /// <summary>
            /// Сделки текущего режима по бумаге за интервал [from, to], по времени
            /// </summary>
            public List<dbTrade> GetTrades(string secCode, DateTime from, DateTime to)
            {
                // Uses only the mode from the filter; the security and account lists and the Start
                // and End switches are ignored, and both interval ends are inclusive.
                return ReadTrades(@"SELECT * FROM Trades WHERE emulator = @emulator AND seccode = @seccode
                                      AND datetime(date_time) >= datetime(@from) AND datetime(date_time) <= datetime(@to)
                                    ORDER BY datetime(date_time), id",
                    new Dictionary<string, object> { { "@emulator", IsReal ? 0 : 1 }, { "@seccode", secCode }, { "@from", from.ToString("s") }, { "@to", to.ToString("s") } });
            }

            /// <summary>
            /// Комиссии текущего режима. Для каждого счета, кода клиента и бумаги из журнала без
            /// строки в Commission сначала добавляется строка по умолчанию (замена выключена).
            /// </summary>
            public List<dbСommissions> GetCommission()
            {
                // On any error, the list holds only the rows read before the failure, possibly
                // none.
                var result = new List<dbСommissions>();
                try
                {
                    using (var conn = new SQLiteConnection(SQLiteDB.db.connectionString))
                    {
                        conn.Open();
                        // Adds one Commission row for each distinct account, client code and
                        // security seen in Trades for the current mode. Columns not listed take
                        // the table's defaults, and NOT EXISTS makes repeated calls add nothing
                        // once the rows exist.
                        using (var cmd = new SQLiteCommand(@"INSERT INTO Commission (account, clientcode, seccode, emulator)
                                SELECT DISTINCT account, clientcode, seccode, emulator FROM Trades t WHERE emulator = @emulator AND NOT EXISTS
                                    (SELECT 1 FROM Commission c WHERE c.account = t.account AND c.clientcode = t.clientcode AND c.seccode = t.seccode AND c.emulator = t.emulator)", conn))
                        {
                            cmd.Parameters.AddWithValue("@emulator", IsReal ? 0 : 1);
                            cmd.ExecuteNonQuery();
                        }

                        // The class code comes from any one matching trade; a Commission row with
                        // no matching trade gets NULL, which becomes an empty string below.
                        using (var cmd = new SQLiteCommand(@"SELECT c.*, (SELECT classcode FROM Trades t WHERE t.account = c.account AND t.clientcode = c.clientcode
                                    AND t.seccode = c.seccode AND t.emulator = c.emulator LIMIT 1) AS classcode
                                FROM Commission c WHERE c.emulator = @emulator ORDER BY c.account, c.clientcode, c.seccode", conn))
                        {
                            cmd.Parameters.AddWithValue("@emulator", IsReal ? 0 : 1);
                            using (var r = cmd.ExecuteReader())
                            {
                                // Numeric columns go through Convert, so integer or real storage
                                // both read; ts_use is true only when it equals 1.
                                while (r.Read())
                                {
                                    // type: 0 - в процентах, 1 - в рублях за лот
                                    result.Add(new dbСommissions(Convert.ToInt64(r["id"]), (string)r["account"], (string)r["clientcode"], (string)r["seccode"],
                                        r["classcode"] as string ?? string.Empty, Convert.ToInt32(r["type"]) == 0,
                                        Convert.ToDecimal(r["brocker_open"]), Convert.ToDecimal(r["brocker_close"]),
                                        Convert.ToDecimal(r["ts_open"]), Convert.ToDecimal(r["ts_close"]), Convert.ToInt32(r["ts_use"]) == 1));
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    LogHelper.ErrorException(e.Message, e);
                }
                return result;
            }

            private static List<dbTrade> ReadTrades(string sql, Dictionary<string, object> parameters)
            {
                var trades = new List<dbTrade>();
                try
                {
                    // Opens and disposes its own connection; parameters are added by name as
                    // given, so the keys must match the names used in sql.
                    using (var conn = new SQLiteConnection(SQLiteDB.db.connectionString))
                    {
                        conn.Open();
                        using (var cmd = new SQLiteCommand(sql, conn))
                        {
                            foreach (var p in parameters)
                                cmd.Parameters.AddWithValue(p.Key, p.Value);
                            using (var r = cmd.ExecuteReader())
                            {
                                while (r.Read())
                                {
                                    // The third constructor argument is always 0 here;
                                    // use_calculation and emulator become true only when they
                                    // equal 1.
                                    trades.Add(new dbTrade(Convert.ToInt64(r["number"]), Convert.ToInt64(r["order_number"]), 0,
                                        (string)r["account"], (string)r["clientcode"], (string)r["classcode"], (string)r["seccode"],
                                        Convert.ToDecimal(r["price"]), Convert.ToInt32(r["quantity"]), Convert.ToDateTime(r["date_time"]),
                                        (Operation)Convert.ToInt32(r["type"]), Convert.ToDecimal(r["volume"]),
                                        Convert.ToDecimal(r["clearing_commission"]), Convert.ToDecimal(r["exchange_commission"]),
                                        Convert.ToDecimal(r["trading_system_commission"]), Convert.ToDecimal(r["broker_comission"]),
                                        Convert.ToInt64(r["id"]), Convert.ToInt32(r["use_calculation"]) == 1, Convert.ToInt32(r["emulator"]) == 1));
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure midway is logged, and the trades read so far are returned.
                    LogHelper.ErrorException(e.Message, e);
                }
                return trades;
            }

            private bool Set<T>(ref T field, T value, [CallerMemberName] string name = null)
            {
                // Uses the static object.Equals, so DateTime and bool values are compared by value
                // after boxing.
                if (Equals(field, value))
                    return false;
                field = value;
                OnPropertyChanged(name);
                // The result lets a setter such as Show raise extra notifications only on a real
                // change.
                return true;
            }

            private void OnPropertyChanged(string name)
            {
                // Only the notification is gated; Set has already stored the field.
                if (Notify)
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
