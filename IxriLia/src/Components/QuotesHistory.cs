/*
 * Stores one-minute bars per security in a SQLite file and serves them back aggregated.
 * AddFramesToDB writes bars inside one transaction, and GetFramesFromDB reads the minutes of a
 * range and groups them into the requested time frame. GetHistoryAsync chains the two: it asks the
 * first provider for minutes, saves them, then raises HistoryLoaded with bars read back from the
 * database. Starting a download cancels the previous one through the shared DownloadCancellation.
 * Each query opens its own connection through Open and disposes it before returning.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using HistoryProviders;
using IxriLia.Components.Log;

namespace IxriLia.Components
{
    /// <summary>
    /// История котировок для графика сделок: минутные бары в Quotes.db (время - секунды от
    /// 1970-01-01, без часового пояса), загрузка недостающего у поставщика истории и сборка
    /// баров старших таймфреймов по таблице TimeFrames.
    /// </summary>
    public static class QuotesHistory
    {
        public class HistoryDBInfo
        {
            public long SecID { get; set; }
            public string SecCode { get; set; }
            public DateTime Start { get; set; }
            public DateTime End { get; set; }
            public long Count { get; set; }
        }

        public class GetHistoryEventArgs : EventArgs
        {
            public string SecCode { get; }
            public List<IHistoryRow> Frames { get; }

            public GetHistoryEventArgs(string secCode, List<IHistoryRow> frames)
            {
                SecCode = secCode;
                Frames = frames;
            }
        }

        /// <summary>
        /// Kind is Unspecified and the conversions ignore the Kind of their argument, so local and
        /// UTC values map to the same number of seconds.
        /// </summary>
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        private static CancellationTokenSource DownloadCancellation;

        /// <summary>
        /// Raised inside the task started by GetHistoryAsync, with a null sender.
        /// </summary>
        public static event EventHandler<GetHistoryEventArgs> HistoryLoaded;
        public static event EventHandler<ProgressChangedEventArgs> DownloadProgressChanged;

        /// <summary>
        /// Поставщики истории котировок
        /// </summary>
        public static List<QuikHistoryProvider> ProviderList { get; } = new List<QuikHistoryProvider> { new QuikHistoryProvider() };

        /// <summary>
        /// Whole seconds since Epoch; the cast truncates any fraction, so one day and 30.9 seconds
        /// after Epoch gives 86430.
        /// </summary>
        private static long ToDB(DateTime dt) => (long)(dt - Epoch).TotalSeconds;
        private static DateTime FromDB(long seconds) => Epoch.AddSeconds(seconds);

        private static SQLiteConnection Open()
        {
            var conn = new SQLiteConnection(SQLiteDB.quotes_db.connectionString);
            conn.Open();
            return conn;
        }

        private static SQLiteCommand Command(SQLiteConnection conn, string sql, params (string name, object value)[] parameters)
        {
            var cmd = new SQLiteCommand(sql, conn);
            foreach (var p in parameters)
                cmd.Parameters.AddWithValue(p.name, p.value);
            return cmd;
        }

        public static List<HistoryDBInfo> GetHistoryInfo()
        {
            var result = new List<HistoryDBInfo>();
            try
            {
                using (var conn = Open())
                using (var cmd = Command(conn, @"SELECT s.id, s.seccode, min(q.date_time), max(q.date_time), count(*)
                                                 FROM Securities s INNER JOIN QuotesHistory q ON q.secid = s.id
                                                 GROUP BY s.id, s.seccode ORDER BY s.seccode"))
                using (var r = cmd.ExecuteReader())
                {
                    while (r.Read())
                        result.Add(new HistoryDBInfo
                        {
                            SecID = r.GetInt64(0),
                            SecCode = r.GetString(1),
                            Start = FromDB(r.GetInt64(2)),
                            End = FromDB(r.GetInt64(3)),
                            Count = r.GetInt64(4)
                        });
                }
            }
            catch (Exception e)
            {
                // A failure is logged and the rows read before it are returned, so the list may be
                // empty or partial.
                LogHelper.ErrorException(e.Message, e);
            }
            return result;
        }

        public static long GetDBSize()
        {
            var file = new FileInfo(SQLiteDB.quotes_db.DBFile);
            return file.Exists ? file.Length : 0;
        }

        /// <summary>
        /// Сохраняет минутные бары инструмента; бары, уже лежащие в базе в том же интервале
        /// времени, заменяются
        /// </summary>
        public static void AddFramesToDB(List<IHistoryRow> frames, string secCode)
        {
            // Besides skipping the work, this keeps Min and Max below from throwing on an empty
            // list.
            if (frames.Count == 0)
                return;

            using (var conn = Open())
            using (var transaction = conn.BeginTransaction())
            {
                // INSERT OR IGNORE skips the insert when it would break a constraint; the SELECT
                // below then reads the id for the code either way.
                using (var cmd = Command(conn, "INSERT OR IGNORE INTO Securities (seccode) VALUES (@sec)", ("@sec", secCode)))
                    cmd.ExecuteNonQuery();

                long secId;
                using (var cmd = Command(conn, "SELECT id FROM Securities WHERE seccode = @sec", ("@sec", secCode)))
                    secId = Convert.ToInt64(cmd.ExecuteScalar());

                // Clears every stored bar from the earliest to the latest new open time inclusive,
                // not just the matching minutes: saving bars at 10:00 and 10:05 also removes a
                // stored 10:02 bar that the new list lacks.
                using (var cmd = Command(conn, "DELETE FROM QuotesHistory WHERE secid = @id AND date_time BETWEEN @from AND @to",
                    ("@id", secId), ("@from", ToDB(frames.Min(a => a.OPEN_TIME))), ("@to", ToDB(frames.Max(a => a.OPEN_TIME)))))
                    cmd.ExecuteNonQuery();

                using (var cmd = Command(conn, @"INSERT INTO QuotesHistory (date_time, secid, open, close, low, high, volume)
                                                 VALUES (@t, @id, @o, @c, @l, @h, @v)"))
                {
                    foreach (var f in frames)
                    {
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("@t", ToDB(f.OPEN_TIME));
                        cmd.Parameters.AddWithValue("@id", secId);
                        cmd.Parameters.AddWithValue("@o", f.OPEN);
                        cmd.Parameters.AddWithValue("@c", f.CLOSE);
                        cmd.Parameters.AddWithValue("@l", f.LOW);
                        cmd.Parameters.AddWithValue("@h", f.HIGH);
                        cmd.Parameters.AddWithValue("@v", f.VOLUME);
                        cmd.ExecuteNonQuery();
                    }
                }
                // Nothing is kept without this commit: an exception before it disposes the
                // transaction, which rolls back the security row, the delete and the inserts, and
                // the exception reaches the caller.
                transaction.Commit();
            }
        }

        public static void DeleteHistory(long secId)
        {
            try
            {
                using (var conn = Open())
                {
                    // Bars go first, then the security row; the two deletes run without a
                    // transaction, so a failure between them leaves the security with no bars.
                    using (var cmd = Command(conn, "DELETE FROM QuotesHistory WHERE secid = @id", ("@id", secId)))
                        cmd.ExecuteNonQuery();
                    using (var cmd = Command(conn, "DELETE FROM Securities WHERE id = @id", ("@id", secId)))
                        cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                LogHelper.ErrorException(e.Message, e);
            }
        }

        public static void Vacuum()
        {
            SQLiteDB.quotes_db.Vacuum();
        }

        /// <summary>
        /// Бары инструмента за [start, end) в указанном таймфрейме, не больше limit последних.
        /// Старшие таймфреймы собираются из минуток: внутри дня по номеру интервала из таблицы
        /// TimeFrames, D1 - по дате.
        /// </summary>
        public static List<IHistoryRow> GetFramesFromDB(string secCode, DateTime start, DateTime end, TimeFrame timeFrame, int limit)
        {
            // M1 and D1 need no interval number, so the literal 0 fills the column; other frames
            // read the TimeFrames column named after the enum value in lower case.
            string frame = timeFrame == TimeFrame.M1 || timeFrame == TimeFrame.D1 ? "0" : "tf." + timeFrame.ToString().ToLowerInvariant();
            var minutes = new List<(DateTime time, long frame, decimal open, decimal high, decimal low, decimal close, decimal volume)>();
            try
            {
                using (var conn = Open())
                using (var cmd = Command(conn, $@"SELECT q.date_time, {frame}, q.open, q.high, q.low, q.close, q.volume
                                                  FROM QuotesHistory q INNER JOIN Securities s ON s.id = q.secid
                                                  LEFT JOIN TimeFrames tf ON tf.time = strftime('%H:%M:00', q.date_time, 'unixepoch')
                                                  WHERE s.seccode = @sec AND q.date_time >= @from AND q.date_time < @to
                                                  ORDER BY q.date_time",
                                                  ("@sec", secCode), ("@from", ToDB(start)), ("@to", ToDB(end))))
                using (var r = cmd.ExecuteReader())
                {
                    while (r.Read())
                        minutes.Add((FromDB(r.GetInt64(0)), Convert.ToInt64(r.GetValue(1)), Convert.ToDecimal(r.GetValue(2)), Convert.ToDecimal(r.GetValue(3)),
                                     Convert.ToDecimal(r.GetValue(4)), Convert.ToDecimal(r.GetValue(5)), Convert.ToDecimal(r.GetValue(6))));
                }
            }
            catch (Exception e)
            {
                LogHelper.ErrorException(e.Message, e);
            }

            // Inside a day the bar key is the date plus interval number times per minutes: if per
            // were 5 and a minute's interval number 3, the key is 00:15 of that day. M1 keeps each
            // minute as its own bar and D1 groups by date.
            int per = (int)timeFrame;
            List<IHistoryRow> frames = minutes
                .GroupBy(m => timeFrame == TimeFrame.M1 ? m.time : timeFrame == TimeFrame.D1 ? m.time.Date : m.time.Date.AddMinutes(m.frame * per))
                .Select(g => (IHistoryRow)new HistoryRow(secCode, per, g.Key, g.First().open, g.Max(a => a.high), g.Min(a => a.low), g.Last().close, g.Sum(a => a.volume)))
                .ToList();

            // Keeps the newest limit bars: 10 bars with limit 3 skip 7 and return the last 3. A
            // limit of 0 or below returns all bars.
            return limit > 0 && frames.Count > limit ? frames.Skip(frames.Count - limit).ToList() : frames;
        }

        /// <summary>
        /// Догружает минутки у поставщика истории (не глубже TradingLogMaxHistoryDepth месяцев от
        /// конца интервала), сохраняет их и выдает бары из базы событием HistoryLoaded - и при
        /// отмене или ошибке загрузки, тогда с тем, что уже есть в базе
        /// </summary>
        public static void GetHistoryAsync(string classCode, string secCode, DateTime start, DateTime end, TimeFrame timeFrame, int limit)
        {
            // Cancels the previous download before replacing its source; that download's task
            // still ends by raising HistoryLoaded with its own arguments.
            CancelDownload();
            var cancellation = new CancellationTokenSource();
            DownloadCancellation = cancellation;

            // Starts at most the configured number of months before end and never before start:
            // with a depth of 3 months and start 1 month before end, from equals start.
            DateTime from = end.AddMonths(-Properties.Settings.Default.TradingLogMaxHistoryDepth);
            if (from < start)
                from = start;

            Task.Factory.StartNew(() =>
            {
                try
                {
                    var loaded = new TaskCompletionSource<List<IHistoryRow>>();
                    // The provider reports through a callback; the TaskCompletionSource turns it
                    // into a task that can be waited on, and TrySetResult ignores any later call.
                    ProviderList[0].GetHistory(classCode, secCode, from, end, rows => loaded.TrySetResult(rows), cancellation.Token,
                        p => DownloadProgressChanged?.Invoke(null, new ProgressChangedEventArgs(p, secCode)));

                    // Wait throws OperationCanceledException when the token is cancelled, which
                    // skips the save and is swallowed below.
                    loaded.Task.Wait(cancellation.Token);
                    AddFramesToDB(loaded.Task.Result, secCode);
                }
                catch (OperationCanceledException) { }
                catch (Exception e)
                {
                    LogHelper.ErrorException(e.Message, e);
                }

                // Runs after success, cancellation or a logged error alike, so subscribers get
                // bars for the whole start to end range even when the download added nothing.
                HistoryLoaded?.Invoke(null, new GetHistoryEventArgs(secCode, GetFramesFromDB(secCode, start, end, timeFrame, limit)));
            });
        }

        public static void CancelDownload()
        {
            DownloadCancellation?.Cancel();
        }
    }
}
