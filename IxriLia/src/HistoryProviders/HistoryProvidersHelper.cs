/*
 * Parses a text file of price bars into HistoryRow objects. The first line is a header: its
 * separator is detected, its names are trimmed and upper-cased, and the position of each of the
 * nine required columns is looked up once. Columns may therefore come in any order, and extra
 * columns are allowed. Each later non-blank line is split the same way and read through those
 * positions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace HistoryProviders
{
    public static class HistoryProvidersHelper
    {
        private static readonly string[] Columns = { "<TICKER>", "<PER>", "<DATE>", "<TIME>", "<OPEN>", "<HIGH>", "<LOW>", "<CLOSE>", "<VOL>" };

        /// <summary>
        /// Читает свечи из текстового файла с заголовком
        /// &lt;TICKER&gt;,&lt;PER&gt;,&lt;DATE&gt;,&lt;TIME&gt;,&lt;OPEN&gt;,&lt;HIGH&gt;,&lt;LOW&gt;,&lt;CLOSE&gt;,&lt;VOL&gt;
        /// (разделитель "," или ";", дата yyyyMMdd, время HHmmss, числа с точкой)
        /// </summary>
        public static List<IHistoryRow> LoadHistoryFromFile(string file)
        {
            var rows = new List<IHistoryRow>();
            string[] lines = File.ReadAllLines(file);
            if (lines.Length == 0)
                return rows;

            // A semicolon anywhere in the header selects ';' for the whole file; otherwise ',' is
            // used.
            char separator = lines[0].Contains(';') ? ';' : ',';
            string[] header = lines[0].Split(separator).Select(a => a.Trim().ToUpperInvariant()).ToArray();
            int[] idx = Columns.Select(c => Array.IndexOf(header, c)).ToArray();
            // A single missing required column rejects the whole file before any data line is
            // read.
            if (idx.Any(i => i < 0))
                throw new FormatException("Файл имеет неправильный формат.");

            for (int n = 1; n < lines.Length; n++)
            {
                if (lines[n].Trim().Length == 0)
                    continue;

                string[] v = lines[n].Split(separator).Select(a => a.Trim()).ToArray();
                // Every data line needs exactly as many fields as the header has; the reported
                // number is the 1-based line of the file.
                if (v.Length != header.Length)
                    throw new FormatException(string.Format("Ошибка в строке {0}.", n + 1));

                // минутки помечены периодом 1, дневки - "D"
                int per = int.TryParse(v[idx[1]], out int p) ? p : 0;
                // Time is left-padded to six digits, so 93000 becomes 093000, which is 09:30:00.
                // ParseExact throws FormatException on a malformed date or time.
                DateTime time = DateTime.ParseExact(v[idx[2]] + v[idx[3]].PadLeft(6, '0'), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);

                rows.Add(new HistoryRow(v[idx[0]], per, time, Num(v[idx[4]]), Num(v[idx[5]]), Num(v[idx[6]]), Num(v[idx[7]]), Num(v[idx[8]])));
            }
            return rows;
        }

        private static decimal Num(string s)
        {
            // Invariant culture with NumberStyles.Float accepts a point as the decimal separator,
            // a sign and an exponent such as 1.5E3, but no thousands separator.
            return decimal.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
