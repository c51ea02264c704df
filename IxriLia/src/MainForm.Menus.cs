/*
 * Handles the main window's menus, context menus and the securities tab strip as part of MainForm.
 * Right-clicks on the two log grids open menus for CSV export and clipboard copy. The security-log
 * filter menu is built from a LogFilterCollection, and each toggle reloads that log. View and
 * Tools commands show, hide or create child windows and panels, restoring layout from
 * Settings.Default at startup. Each tab page is named "sec_tab_{ID}", which links it to a TabGroup
 * in SettingsFilterTabs; switching tabs saves the outgoing tab's columns and ordering and rebinds
 * SettingsBindingSource through ChangeSettingsDataSource.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IxriLia.Dialogs;
using IxriLia.Dialogs.Components;
using IxriLia.Dialogs.Helpers;
using IxriLia.Properties;
using IxriLia.Components;
using IxriLia.Components.Log;


namespace IxriLia
{
    public partial class MainForm
    {
        #region Окно журнала событий

        //нажата правая кн. мыши на таблице
        private void MainLogDGV_MouseDown(object sender, MouseEventArgs e)
        {
            // The menu opens at the click point for any right-click except on a column header, so
            // clicks on cells, row headers or empty grid space all open it.
            var obj = sender as DataGridView;
            var hitTest = obj.HitTest(e.X, e.Y);
            if (e.Button == MouseButtons.Right && hitTest.Type != DataGridViewHitTestType.ColumnHeader)
            {
                DGVMainLogContextMenuStrip.Show(obj, new System.Drawing.Point(e.X, e.Y));
            }
        }

        //Экспорт лога в CSV
        private void MainLogExportStripMenuItem_Click(object sender, EventArgs e)
        {
            // The suggested name is "Log_" plus today's date in yyyy.MM.dd form, so exports made
            // on different days get different default names.
            LogExportSaveFileDialog.FileName = "Log_" + DateTime.Now.ToString("yyyy.MM.dd");
            DataGridViewHelper.ExportToCSV(MainLogDGV, LogExportSaveFileDialog);
        }

        //Копирование лога в буфер обмена
        private void MainLogClipboardStripMenuItem_Click(object sender, EventArgs e)
        {
            DataGridViewHelper.CopyToClipboard(MainLogDGV);
        }

        #endregion

        #region Окно журнала бумаги 

        //Загрузка фильтров журнала бумаги
        private void LoadSecLogFilter()
        {
            // Saved enabled flags are restored before the menu is built, because each menu item
            // takes its Checked state from filter.Enabled when it is created.
            SecLogFilter.RestoreState(Settings.Default.SecLogFilterState);
            FillLogFilterMenu(SecLogFilter, SecFilterStripMenuItem, SecLogFilter_Click);
        }

        // Пункты меню фильтров журнала (общего или бумаги)
        private static void FillLogFilterMenu(LogFilterCollection LogFilters, ToolStripMenuItem FilterMenuItem, EventHandler Filter_Click)
        {
            // OrderByDescending on a bool puts locked filters first, then each group is sorted by
            // name; locked filters appear disabled so the user cannot toggle them.
            var filters = LogFilters.Filters.OrderByDescending(a => a.Locked).ThenBy(a => a.Name).ToList();

            foreach (var filter in filters)
            {
                var menuItem = new ToolStripMenuItem(filter.Name, null, Filter_Click)
                {
                    Tag = filter,
                    Checked = filter.Enabled,
                    Enabled = !filter.Locked
                };
                FilterMenuItem.DropDownItems.Add(menuItem);
            }

            // The separator goes at index lockedCount, between the two groups: with 2 locked and 3
            // unlocked filters the items are 0–1 locked, separator at 2, then the rest. The index
            // counts from the start of DropDownItems, so this position is right only when the menu
            // had no items before this call; if every filter is locked the separator ends up last.
            var lockedCount = filters.Count(a => a.Locked);
            if (lockedCount != 0)
                FilterMenuItem.DropDownItems.Insert(lockedCount, new ToolStripSeparator());
        }

        //нажата правая кн. мыши на таблице
        private void SecLogDGV_MouseDown(object sender, MouseEventArgs e)
        {
            var obj = sender as DataGridView;
            var hitTest = obj.HitTest(e.X, e.Y);
            if (e.Button == MouseButtons.Right && hitTest.Type != DataGridViewHitTestType.ColumnHeader)
            {
                DGVSecLogContextMenuStrip.Show(obj, new System.Drawing.Point(e.X, e.Y));
            }
        }

        //Выбран пункт фильтра
        private void SecLogFilter_Click(object sender, EventArgs e)
        {
            // The check mark is flipped first and copied into the filter held in Tag, then
            // LoadSecLog rebuilds the security log with the new set; nothing is saved to settings
            // here.
            var menuItem = sender as ToolStripMenuItem;
            var filter = menuItem.Tag as LogFilter;
            menuItem.Checked = !menuItem.Checked;
            filter.Enabled = menuItem.Checked;
            LoadSecLog();
        }
        
        //Экспорт лога в CSV
        private void SecLogExportStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no selected security the prefix is empty, giving a name that starts with
            // "_log_".
            var current = (Settings_item)SettingsBindingSource.Current;
            LogExportSaveFileDialog.FileName = (current != null ? current.SecCode : "") + "_log_" + DateTime.Now.ToString("yyyy.MM.dd");
            DataGridViewHelper.ExportToCSV(SecLogDGV, LogExportSaveFileDialog);
        }

        //Копирование лога в буфер обмена
        private void SecLogClipboardStripMenuItem_Click(object sender, EventArgs e)
        {
            DataGridViewHelper.CopyToClipboard(SecLogDGV);
        }

        #endregion

        #region Обработчики событий меню Вид 

        //Ручная торговля 
        private void ManualTradeMenuItem_Click(object sender, EventArgs e)
        {
            TradePanel_VisibleChange();
        }

        //Панель управления
        private void ControlPanelMenuItem_Click(object sender, EventArgs e)
        {
            ControlPanel_VisibleChange();
        }

        //Журнал событий
        private void LogPanelMenuItem_Click(object sender, EventArgs e)
        {
            // Collapsing and disabling Panel2 always go together; the menu check mark is not set
            // here but follows Panel2.Enabled through
            // SecAndLogSplitContainer_Panel2_EnabledChanged.
            if (SecAndLogSplitContainer.Panel2Collapsed)
            {
                SecAndLogSplitContainer.Panel2Collapsed = false;
                SecAndLogSplitContainer.Panel2.Enabled = true;
            }
            else 
            {
                SecAndLogSplitContainer.Panel2Collapsed = true;
                SecAndLogSplitContainer.Panel2.Enabled = false;
            }
        }

        //Торговые заявки
        private void TradePanelMenuItem_Click(object sender, EventArgs e)
        {
            // This and the next four handlers only hide and show long-lived forms, which are kept
            // for reuse; the Tools-menu windows below are instead disposed and recreated.
            if (TradeConfig.Visible)
                TradeConfig.Hide();
            else TradeConfig.Show();
        }

        //Сделки
        private void DealsMenuItem_Click(object sender, EventArgs e)
        {
            if (Deals_Form.Visible)
                Deals_Form.Hide();
            else Deals_Form.Show();
        }

        //Заявки
        private void OrdersMenuItem_Click(object sender, EventArgs e)
        {
            if (Orders_Form.Visible)
                Orders_Form.Hide();
            else Orders_Form.Show();
        }

        //Стоп-заявки
        private void StopOrdersMenuItem_Click(object sender, EventArgs e)
        {
            if (StopOrders_Form.Visible)
                StopOrders_Form.Hide();
            else StopOrders_Form.Show();
        }

        //Стакан 
        private void DOMToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DepthOfMarket_Form.Visible)
                DepthOfMarket_Form.Hide();
            else DepthOfMarket_Form.Show();
        }

        //Поверх всех окон
        private void OnTopMenuItem_Click(object sender, EventArgs e)
        {
            // Only the main form, TradeConfig and Deals_Form get the new value here; windows
            // created later from the Tools, About and Parameters menus copy TopMost from the main
            // form when they are built.
            bool val = !TopMost;
            TradeConfig.TopMost = val;
            Deals_Form.TopMost = val;
            TopMost = val;
            OnTopMenuItem.Checked = val;
        }

        //При запуске
        private void ViewSettingsLoad()
        {
            // Sizes, panel visibility and menu check marks come from Settings.Default; collapsing
            // the log panel itself is done separately in LoadLogWindowSize.
            Height = Settings.Default.WinHeight;
            Width = Settings.Default.WinWidth;
            
            TradePanel.Visible = Settings.Default.WinManualTradeVisible;
            ControlPanel.Visible = Settings.Default.WinControlPanelVisible;

            LogPanelMenuItem.Checked = Settings.Default.WinLogVisible;

            ManualTradeMenuItem.Checked = Settings.Default.WinManualTradeVisible;
            ControlPanelMenuItem.Checked = Settings.Default.WinControlPanelVisible;

            TradePanelMenuItem.Checked = Settings.Default.WinTradeConfigVisible;
            DealsMenuItem.Checked = Settings.Default.WinDealsVisible;
            
            DOMToolStripMenuItem.Checked = Settings.Default.WinDOMVisible;

            OnTopMenuItem.Checked = Settings.Default.WinOnTop;
            
            TopMost = Settings.Default.WinOnTop;

            // A saved position of (-1, -1) means there is no stored location, so the window is
            // centred instead.
            if (Settings.Default.WinStartPosition.X == -1 && Settings.Default.WinStartPosition.Y == -1)
                StartPosition = FormStartPosition.CenterScreen;
            else
            {
                StartPosition = FormStartPosition.Manual;

                // If the saved window would run past the virtual screen's width, it is shifted
                // left so its right edge meets that width: screen 1920, X 1500, width 800 gives
                // 2300 > 1920, so X becomes 1120. Height is handled the same way.
                var xPos = Settings.Default.WinStartPosition.X + Settings.Default.WinWidth > SystemInformation.VirtualScreen.Width
                    ? SystemInformation.VirtualScreen.Width - Settings.Default.WinWidth
                    : Settings.Default.WinStartPosition.X;

                var yPos = Settings.Default.WinStartPosition.Y + Settings.Default.WinHeight > SystemInformation.VirtualScreen.Height
                    ? SystemInformation.VirtualScreen.Height - Settings.Default.WinHeight
                    : Settings.Default.WinStartPosition.Y;

                // Negative results are clamped to 0; a saved width of 2000 on a 1920 screen gives
                // X = -80, which becomes 0.
                Location = new System.Drawing.Point(xPos > 0 ? xPos : 0, yPos > 0 ? yPos : 0);
            }
        }

        //При запуске
        private void LoadLogWindowSize()
        {
            // The saved splitter distance is applied whether or not the log is visible; if it is
            // hidden, the panel is collapsed and disabled the same way LogPanelMenuItem_Click
            // does, and disabling updates the menu check mark through the EnabledChanged handler.
            SecAndLogSplitContainer.SplitterDistance = Settings.Default.PanelSplitterDistance;
            if (Settings.Default.WinLogVisible == false)
            {
                SecAndLogSplitContainer.Panel2Collapsed = true;
                SecAndLogSplitContainer.Panel2.Enabled = false;
            }
        }

        /// <summary>
        /// The form's height grows or shrinks by the panel's height so the rest of the layout keeps
        /// its size: hiding a 120 px panel takes 120 px off Height.
        /// </summary>
        private void ControlPanel_VisibleChange()
        {
            ControlPanel.Visible = !ControlPanel.Visible;
            ControlPanelMenuItem.Checked = ControlPanel.Visible;
            this.Height += ControlPanel.Visible ? ControlPanel.Height : -ControlPanel.Height;
        }

        private void TradePanel_VisibleChange()
        {
            TradePanel.Visible = !TradePanel.Visible;
            ManualTradeMenuItem.Checked = TradePanel.Visible;
            this.Height += TradePanel.Visible ? TradePanel.Height : -TradePanel.Height;
        }

        /// <summary>
        /// The only place the log menu check mark is set after startup, so it always mirrors
        /// Panel2.Enabled.
        /// </summary>
        private void SecAndLogSplitContainer_Panel2_EnabledChanged(object sender, EventArgs e)
        {
            LogPanelMenuItem.Checked = SecAndLogSplitContainer.Panel2.Enabled;
        }
        
        #endregion

        #region Обработчики событий меню Инструментарий

        //Редактор стратегий
        private void StrategyEditorMenuItem_Click(object sender, EventArgs e)
        {
            ShowStrategyEditor();
        }

        /// <summary>
        /// Nothing opens when no security is selected. The editor is built for the current
        /// security's CustomStrategyConfigId; if one is already open it is only restored and
        /// activated, even if a different security is now selected. The FormClosed handler disposes
        /// the form and nulls the field, so the next call creates a fresh editor, and the
        /// IsDisposed check covers a form disposed by any other path.
        /// </summary>
        public void ShowStrategyEditor()
        {
            var current = SettingsBindingSource.Current as Settings_item;
            if (current == null) return;

            if (Strategy_Editor == null || Strategy_Editor.IsDisposed)
            {
                StrategyEditorMenuItem.Checked = true;
                Strategy_Editor = new StrategyEditor(current.CustomStrategyConfigId)
                {
                    TopMost = TopMost,
                    StartPosition = FormStartPosition.CenterScreen
                };
                Strategy_Editor.Show();
                Strategy_Editor.FormClosed += (s, a) =>
                {
                    StrategyEditorMenuItem.Checked = false;

                    Strategy_Editor.Dispose();
                    Strategy_Editor = null;
                };
            }
            else
            {
                if (Strategy_Editor.WindowState == FormWindowState.Minimized)
                    Strategy_Editor.WindowState = FormWindowState.Normal;
                Strategy_Editor.Activate();
            }
        }

        //Тестер
        private void TesterMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike the strategy editor, the tester opens even with no selected security, passing
            // 0 as the id; the close handler is attached before Show here.
            if (Tester_Form == null || Tester_Form.IsDisposed)
            {
                var current = (Settings_item)SettingsBindingSource.Current;

                TesterMenuItem.Checked = true;
                Tester_Form = new TesterForm(current == null ? 0 : current.id)
                {
                    TopMost = TopMost,
                    StartPosition = FormStartPosition.CenterScreen
                };
                Tester_Form.FormClosed += (s, a) =>
                {
                    TesterMenuItem.Checked = false;

                    Tester_Form.Dispose();
                    Tester_Form = null;
                };
                Tester_Form.Show();
            }
            else
            {
                if (Tester_Form.WindowState == FormWindowState.Minimized)
                    Tester_Form.WindowState = FormWindowState.Normal;
                Tester_Form.Activate();
            }
        }

        //Просмотр лога робота
        private void TradingLogMenuItem_Click(object sender, EventArgs e)
        {
            // Same single-instance pattern as the tester, with no per-security argument.
            if (Trading_Log_Form == null || Trading_Log_Form.IsDisposed)
            {
                TradingLogMenuItem.Checked = true;
                Trading_Log_Form = new TradingLogForm()
                {
                    TopMost = TopMost,
                    StartPosition = FormStartPosition.CenterScreen
                };
                Trading_Log_Form.Show();
                Trading_Log_Form.FormClosed += (s, a) =>
                {
                    TradingLogMenuItem.Checked = false;

                    Trading_Log_Form.Dispose();
                    Trading_Log_Form = null;
                };
            }
            else
            {
                if (Trading_Log_Form.WindowState == FormWindowState.Minimized)
                    Trading_Log_Form.WindowState = FormWindowState.Normal;
                Trading_Log_Form.Activate();
            }
        }

        #endregion

        #region Обработчики событий меню Об программе

        private void AboutToolStripMenuItem__Click(object sender, EventArgs e)
        {
            // ShowDialog does not dispose the form when it closes, so the using block disposes it
            // once the dialog returns.
            using (var About_Form = new AboutForm())
            {
                About_Form.Owner = this;
                About_Form.TopMost = TopMost;
                About_Form.StartPosition = FormStartPosition.CenterParent;
                About_Form.ShowDialog();
            }
        }

        private void LicenceMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void HelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The guide must sit next to the executable. Process.Start with a file path opens it
            // with the shell's associated program; if that fails, for example with no PDF viewer
            // installed, the error is only logged as a warning, while a missing file produces an
            // error box naming the file.
            var Path_ = Path.Combine(Application.StartupPath, "UserGuide.pdf");
            
            if (File.Exists(Path_))
            {
                try
                {
                    System.Diagnostics.Process.Start(Path_);
                }
                catch (Exception ex)
                {
                    LogHelper.WarnException(ex.Message, ex);
                }
            }
            else
                MessageBox.Show(this, "Ошибка. Файл руководства пользователя " + Path.GetFileName(Path_) + " не найден.", "Ошибка", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void HelpApiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same flow as the user guide, for APIGuide.pdf.
            var Path_ = Path.Combine(Application.StartupPath, "APIGuide.pdf");

            if (File.Exists(Path_))
            {
                try
                {
                    System.Diagnostics.Process.Start(Path_);
                }
                catch (Exception ex)
                {
                    LogHelper.WarnException(ex.Message, ex);
                }
            }
            else
                MessageBox.Show(this, "Ошибка. Файл руководства разработчика " + Path.GetFileName(Path_) + " не найден.", "Ошибка",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region Обработчики событий меню Параметры

        private void StrategyFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the folder in the shell only when it exists; otherwise the click does nothing,
            // and this call is not wrapped in a try block.
            var Path_ = Path.Combine(Application.StartupPath, "strategy");
            if (Directory.Exists(Path_))
                System.Diagnostics.Process.Start(Path_);
        }

        private void LogFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var Path_ = Path.Combine(Application.StartupPath, "log");
            if (Directory.Exists(Path_))
                System.Diagnostics.Process.Start(Path_);
        }

        private void ImportToolStripMenu__Click(object sender, EventArgs e)
        {
            // Import needs a selected tab that maps to a TabGroup; the file's stream from OpenFile
            // is passed on and imported into that group.
            var group = GetSelectedTabGroup();

            if (group == null) return;

            if (OpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                SettingsHelper.ImportSecFromFile(OpenFileDialog.OpenFile(), group);
            }
        }

        private void ExportToolStripMenu__Click(object sender, EventArgs e)
        {
            // Export needs a selected security. The default name is SecCode plus the strategy name
            // in brackets, with each "* " replaced by "Конструктор ": SecCode "ABC" and strategy
            // "* X" give "ABC(Конструктор X)".
            var current = (Settings_item)SettingsBindingSource.Current;

            if (current == null) return;

            SaveFileDialog.FileName = current.SecCode + "(" +
                                      current.DGStrategyName.Replace("* ", "Конструктор ") + ")";

            if (SaveFileDialog.ShowDialog() == DialogResult.OK && SaveFileDialog.FileName != "")
            {
                SettingsHelper.ExportSecToFile(SaveFileDialog.FileName, current);
            }
        }

        private void PropertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This handler and the next two open the same modal ConfigForm, differing only in the
            // starting tab index (0, 2 or 3).
            using (var Config_Form = new ConfigForm())
            {
                Config_Form.Owner = this;
                Config_Form.TopMost = TopMost;
                Config_Form.OptionsTabControl.SelectedIndex = 0;
                Config_Form.StartPosition = FormStartPosition.CenterParent;
                Config_Form.ShowDialog();
            }
        }

        private void LogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var Config_Form = new ConfigForm())
            {
                Config_Form.Owner = this;
                Config_Form.TopMost = TopMost;
                Config_Form.OptionsTabControl.SelectedIndex = 2;
                Config_Form.StartPosition = FormStartPosition.CenterParent;
                Config_Form.ShowDialog();
            }
        }

        private void HotKeysToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var Config_Form = new ConfigForm())
            {
                Config_Form.Owner = this;
                Config_Form.TopMost = TopMost;
                Config_Form.OptionsTabControl.SelectedIndex = 3;
                Config_Form.StartPosition = FormStartPosition.CenterParent;
                Config_Form.ShowDialog();
            }
        }

        #endregion


        #region Обработчики событий таблицы бумаг

        /// <summary>
        /// Once disabled, the field returns to the standard window colours so no highlight from the
        /// selected security stays on it.
        /// </summary>
        private void PriceLimit_EnabledChanged(object sender, EventArgs e)
        {
            if (PriceLimit.Enabled == false)
            {
                PriceLimit.BackColor = SystemColors.Window;
                PriceLimit.ForeColor = SystemColors.WindowText;
            }
        }

        /// <summary>
        /// On focus, the field takes the selected security's GUI price colours when data is
        /// present; the GUIData focus flag is set even with no selection and is cleared on Leave.
        /// </summary>
        private void PriceLimit_Enter(object sender, EventArgs e)
        {
            var current = (Settings_item)SettingsBindingSource.Current;
            if (current != null && current.Data != null)
            {
                PriceLimit.BackColor = current.Data.GUI_PriceBackColor;
                PriceLimit.ForeColor = current.Data.GUI_PriceForeColor;
            }
            GUIData.GUI_PriceFocused = true;
        }

        private void PriceLimit_Leave(object sender, EventArgs e)
        {
            GUIData.GUI_PriceFocused = false;
        }

        /// <summary>
        /// The data-driven colours apply only while the field has focus; a value change while
        /// unfocused resets them to the defaults, and the comparisons skip assignments when the
        /// colours are already correct.
        /// </summary>
        private void PriceLimit_ValueChanged(object sender, EventArgs e)
        {
            var current = (Settings_item)SettingsBindingSource.Current;
            if (current != null && current.Data != null && PriceLimit.Focused)
            {
                PriceLimit.BackColor = current.Data.GUI_PriceBackColor;
                PriceLimit.ForeColor = current.Data.GUI_PriceForeColor;
            }
            else
            {
                if (PriceLimit.BackColor != SystemColors.Window) PriceLimit.BackColor = SystemColors.Window;
                if (PriceLimit.ForeColor != SystemColors.WindowText) PriceLimit.ForeColor = SystemColors.WindowText;
            }
        }

        /// <summary>
        /// Изменение выбора строки в источнике данных
        /// </summary>
        private void SettingsBindingSource_PositionChanged(object sender, EventArgs e)
        {
            // Mono raises PositionChanged at -1 while binding a new non-empty list (Current then throws); the real position follows at once.
            if (SettingsBindingSource.Position < 0 && SettingsBindingSource.Count > 0) return;
            // When a security is selected its id is recorded through SettingsHelper. With no
            // current item this step is skipped, but the focus-leave time is still reset to
            // midnight today, the price colours are reset, and the security log is reloaded.
            var current = (Settings_item)SettingsBindingSource.Current;
            if (current != null)
            {
                SettingsHelper.SetSelectedSecurityID(current.id);
            }

            GUIData.GUI_PriceFocusLeave = DateTime.Now.Date;

            PriceLimit.BackColor = SystemColors.Window;
            PriceLimit.ForeColor = SystemColors.WindowText;

            LoadSecLog();
        }

        /// <summary>
        /// Выбор инструмента
        /// </summary>
        private void SettingsHelper_OnSecListChanged(object sender, SecListChangedEventArgs e)
        {
            // The event is handled only when it targets the selected tab by ID, or when both carry
            // the same nonzero marker: tab 3 with marker 0 ignores an event for tab 5, while tab 3
            // with marker 2 handles an event for tab 5 with marker 2.
            var Grd = SecDataGridView;
            var list = GetSelectedTabGroup();

            if (list == null)
                return;

            if (list.ID != e.TabGroupID && (list.Marker == 0 || list.Marker != e.Marker))
                return;

            var source = SettingsBindingSource.DataSource as IList<Settings_item>;

            if (source == null)
                return;

            // With more than one row, the deleted item is found by id; if it is the selected row
            // and not the first, selection moves up one before removal, and fake rows are never
            // removed. Duplicate ids would make SingleOrDefault throw. With one row or fewer, the
            // whole source is rebuilt, which switches to the fake list once the group is empty.
            if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                if (SettingsBindingSource.Count > 1)
                {
                    var item = source.SingleOrDefault(a => a.id == e.Id);
                    var index = source.IndexOf(item);

                    if (SettingsBindingSource.Position == index && index > 0)
                    {
                        SettingsBindingSource.Position = index - 1;
                    }

                    if (item != null && item.IsNotFake)
                        source.Remove(item);
                }
                else
                {
                    ChangeSettingsDataSource(list);
                }
            }
            else if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                // An unbound grid means the fake list is showing, so the real list is rebuilt
                // instead of appending to the fake one; otherwise the new settings are appended
                // and selected.
                if (Grd.DataSource == null)
                {
                    ChangeSettingsDataSource(list);
                    return;
                }

                var set = SettingsHelper.GetSettings(e.Id);
                if (set != null)
                    source.Add(set);
                SettingsBindingSource.Position = source.IndexOf(set);
            }
        }

        #endregion


        #region Обработчики событий группировки инструментов

        private void SecTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns early when the tab already recorded in SelectedTab is chosen again;
            // TabManager_Initialize relies on this by setting SelectedTab before SelectedIndex.
            var group = GetSelectedTabGroup();

            if (group == null || SelectedTab == @group.ID) return;

            var src = SettingsBindingSource.DataSource as IList<Settings_item>;

            // Сохранение параметров текущей вкладки
            SettingsFilterTabs.SetColumnsState(SelectedTab, DGVColumnSelector.GetColumnConfig());
            // Before switching, the outgoing tab's sort column property name (empty if unsorted),
            // sort order and the ids of its rows in their current order are saved, so that tab can
            // be restored as it was.
            if (src != null)
                SettingsFilterTabs.SaveSecOrdering(SelectedTab,
                    SecDataGridView.SortedColumn != null && SecDataGridView.SortedColumn.DataPropertyName != string.Empty
                        ? SecDataGridView.SortedColumn.DataPropertyName
                        : string.Empty, SecDataGridView.SortOrder, src.Select(a => a.id).ToArray());

            //Восстановленте параметров выбранной вкладки
            DGVColumnSelector.RestoreColumnState(SettingsFilterTabs.GetColumnsState(@group.ID));
            SettingsFilterTabs.SetSelectedTab(@group.ID);
            SelectedTab = group.ID;
            ChangeSettingsDataSource(@group);
        }

        private void ChangeSettingsDataSource(TabGroup Tab)
        {
            // An empty group gets the fake list while the grid is unbound, so the binding source
            // still holds an item; a non-empty group rebinds the grid if needed. Position is
            // reset, the previous list's sort is removed and the tab's saved sort is set, all
            // before the new SortableBindingList is assigned as DataSource.
            var Grd = SecDataGridView;

            var Collection = SettingsHelper.GetSettingsList(Tab.ID);
            if (Collection.Count == 0)
            {
                Collection = SettingsHelper.GetFakeList();
                Grd.DataSource = null;
            }
            else
            {
                if (Grd.DataSource == null)
                    Grd.DataSource = SettingsBindingSource;
            }
            
            SettingsBindingSource.Position = 0;

            //сбросим сортировку с предыдущего DataSource
            if (SettingsBindingSource.IsSorted) SettingsBindingSource.RemoveSort();

            //установим сохраненную сортировку
            if (Tab.Sort != string.Empty) SettingsBindingSource.Sort = Tab.Sort; 
            
            SettingsBindingSource.DataSource = new SortableBindingList<Settings_item>(Collection);
        }

        private TabGroup GetSelectedTabGroup()
        {
            // Only pages named "sec_tab_" plus a number map to a group: "sec_tab_12" gives ID 12.
            // A non-numeric suffix makes Convert.ToUInt32 throw.
            var tag = SecTabControl.SelectedTab;
           
            if (tag == null) 
                return null;

            if (!tag.Name.StartsWith("sec_tab_"))
                return null;

            return SettingsFilterTabs.GetTab(Convert.ToUInt32(tag.Name.Replace("sec_tab_", "")));
        }

        /// <summary>
        /// Перемещение вкладки
        /// </summary>
        private void SecTabControl_DragDrop(object sender, DragEventArgs e)
        {
            //Передаем список идентификаторов вкладок в их текущем порядке
            var listOrder = SecTabControl.TabPages.Cast<TabPage>().Select(a => Convert.ToInt32(a.Name.Replace("sec_tab_", ""))).ToArray();
            // By now TabPages holds the order after the drag, so pages sec_tab_1, sec_tab_4,
            // sec_tab_2 pass {1, 4, 2} to be stored.
            SettingsFilterTabs.ReOrderTabs(listOrder);
        }

        /// <summary>
        /// Изменение вкладки группы фильтров
        /// </summary>
        private void SettingsFilterTabs_OnTabChanged(object sender, TabChangedEventArgs e)
        {
            // New pages are appended at the end. A marker other than None uses its numeric value
            // minus one as the image index, so marker 1 shows the first image added in
            // TabManager_Initialize, bookmark_red.
            if (e.ChangedType == TabChangedType.TabAdded)
            {
                if (e.Tab.Marker == MarkerColor.None)
                    SecTabControl.TabPages.Add(string.Format("sec_tab_{0}", e.Tab.ID), e.Tab.Name);
                else //TabImageList
                    SecTabControl.TabPages.Add(string.Format("sec_tab_{0}", e.Tab.ID), e.Tab.Name, ((int)e.Tab.Marker) - 1);
            }
            else
            {
                // A changed tab only gets new text here; its marker image is not updated. A
                // deleted page is removed and disposed, and the loop breaks at once because the
                // collection it is iterating has just changed.
                foreach (TabPage page in SecTabControl.TabPages)
                {
                    if (page.Name != string.Format("sec_tab_{0}", e.Tab.ID)) continue;

                    if (e.ChangedType == TabChangedType.TabChanged)
                    {
                        page.Text = e.Tab.Name;
                    }
                    else if (e.ChangedType == TabChangedType.TabDeleted)
                    {
                        SecTabControl.TabPages.Remove(page);
                        page.Dispose();
                        break;
                    }
                }
            }
        }

        private Tuple<TabGroup, int> GetHoverTabGroup()
        {
            // Hit-tests the cursor's current screen position against each tab header and returns
            // the group with its page index, or null when the cursor is over no header.
            for (int i = 0; i < SecTabControl.TabPages.Count; i++)
            {
                if (!SecTabControl.GetTabRect(i).Contains(SecTabControl.PointToClient(Cursor.Position))) continue;
                    return new Tuple<TabGroup, int>(SettingsFilterTabs.GetTab(Convert.ToUInt32(SecTabControl.TabPages[i].Name.Replace("sec_tab_", ""))), i);
            }

            return null;
        } 

        /// <summary>
        /// Загрузка фильтров
        /// </summary>
        private void TabManager_Initialize()
        {
            // Images are added in a fixed order because marker values index into this list by
            // position.
            SecTabControl.HandleCreated += SecTabControl_HandleCreated;

            TabImageList.Images.Add("bookmark_red", Resources.tab_bookmark_red);
            TabImageList.Images.Add("bookmark_blue", Resources.tab_bookmark_blue);
            TabImageList.Images.Add("bookmark_green", Resources.tab_bookmark_green);
            TabImageList.Images.Add("bookmark_yellow", Resources.tab_bookmark_yellow);
            TabImageList.Images.Add("bookmark_purple", Resources.tab_bookmark_purple);
            TabImageList.Images.Add("bookmark_cyan", Resources.tab_bookmark_cyan);
            TabImageList.Images.Add("bookmark_pink", Resources.tab_bookmark_pink);
            
            //Сначала восстановим группы фильтров
            SettingsFilterTabs.Initialize(DGVColumnSelector.GetColumnDefaultConfig());
            // Pages for the restored groups are built below directly from GetTabs; this handler
            // covers tabs added, renamed or deleted afterwards.
            SettingsFilterTabs.OnTabChanged += SettingsFilterTabs_OnTabChanged;
            
            var list = SettingsFilterTabs.GetTabs();
            // Layout is suspended during the bulk rebuild, and Clear removes any pages present
            // before the groups are loaded.
            SecTabControl.SuspendLayout();
            SecTabControl.TabPages.Clear();

            foreach (var item in list)
            {
                if (item.Marker == MarkerColor.None)
                    SecTabControl.TabPages.Add(string.Format("sec_tab_{0}", item.ID), item.Name);
                else
                    SecTabControl.TabPages.Add(string.Format("sec_tab_{0}", item.ID), item.Name, ((int)item.Marker) - 1);
            }

            //восстанавливаем последнюю выбранную группу фильтров
            var tab = SettingsFilterTabs.GetSelectedTab();
            // SelectedTab is set before SelectedIndex so SecTabControl_SelectedIndexChanged sees
            // the same ID and returns early; the data source is then bound explicitly at the end.
            // GetSelectedTab must return a tab here, since its ID is read with no null check.
            SelectedTab = tab.ID;
            SettingsFilterTabs.SetSelectedTab(tab.ID);
            SecTabControl.SelectedIndex = SecTabControl.TabPages.IndexOfKey(string.Format("sec_tab_{0}", tab.ID));
            DGVColumnSelector.RestoreColumnState(tab.Columns.ToArray());
            SecTabControl.ResumeLayout();
            ChangeSettingsDataSource(tab);
        }

        private void SecTabControl_HandleCreated(object sender, EventArgs e)
        {
            // The minimum tab width is set once the control's handle exists.
            FormHelper.TabControlSetMinWidth(SecTabControl, 0);
        }

        private void TabManagerMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // The tab menu opens only when the pointer is over a tab header. The hovered group and
            // its index are stored in each item's Tag for the click handlers, and read-only groups
            // cannot be renamed or removed, though Add stays available. Otherwise the tags are
            // cleared so no earlier group is reused, and opening is cancelled.
            var hoverTab = GetHoverTabGroup();
            if (hoverTab != null)
            {
                TabManager_RenameMenuItem.Enabled = !hoverTab.Item1.ReadOnly;
                TabManager_RenameMenuItem.Tag = hoverTab;
                TabManager_RemoveMenuItem.Enabled = !hoverTab.Item1.ReadOnly;
                TabManager_RemoveMenuItem.Tag = hoverTab;
                TabManager_AddMenuItem.Tag = hoverTab;
            }
            else
            {
                
                TabManager_RenameMenuItem.Tag = null;
                TabManager_RemoveMenuItem.Tag = null;
                TabManager_AddMenuItem.Tag = null;
                e.Cancel = true;
            }
        }

        #endregion

    }
}
