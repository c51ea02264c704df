/*
 * Handles the main form's tab context-menu commands, the security grid's group and marker menu
 * commands, and the two log grids. Tab menu items carry a tuple of the tab group and its header
 * index in their Tag, and the marker and group items read the security row from their parent
 * item's Tag. Log events arrive through LogHelper_OnLogEvent and are appended on the UI thread to
 * a per-security list and a main list, each capped at the WinLogMaxRows setting; changing that
 * setting reloads both lists from LogHelper. Dispose releases the grid, the component container
 * and several child forms before the base form.
 */
using IxriLia.Components;
using IxriLia.Components.Log;
using IxriLia.Dialogs;
using IxriLia.Dialogs.Components;
using IxriLia.Dialogs.Controls;
using IxriLia.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static IxriLia.Properties.Settings;

namespace IxriLia
{
    public partial class MainForm : Form
    {
        #region Tab menu events

        /// <summary>
        /// Opens a blank TabEditorForm as a modal dialog placed just under the clicked tab header;
        /// Item2 of the Tag tuple is that header's index in SecTabControl, and GetTabRect gives
        /// client coordinates that PointToScreen converts, because Location with a Manual start
        /// position is in screen coordinates.
        /// </summary>
        private void TabManager_AddMenuItem_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem menu &&
                menu.Tag is Tuple<TabGroup, int> tabInfo)
            {
                var r = SecTabControl.GetTabRect(tabInfo.Item2);
                Point p = SecTabControl.PointToScreen(new Point(r.X, r.Top + r.Height));
                using (var te = new TabEditorForm())
                {
                    te.Owner = this;
                    te.TopMost = TopMost;
                    te.Location = p;
                    te.StartPosition = FormStartPosition.Manual;
                    te.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Same placement as the add handler, but the editor is constructed with the group's ID.
        /// </summary>
        private void TabManager_RenameMenuItem_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem menu &&
                menu.Tag is Tuple<TabGroup, int> tabInfo)
            {
                var r = SecTabControl.GetTabRect(tabInfo.Item2);
                Point p = SecTabControl.PointToScreen(new Point(r.X, r.Top + r.Height));
                using (var te = new TabEditorForm(tabInfo.Item1.ID))
                {
                    te.Owner = this;
                    te.TopMost = TopMost;
                    te.Location = p;
                    te.StartPosition = FormStartPosition.Manual;
                    te.ShowDialog();
                }
            }
        }

