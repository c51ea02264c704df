/*
 * Shows a summary of the loaded tester history and, on Save, writes it to a user-chosen file
 * through the static Export, which needs no form instance. Export first builds a per-indicator
 * lookup keyed by bar time. It then writes one header line and one semicolon-separated row per
 * candle, appending a column for each non-price indicator in the order of Data.Indicators.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using IxriLia.Components.Log;
using IxriLia.StrategyTester;
using StrategyInterface;

namespace IxriLia.Dialogs
{
    /// <summary>
    /// Экспорт загруженной истории тестера в CSV-файл того формата, который читает TesterData:
    /// &lt;TICKER&gt;;&lt;PER&gt;;&lt;DATE&gt;;&lt;TIME&gt;;&lt;OPEN&gt;;&lt;HIGH&gt;;&lt;LOW&gt;;&lt;CLOSE&gt;;&lt;VOL&gt;
    /// и по колонке на индикатор (заголовок - идентификатор графика, линии через запятую).
    /// </summary>
    public class TesterDataExport : Form
    {
        private readonly TesterData Data;
        private Label InfoLabel;
        private Button SaveButton;
        private Button CloseButton;
        private SaveFileDialog SaveDialog;

        public TesterDataExport(TesterData Data)
        {
            this.Data = Data;
            InitializeComponent();
            // The indicator count leaves out Price-type indicators, matching the columns Export
            // writes.
            InfoLabel.Text = $"Инструмент: {Data.SecCode}\nБаров: {Data.Candles.Length} ({Data.BeginDate:g} - {Data.EndDate:g})\nИндикаторов: {Data.Indicators.Count(a => a.Itype != IndicatorType.Price)}";
        }

        private void InitializeComponent()
        {
            InfoLabel = new Label { Location = new Point(12, 12), Size = new Size(360, 60) };
            SaveButton = new Button { Text = "Сохранить...", Location = new Point(196, 80), Size = new Size(90, 25) };
            CloseButton = new Button { Text = "Закрыть", Location = new Point(292, 80), Size = new Size(80, 25), DialogResult = DialogResult.Cancel };
            SaveDialog = new SaveFileDialog { Filter = "CSV (*.csv)|*.csv|Все файлы|*.*", DefaultExt = "csv" };
            Text = "Экспорт истории";
            ClientSize = new Size(384, 116);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            CancelButton = CloseButton;
            Controls.AddRange(new Control[] { InfoLabel, SaveButton, CloseButton });
            SaveButton.Click += SaveButton_Click;
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            // The suggested name is the security code, timeframe and both dates as yyyyMMdd;
            // cancelling the file dialog leaves this form open.
            SaveDialog.FileName = $"{Data.SecCode}_{Data.TimeFrame}_{Data.BeginDate:yyyyMMdd}_{Data.EndDate:yyyyMMdd}";
            if (SaveDialog.ShowDialog(this) != DialogResult.OK) return;
            try
            {
                Export(Data, SaveDialog.FileName);
                // DialogResult is set only after a successful write, which closes the modal form;
                // on failure the error is logged and shown, and the form stays open.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                LogHelper.WarnException(ex.Message, ex);
                MessageBox.Show(this, "Не удалось сохранить файл истории.\n" + ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>Записывает бары и значения индикаторов в файл</summary>
        public static void Export(TesterData Data, string FilePath)
        {
            var ci = CultureInfo.InvariantCulture;
            var indicators = Data.Indicators.Where(a => a.Itype != IndicatorType.Price).ToList();
            // Each indicator becomes a DateTime lookup; GroupBy keeps only the first value for a
            // repeated time, so ToDictionary never sees duplicate keys.
            var values = indicators.Select(i => i.Values.GroupBy(v => v.DateTime).ToDictionary(g => g.Key, g => g.First())).ToList();
            using (var w = new StreamWriter(FilePath, false, Encoding.UTF8))
            {
                w.WriteLine(string.Join(";", new[] { "<TICKER>", "<PER>", "<DATE>", "<TIME>", "<OPEN>", "<HIGH>", "<LOW>", "<CLOSE>", "<VOL>" }.Concat(indicators.Select(i => i.Id))));
                foreach (var c in Data.Candles)
                {
                    var row = new List<string> { Data.SecCode, Data.TimeFrame.ToString(), c.DateTime.ToString("yyyyMMdd"), c.DateTime.ToString("HHmmss"),
                        c.Open.ToString(ci), c.High.ToString(ci), c.Low.ToString(ci), c.Close.ToString(ci), c.Volume.ToString(ci) };
                    foreach (var v in values)
                    {
                        // Numbers use the invariant culture, so the decimal separator is always a
                        // dot; a bar with no value at its time gets "0", and a multi-line value
                        // joins its lines with commas, e.g. 1.5,2.25.
                        row.Add(v.TryGetValue(c.DateTime, out IIndicatorValueEx iv) ? string.Join(",", iv.Values.Select(a => a.Value.ToString(ci))) : "0");
                    }
                    w.WriteLine(string.Join(";", row));
                }
            }
        }
    }
}
