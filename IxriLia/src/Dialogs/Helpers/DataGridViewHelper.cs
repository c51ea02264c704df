/*
 * Extension methods turn a DataGridView's content into text: tab-separated lines placed on the
 * clipboard, or semicolon-separated CSV files saved to a path picked in a SaveFileDialog. Every
 * export keeps the same columns (visible and not of image cell type) and writes the header texts
 * first, then one line per record. CopyToClipboard and ExportToCSV read formatted cell values from
 * the grid rows. ExportPagedListToCSV reads property values from a PagedList's BaseList and uses
 * the grid only for column choice and headers. CSV values pass through EscapeCsv, and every
 * failure is logged through LogHelper instead of being rethrown.
 */
using IxriLia.Components.Log;
using IxriLia.Dialogs.Components;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace IxriLia.Dialogs.Helpers
{
    public static class DataGridViewHelper
    {
        #region Copy to Clipboard
        /// <summary>
        /// Копирование таблицы в буфер обмена
        /// </summary>
        /// <param name="DGV">Таблица, которую нужно скопировать</param>
        public static void CopyToClipboard(this DataGridView DGV)
        {
            // Clipboard text is not escaped, so a value holding a tab or a line break moves the
            // following values into other cells when pasted.
            try
            {
                //Добавление шапки таблицы
                string resultStr = string.Empty;
                string header = string.Empty;

                // DGV.Columns is enumerated in collection order, so the header follows column
                // indexes rather than the display order.
                foreach (DataGridViewColumn dataGridViewColumn in DGV.Columns)
                {
                    if (dataGridViewColumn.Visible &&
                        dataGridViewColumn.CellType != typeof(DataGridViewImageCell))
                    {
                        // Each header text is followed by a tab, so every line ends with a
                        // trailing tab; columns A and B give "A\tB\t".
                        header = header + dataGridViewColumn.HeaderText + "\t";
                    }
                }

                resultStr = header;


                //Заполнение данными
                foreach (DataGridViewRow dataGridViewRow in DGV.Rows)
                {
                    string resultStringProperties = string.Empty;
                    foreach (DataGridViewCell dataGridViewCell in dataGridViewRow.Cells)
                    {
                        // Cells are filtered by their own runtime type, while the header used the
                        // column's CellType; header and values line up only while each cell has
                        // its column's cell type.
                        if (dataGridViewCell.Visible &&
                            dataGridViewCell.GetType() != typeof(DataGridViewImageCell))
                        {
                            resultStringProperties = resultStringProperties + dataGridViewCell.FormattedValue + "\t";
                        }
                    }
                    // The newline goes before each row, so the text has no trailing line break
                    // after the last row.
                    resultStr = resultStr + Environment.NewLine + resultStringProperties;
                }

                // Clipboard access needs an STA thread; on any other thread the exception lands in
                // the catch below and is only logged.
                Clipboard.SetText(resultStr, TextDataFormat.UnicodeText);
            }
            catch (Exception ex)
            {
                LogHelper.ErrorException("При копировании таблицы возникла ошибка ", ex);
            }
        }
        #endregion Copy to Clipboard




        #region Export to CSV
        /// <summary>
        /// Выгрузка таблицы в файл CSV
        /// </summary>
        /// <param name="DGV">Таблица, которую нужно выгрузить</param>
        /// <param name="SaveFileDialog">Диалоговое окно для указания пути сохранения</param>
        public static void ExportToCSV(this DataGridView DGV, SaveFileDialog SaveFileDialog)
        {
            // Nothing is written when the dialog is cancelled or the path is empty.
            if (SaveFileDialog.ShowDialog() == DialogResult.OK && SaveFileDialog.FileName != "")
            {
                try
                {
                    // Passing false overwrites an existing file, and Encoding.UTF8 makes the
                    // writer start the file with a byte order mark.
                    using (StreamWriter writerCsv = new StreamWriter(SaveFileDialog.FileName, false, Encoding.UTF8))
                    {
                        //Добавление шапки таблицы
                        string headerCsv = string.Empty;
                        foreach (DataGridViewColumn dataGridViewColumn in DGV.Columns)
                        {
                            if (dataGridViewColumn.Visible &&
                                dataGridViewColumn.CellType != typeof(DataGridViewImageCell))
                            {
                                // The separator is a semicolon and header texts are neither quoted
                                // nor escaped. A header that contains ";" or a line break will split
                                // the row.
                                headerCsv = headerCsv + dataGridViewColumn.HeaderText + ";";
                            }
                        }
                        writerCsv.WriteLine(headerCsv);

                        //Заполнение данными
                        foreach (DataGridViewRow dataGridViewRow in DGV.Rows)
                        {
                            string resultCsv = string.Empty;
                            foreach (DataGridViewCell dataGridViewCell in dataGridViewRow.Cells)
                            {
                                if (dataGridViewCell.Visible &&
                                    dataGridViewCell.GetType() != typeof(DataGridViewImageCell))
                                {
                                    // A null FormattedValue stays null through ?. and EscapeCsv,
                                    // and string concatenation turns it into an empty field
                                    // followed by the separator.
                                    resultCsv = resultCsv + EscapeCsv(dataGridViewCell.FormattedValue?.ToString()) + ";";
                                }
                            }
                            writerCsv.WriteLine(resultCsv);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.ErrorException("При экспорте таблицы возникла ошибка ", ex);
                }
            }
        }
        /// <summary>
        /// Header texts are written exactly as ExportToCSV writes them, and the values come from
        /// List.BaseList rather than from the grid rows.
        /// </summary>
        public static void ExportPagedListToCSV<T>(PagedList<T> List, DataGridView DGV, SaveFileDialog SaveFileDialog)
        {
            if (SaveFileDialog.ShowDialog() == DialogResult.OK && SaveFileDialog.FileName != "")
            {
                try
                {
                    using (StreamWriter writerCsv = new StreamWriter(SaveFileDialog.FileName, false, Encoding.UTF8))
                    {
                        //Добавление шапки таблицы
                        string headerCsv = string.Empty;
                        // ColumnNames holds the DataPropertyName of each exported column in header
                        // order, so each value below falls under its own header.
                        List<string> ColumnNames = new List<string>();
                        foreach (DataGridViewColumn dataGridViewColumn in DGV.Columns)
                        {
                            if (dataGridViewColumn.Visible &&
                                dataGridViewColumn.CellType != typeof(DataGridViewImageCell))
                            {
                                ColumnNames.Add(dataGridViewColumn.DataPropertyName);
                                headerCsv = headerCsv + dataGridViewColumn.HeaderText + ";";
                            }
                        }
                        writerCsv.WriteLine(headerCsv);

                        //Заполнение данными
                        foreach (T item in List.BaseList)
                        {
                            string resultCsv = string.Empty;
                            foreach (string column in ColumnNames)
                            {
                                // Each exported column needs a DataPropertyName naming a public
                                // property of T; otherwise GetProperty yields null, the exception
                                // ends in the catch, and the file keeps only the lines written so
                                // far.
                                resultCsv = resultCsv + EscapeCsv(typeof(T).GetProperty(column).GetValue(item, null)?.ToString()) + ";";
                            }
                            writerCsv.WriteLine(resultCsv);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.ErrorException("При экспорте таблицы возникла ошибка ", ex);
                }
            }
        }
        /// <summary>
        /// A value containing a semicolon, quote, CR or LF is wrapped in quotes with inner quotes
        /// doubled, so a"b;c becomes "a""b;c". Null, empty and plain values are returned unchanged.
        /// </summary>
        private static string EscapeCsv(string value)
        {
            if (string.IsNullOrEmpty(value) || value.IndexOfAny(new[] { ';', '"', '\r', '\n' }) < 0)
                return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
        #endregion Export to CSV


    }
}