        private void TabManager_RemoveMenuItem_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem menu &&
                menu.Tag is Tuple<TabGroup, int> tabInfo)
            {
                // The tab is removed by ID only after the user answers Yes; any other answer
                // leaves the settings unchanged.
                if (MessageBoxEx.Show(this, $"Вы действительно хотите удалить вкладку\n\"{tabInfo.Item1.Name}\"?",
                    "Подтверждение удаления", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    SettingsFilterTabs.RemoveTab(tabInfo.Item1.ID);
                }
            }
        }

        #endregion

        #region Security menu events

        /// <summary>
        /// Static, so subscribers receive column state changes from the security grid of any
        /// MainForm instance; SecDataGridView_ColumnStateChanged forwards the grid's sender and
        /// arguments unchanged.
        /// </summary>
        public static event DataGridViewColumnStateChangedEventHandler SecuritiesColumnStateChanged;

        private void SecGroupItem_Click(object sender, EventArgs e)
        {
            var item = sender as ToolStripMenuItem;
            // The clicked item is a submenu entry: its parent's Tag holds the security row and its
            // own Tag holds the target group; if either Tag has another type, nothing changes.
            if (item.OwnerItem.Tag is Settings_item setItem &&
                item.Tag is TabGroup tabGroup)
            {
                setItem.TabGroupID = tabGroup.ID;
            }
        }

        private void SecMarkerMenuItem_Click(object sender, EventArgs e)
        {
            var item = sender as ToolStripMenuItem;
            // The Tag holds the color as an enum name; a name that MarkerColor doesn't define
            // fails TryParse and the click is ignored.
            if (item.OwnerItem.Tag is Settings_item setItem &&
                item.Tag is string colorName &&
                Enum.TryParse(colorName, out MarkerColor color))
            {
                setItem.Marker = color;
                // The binding list index is used as the grid row index, and the range check skips
                // the redraw when that index is outside the grid's rows.
                var rowIndex = SettingsBindingSource.List.IndexOf(setItem);
                if (rowIndex >= 0 && SecDataGridView.Rows.Count > 0 && rowIndex < SecDataGridView.Rows.Count)
                {
                    // For the current row, ResetCurrentItem makes the binding source report the
                    // item as changed, which refreshes it, so InvalidateRow is skipped; other rows
                    // are only repainted.
                    if (SettingsBindingSource.Position == rowIndex)
                    {
                        SettingsBindingSource.ResetCurrentItem();
                        return;
                    }
                    SecDataGridView.InvalidateRow(rowIndex);
                }
            }
        }

        private void SecDataGridView_ColumnStateChanged(object sender, DataGridViewColumnStateChangedEventArgs e)
        {
            SecuritiesColumnStateChanged?.Invoke(sender, e);
        }

        #endregion

        #region Log events

        private void Default_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the row cap matters here: both logs are reloaded with the new
            // WinLogMaxRows passed to LogHelper.GetLog.
            if (e.PropertyName == nameof(Default.WinLogMaxRows))
            {
                UpdateMainLog();
                LoadSecLog();
            }
        }

        private void LogHelper_OnLogEvent(object sender, LogEventArgs e)
        {
            // Invoke runs the body on the UI thread and blocks the raising thread until it
            // finishes, since bound lists and binding sources must be changed on that thread.
            Invoke(() =>
            {
                var curSec = (Settings_item)SettingsBindingSource.Current;
                var secFilterIds = SecLogFilter.Filters.Where(a => a.Enabled)
                    .Select(a => (int)a.EType).ToArray();
                if (curSec != null)
                {
                    // A message goes to the security log when it belongs to the selected security,
                    // or when it has SecID 0 and the list already holds at least one entry; with
                    // no selected security, only the main log is considered.
                    if (e.Message.SecID == curSec.id ||
                        LogList.Count >= 1 && e.Message.SecID == 0)
                    {
                        if (secFilterIds.Contains((int)e.Message.EType))
                        {
                            // Trims the oldest entries so the count after Add equals the cap: with
                            // a cap of 100 and 100 rows, removeCnt is 1; if the cap drops to 50
                            // while 100 rows remain, 51 are removed and the Add leaves 50.
                            if (LogList.Count >= Default.WinLogMaxRows)
                            {
                                var removeCnt = LogList.Count + 1 - Default.WinLogMaxRows;
                                for (int i = 1; i <= removeCnt; i++)
                                {
                                    LogList.RemoveAt(0);
                                }
                            }

                            LogList.Add(e.Message);
                            // MoveLast makes the newest row current, which keeps the grid at the
                            // end of the log.
                            SecLogBindingSource.MoveLast();
                        }
                    }
                }
                // The main log uses its own filter and takes messages of every security.
                var mainFilterIds = MainLogFilter.Filters.Where(a => a.Enabled)
                    .Select(a => (int)a.EType).ToArray();
                if (mainFilterIds.Contains((int)e.Message.EType))
                {
                    if (MainLogList.Count >= Default.WinLogMaxRows)
                    {
                        var removeCnt = MainLogList.Count + 1 - Default.WinLogMaxRows;
                        for (int i = 1; i <= removeCnt; i++)
                        {
                            MainLogList.RemoveAt(0);
                        }
                    }

                    MainLogList.Add(e.Message);
                    MainLogBindingSource.MoveLast();
                }
            });
        }

        private void UpdateMainLog()
        {
            // Called with security ID 0, unlike LoadSecLog, which passes the selected security's
            // id.
            var log = LogHelper.GetLog(0, MainLogFilter, Default.WinLogMaxRows);
            // The bound list is refilled rather than replaced: Mono's grid throws when its list is swapped.
            Refill(MainLogList, log);
            MainLogBindingSource.MoveLast();
        }

        private void LoadSecLog()
        {
            var curSec = (Settings_item)SettingsBindingSource.Current;
            // With no selected security, the security log list is left as it was.
            if (curSec != null)
            {
                var log = LogHelper.GetLog(curSec.id, SecLogFilter, Default.WinLogMaxRows);
                Refill(LogList, log); // see UpdateMainLog
                SecLogBindingSource.MoveLast();
            }
        }

        private void MainLogDGV_Paint(object sender, PaintEventArgs e)
        {
            var dgv = sender as DataGridView;
            // Draws a solid border in the grid line color around the client area; the CellPainting
            // handlers drop the left border of the first visible column so that edge is not drawn
            // twice.
            ControlPaint.DrawBorder(e.Graphics, dgv.ClientRectangle,
                dgv.GridColor, ButtonBorderStyle.Solid);
        }

        private void SecLogDGV_Paint(object sender, PaintEventArgs e)
        {
            var dgv = sender as DataGridView;
            ControlPaint.DrawBorder(e.Graphics, dgv.ClientRectangle,
                dgv.GridColor, ButtonBorderStyle.Solid);
        }

        private void MainLogDGV_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            var dgv = sender as DataGridView;
            // GetFirstColumn returns null when no column is visible, which the null check covers.
            var firstColumn = dgv.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            if (firstColumn != null && e.ColumnIndex == firstColumn.Index)
            {
                e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
            }
        }

        private void SecLogDGV_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            var dgv = sender as DataGridView;
            var firstColumn = dgv.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            if (firstColumn != null && e.ColumnIndex == firstColumn.Index)
            {
                e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The grid and the component container are disposed only when disposing is true; the
            // column selector and child forms are disposed in both cases, each after a null check,
            // and base.Dispose runs last.
            if (disposing && (components != null))
            {
                SecDataGridView.Dispose();
                components.Dispose();
            }
            if (DGVColumnSelector != null)
            {
                DGVColumnSelector.Dispose();
            }
            if (_TradeConfig != null)
            {
                _TradeConfig.Dispose();
            }
            if (_Trades_Form != null)
            {
                _Trades_Form.Dispose();
            }
            if (_Orders_Form != null)
            {
                _Orders_Form.Dispose();
            }
            if (Strategy_Editor != null)
            {
                Strategy_Editor.Dispose();
            }
            if (Tester_Form != null)
            {
                Tester_Form.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
