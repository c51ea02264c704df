/*
 * Configures chart toolbars, context menus and background workers, then resumes layout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace IxriLia.Dialogs
{

    public partial class TradingLogForm : Form
    {

        /// <summary>
        /// Timeframe items keep their minutes in Tag, e.g. H4 is "240".
        /// </summary>
        private void InitializeComponentPart6()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TradingLogForm));
            TimeFrame_H4_Button.CheckOnClick = true;
            TimeFrame_H4_Button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            TimeFrame_H4_Button.Image = ((Image)(resources.GetObject("TimeFrame_H4_Button.Image")));
            TimeFrame_H4_Button.ImageTransparentColor = Color.Magenta;
            TimeFrame_H4_Button.Name = "TimeFrame_H4_Button";
            TimeFrame_H4_Button.RadioButtonGroupId = 0;
            TimeFrame_H4_Button.Size = new Size(26, 22);
            TimeFrame_H4_Button.Tag = "240";
            TimeFrame_H4_Button.Text = "H4";
            TimeFrame_D1_Button.CheckedColor1 = SystemColors.ButtonHighlight;
            TimeFrame_D1_Button.CheckedColor2 = SystemColors.ButtonHighlight;
            TimeFrame_D1_Button.CheckOnClick = true;
            TimeFrame_D1_Button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            TimeFrame_D1_Button.Image = ((Image)(resources.GetObject("TimeFrame_D1_Button.Image")));
            TimeFrame_D1_Button.ImageTransparentColor = Color.Magenta;
            TimeFrame_D1_Button.Name = "TimeFrame_D1_Button";
            TimeFrame_D1_Button.RadioButtonGroupId = 0;
            TimeFrame_D1_Button.Size = new Size(25, 22);
            TimeFrame_D1_Button.Tag = "1440";
            TimeFrame_D1_Button.Text = "D1";
            GraphTypeToolStrip.Items.AddRange(new ToolStripItem[] { GraphType_Bar_toolStripRadioButton, GraphType_Candle_toolStripRadioButton, GraphType_Line_toolStripRadioButton });
            GraphTypeToolStrip.Location = new Point(484, 0);
            GraphTypeToolStrip.Name = "GraphTypeToolStrip";
            GraphTypeToolStrip.Selected = 0;
            GraphTypeToolStrip.Size = new Size(81, 25);
            GraphTypeToolStrip.TabIndex = 25;
            GraphTypeToolStrip.Text = "GraphTypeToolStrip";
            GraphType_Bar_toolStripRadioButton.Checked = true;
            GraphType_Bar_toolStripRadioButton.CheckedColor1 = SystemColors.ButtonHighlight;
            GraphType_Bar_toolStripRadioButton.CheckedColor2 = SystemColors.ButtonHighlight;
            GraphType_Bar_toolStripRadioButton.CheckOnClick = true;
            GraphType_Bar_toolStripRadioButton.CheckState = CheckState.Checked;
            GraphType_Bar_toolStripRadioButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            GraphType_Bar_toolStripRadioButton.Image = Properties.Resources.bar_icon_16;
            GraphType_Bar_toolStripRadioButton.ImageTransparentColor = Color.Magenta;
            GraphType_Bar_toolStripRadioButton.Name = "GraphType_Bar_toolStripRadioButton";
            GraphType_Bar_toolStripRadioButton.RadioButtonGroupId = 0;
            GraphType_Bar_toolStripRadioButton.Size = new Size(23, 22);
            GraphType_Bar_toolStripRadioButton.Tag = "0";
            GraphType_Bar_toolStripRadioButton.Text = "График Бар";
            GraphType_Candle_toolStripRadioButton.CheckedColor1 = SystemColors.ButtonHighlight;
            GraphType_Candle_toolStripRadioButton.CheckedColor2 = SystemColors.ButtonHighlight;
            GraphType_Candle_toolStripRadioButton.CheckOnClick = true;
            GraphType_Candle_toolStripRadioButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            GraphType_Candle_toolStripRadioButton.Image = Properties.Resources.candle_icon_16;
            GraphType_Candle_toolStripRadioButton.ImageTransparentColor = Color.Magenta;
            GraphType_Candle_toolStripRadioButton.Name = "GraphType_Candle_toolStripRadioButton";
            GraphType_Candle_toolStripRadioButton.RadioButtonGroupId = 0;
            GraphType_Candle_toolStripRadioButton.Size = new Size(23, 22);
            GraphType_Candle_toolStripRadioButton.Tag = "1";
            GraphType_Candle_toolStripRadioButton.Text = "Японские свечи";
            GraphType_Line_toolStripRadioButton.CheckedColor1 = SystemColors.ButtonHighlight;
            GraphType_Line_toolStripRadioButton.CheckedColor2 = SystemColors.ButtonHighlight;
            GraphType_Line_toolStripRadioButton.CheckOnClick = true;
            GraphType_Line_toolStripRadioButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            GraphType_Line_toolStripRadioButton.Image = Properties.Resources.line_icon_16;
            GraphType_Line_toolStripRadioButton.ImageTransparentColor = Color.Magenta;
            GraphType_Line_toolStripRadioButton.Name = "GraphType_Line_toolStripRadioButton";
            GraphType_Line_toolStripRadioButton.RadioButtonGroupId = 0;
            GraphType_Line_toolStripRadioButton.Size = new Size(23, 22);
            GraphType_Line_toolStripRadioButton.Tag = "2";
            GraphType_Line_toolStripRadioButton.Text = "Линии";
            ShowVolumeToolStrip.Items.AddRange(new ToolStripItem[] { ShowVolumeToolStripButton, ShowPSizeGraphToolStripButton });
            ShowVolumeToolStrip.Location = new Point(565, 0);
            ShowVolumeToolStrip.Name = "ShowVolumeToolStrip";
            ShowVolumeToolStrip.Size = new Size(60, 25);
            ShowVolumeToolStrip.TabIndex = 28;
            ShowVolumeToolStrip.Text = "toolStrip4";
            ShowVolumeToolStripButton.CheckOnClick = true;
            ShowVolumeToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ShowVolumeToolStripButton.Image = Properties.Resources.chart_volume_16;
            ShowVolumeToolStripButton.ImageTransparentColor = Color.Magenta;
            ShowVolumeToolStripButton.Name = "ShowVolumeToolStripButton";
            ShowVolumeToolStripButton.Size = new Size(23, 22);
            ShowVolumeToolStripButton.Text = "Объемы";
            ShowPSizeGraphToolStripButton.CheckOnClick = true;
            ShowPSizeGraphToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ShowPSizeGraphToolStripButton.Image = Properties.Resources.chart_trades_16;
            ShowPSizeGraphToolStripButton.ImageTransparentColor = Color.Magenta;
            ShowPSizeGraphToolStripButton.Margin = new Padding(2, 1, 0, 2);
            ShowPSizeGraphToolStripButton.Name = "ShowPSizeGraphToolStripButton";
            ShowPSizeGraphToolStripButton.Size = new Size(23, 22);
            ShowPSizeGraphToolStripButton.Text = "Позиция";
            ResizeToolStrip.Items.AddRange(new ToolStripItem[] { ZoomAll_ToolStripButton, ZoomIn_ToolStripButton, ZoomOut_ToolStripButton });
            ResizeToolStrip.Location = new Point(625, 0);
            ResizeToolStrip.Name = "ResizeToolStrip";
            ResizeToolStrip.Size = new Size(81, 25);
            ResizeToolStrip.TabIndex = 26;
            ResizeToolStrip.Text = "ResizeToolStrip";
            ZoomAll_ToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ZoomAll_ToolStripButton.Image = Properties.Resources.zoom_all;
            ZoomAll_ToolStripButton.ImageTransparentColor = Color.Magenta;
            ZoomAll_ToolStripButton.Name = "ZoomAll_ToolStripButton";
            ZoomAll_ToolStripButton.Size = new Size(23, 22);
            ZoomAll_ToolStripButton.Text = "Показать всё";
            ZoomAll_ToolStripButton.Click += new EventHandler(ZoomAll_ToolStripButton_Click);
            ZoomIn_ToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ZoomIn_ToolStripButton.Image = Properties.Resources.zoom_in;
            ZoomIn_ToolStripButton.ImageTransparentColor = Color.Magenta;
            ZoomIn_ToolStripButton.Name = "ZoomIn_ToolStripButton";
            ZoomIn_ToolStripButton.Size = new Size(23, 22);
            ZoomIn_ToolStripButton.Text = "Увеличить";
            ZoomIn_ToolStripButton.Click += new EventHandler(ZoomIn_ToolStripButton_Click);
            ZoomOut_ToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ZoomOut_ToolStripButton.Image = Properties.Resources.zoom_out;
            ZoomOut_ToolStripButton.ImageTransparentColor = Color.Magenta;
            ZoomOut_ToolStripButton.Name = "ZoomOut_ToolStripButton";
            ZoomOut_ToolStripButton.Size = new Size(23, 22);
            ZoomOut_ToolStripButton.Text = "Уменьшить";
            ZoomOut_ToolStripButton.Click += new EventHandler(ZoomOut_ToolStripButton_Click);
            ToolsToolStrip.Items.AddRange(new ToolStripItem[] { CrossHair_toolStripButton });
            ToolsToolStrip.Location = new Point(706, 0);
            ToolsToolStrip.Name = "ToolsToolStrip";
            ToolsToolStrip.Size = new Size(35, 25);
            ToolsToolStrip.TabIndex = 27;
            ToolsToolStrip.Text = "toolStrip3";
            CrossHair_toolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            CrossHair_toolStripButton.Image = Properties.Resources.crosshair;
            CrossHair_toolStripButton.ImageTransparentColor = Color.Magenta;
            CrossHair_toolStripButton.Name = "CrossHair_toolStripButton";
            CrossHair_toolStripButton.Size = new Size(23, 22);
            CrossHair_toolStripButton.Text = "Перекрестие";
            CrossHair_toolStripButton.Click += new EventHandler(CrossHair_toolStripButton_Click);
            TradesContextMenuStrip.Items.AddRange(new ToolStripItem[]
            {
            UseTradeToolStripMenuItem,
            NotUseToolStripMenuItem,
            toolStripSeparator1,
            AddTradeToolStripMenuItem,
            AddBasedOnSelectedToolStripMenuItem,
            EditToolStripMenuItem,
            DeleteTradeToolStripMenuItem,
            TradesToolStripSeparator1,
            TradesExportStripMenuItem,
            TradesClipboardStripMenuItem
            });
            TradesContextMenuStrip.Name = "DGVContextMenuStrip";
            TradesContextMenuStrip.Size = new Size(251, 192);
            UseTradeToolStripMenuItem.Image = Properties.Resources.tick_16;
            UseTradeToolStripMenuItem.Name = "UseTradeToolStripMenuItem";
            UseTradeToolStripMenuItem.Size = new Size(250, 22);
            UseTradeToolStripMenuItem.Text = "Использовать в расчете";
            UseTradeToolStripMenuItem.Visible = false;
            UseTradeToolStripMenuItem.Click += new EventHandler(UseTradeToolStripMenuItem_Click);
            NotUseToolStripMenuItem.Image = Properties.Resources.block_16;
            NotUseToolStripMenuItem.Name = "NotUseToolStripMenuItem";
            NotUseToolStripMenuItem.Size = new Size(250, 22);
            NotUseToolStripMenuItem.Text = "Не использовать в расчете";
            NotUseToolStripMenuItem.Visible = false;
            NotUseToolStripMenuItem.Click += new EventHandler(NotUseToolStripMenuItem_Click);
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(247, 6);
            AddTradeToolStripMenuItem.Image = Properties.Resources.plus_16;
            AddTradeToolStripMenuItem.Name = "AddTradeToolStripMenuItem";
            AddTradeToolStripMenuItem.Size = new Size(250, 22);
            AddTradeToolStripMenuItem.Text = "Добавить сделку";
            AddTradeToolStripMenuItem.Click += new EventHandler(AddTradeToolStripMenuItem_Click);
            AddBasedOnSelectedToolStripMenuItem.Image = Properties.Resources.plus_16;
            AddBasedOnSelectedToolStripMenuItem.Name = "AddBasedOnSelectedToolStripMenuItem";
            AddBasedOnSelectedToolStripMenuItem.Size = new Size(250, 22);
            AddBasedOnSelectedToolStripMenuItem.Text = "Добавить на основе выбранной";
            AddBasedOnSelectedToolStripMenuItem.Click += new EventHandler(AddBasedOnSelectedToolStripMenuItem_Click);
            EditToolStripMenuItem.Image = Properties.Resources.pencil_16;
            EditToolStripMenuItem.Name = "EditToolStripMenuItem";
            EditToolStripMenuItem.Size = new Size(250, 22);
            EditToolStripMenuItem.Text = "Редактировать";
            EditToolStripMenuItem.Click += new EventHandler(EditToolStripMenuItem_Click);
            DeleteTradeToolStripMenuItem.Image = Properties.Resources.close_all_red_16;
            DeleteTradeToolStripMenuItem.Name = "DeleteTradeToolStripMenuItem";
            DeleteTradeToolStripMenuItem.Size = new Size(250, 22);
            DeleteTradeToolStripMenuItem.Text = "Удалить";
            DeleteTradeToolStripMenuItem.Click += new EventHandler(DeleteTradeToolStripMenuItem_Click);
            TradesToolStripSeparator1.Name = "TradesToolStripSeparator1";
            TradesToolStripSeparator1.Size = new Size(247, 6);
            TradesExportStripMenuItem.Image = Properties.Resources.document_excel_csv;
            TradesExportStripMenuItem.Name = "TradesExportStripMenuItem";
            TradesExportStripMenuItem.Size = new Size(250, 22);
            TradesExportStripMenuItem.Text = "Экспорт таблицы";
            TradesExportStripMenuItem.Click += new EventHandler(TradesExportStripMenuItem_Click);
            TradesClipboardStripMenuItem.Image = Properties.Resources.clipboard_sign;
            TradesClipboardStripMenuItem.Name = "TradesClipboardStripMenuItem";
            TradesClipboardStripMenuItem.Size = new Size(250, 22);
            TradesClipboardStripMenuItem.Text = "Копировать в буфер обмена";
            TradesClipboardStripMenuItem.Click += new EventHandler(TradesClipboardStripMenuItem_Click);
            SaveFileDialog.DefaultExt = "csv";
            SaveFileDialog.Filter = "CSV|*.csv";
            SaveFileDialog.Title = "Экпорт таблицы";
            OpenTradesFileDialog.Filter = "CSV|*.csv|Все файлы|*.*";
            OpenTradesFileDialog.Title = "Импорт сделок";
            ImportBackgroundWorker.WorkerReportsProgress = true;
            ImportBackgroundWorker.WorkerSupportsCancellation = true;
            ImportBackgroundWorker.DoWork += new DoWorkEventHandler(ImportBackgroundWorker_DoWork);
            ImportBackgroundWorker.ProgressChanged += new ProgressChangedEventHandler(ImportBackgroundWorker_ProgressChanged);
            ImportBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ImportBackgroundWorker_RunWorkerCompleted);
            DGVContextMenu.Items.AddRange(new ToolStripItem[]
            {
            ExportDGVContextMenu,
            ClipboardDGVContextMenu
            });
            DGVContextMenu.Name = "DGVContextMenuStrip";
            DGVContextMenu.Size = new Size(232, 48);
            ExportDGVContextMenu.Image = Properties.Resources.document_excel_csv;
            ExportDGVContextMenu.Name = "ExportDGVContextMenu";
            ExportDGVContextMenu.Size = new Size(231, 22);
            ExportDGVContextMenu.Text = "Экспорт таблицы";
            ExportDGVContextMenu.Click += new EventHandler(ExportDGVContextMenu_Click);
            ClipboardDGVContextMenu.Image = Properties.Resources.clipboard_sign;
            ClipboardDGVContextMenu.Name = "ClipboardDGVContextMenu";
            ClipboardDGVContextMenu.Size = new Size(231, 22);
            ClipboardDGVContextMenu.Text = "Копировать в буфер обмена";
            ClipboardDGVContextMenu.Click += new EventHandler(ClipboardDGVContextMenu_Click);
            ChangeTimeframeBackgroundWorker.WorkerSupportsCancellation = true;
            ChangeTimeframeBackgroundWorker.DoWork += new DoWorkEventHandler(ChangeTimeframeBackgroundWorker_DoWork);
            ChangeTimeframeBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ChangeTimeframeBackgroundWorker_RunWorkerCompleted);
            LoadingAnimationTimer.Interval = 40;
            LoadingAnimationTimer.Tick += new EventHandler(LoadingAnimationTimer_Tick);
            // 
            // EditIndicatorContextMenu
            // 
            EditIndicatorContextMenu.Items.AddRange(new ToolStripItem[] {
            EditIndToolStripMenuItem,
            toolStripSeparator2,
            DeleteIndToolStripMenuItem});
            EditIndicatorContextMenu.Name = "EditIndicatorContextMenu";
            EditIndicatorContextMenu.Size = new Size(194, 54);
            // 
            // EditIndToolStripMenuItem
            // 
            EditIndToolStripMenuItem.Image = Properties.Resources.pencil_16;
            EditIndToolStripMenuItem.Name = "EditIndToolStripMenuItem";
            EditIndToolStripMenuItem.Size = new Size(193, 22);
            EditIndToolStripMenuItem.Text = "Настроить индикатор";
            EditIndToolStripMenuItem.Click += new EventHandler(EditIndicator_MenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(190, 6);
            // 
            // DeleteIndToolStripMenuItem
            // 
            DeleteIndToolStripMenuItem.Image = Properties.Resources.close_all_red_16;
            DeleteIndToolStripMenuItem.Name = "DeleteIndToolStripMenuItem";
            DeleteIndToolStripMenuItem.Size = new Size(193, 22);
            DeleteIndToolStripMenuItem.Text = "Удалить индикатор";
            DeleteIndToolStripMenuItem.Click += new EventHandler(DeleteIndicator_MenuItem_Click);
            // 
            // THistoryGraphContextMenu
            // 
            THistoryGraphContextMenu.Items.AddRange(new ToolStripItem[] {
            THCM_Indicators_ToolStripMenuItem,
            toolStripSeparator8,
            THCM_PriceType_ToolStripMenuItem,
            toolStripSeparator9,
            THCM_ShowVolume_ToolStripMenuItem,
            THCM_ShowTrades_ToolStripMenuItem,
            toolStripSeparator4,
            THCM_TF_ToolStripMenuItem,
            THCM_Refresh_toolStripMenuItem,
            toolStripSeparator5,
            THCM_ZoomIn_ToolStripMenuItem,
            THCM_ZoomOut_ToolStripMenuItem,
            THCM_ZoomAll_ToolStripMenuItem,
            toolStripSeparator6,
            THCM_SaveImage_toolStripMenuItem,
            THCM_CopyToClipboard_toolStripMenuItem,
            THCM_PrintPreview_ToolStripMenuItem,
            THCM_Print_ToolStripMenuItem,
            toolStripSeparator7,
            THCM_Config_ToolStripMenuItem});
            THistoryGraphContextMenu.Name = "THistoryGraphContextMenu";
            THistoryGraphContextMenu.Size = new Size(234, 348);
            // 
            // THCM_Indicators_ToolStripMenuItem
            // 
            THCM_Indicators_ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            THCM_AddIndicator_ToolStripMenuItem,
            THCM_EditIndicator_ToolStripMenuItem,
            toolStripSeparator10,
            THCM_DeleteIndicator_ToolStripMenuItem});
            THCM_Indicators_ToolStripMenuItem.Image = Properties.Resources.chart_line2_16;
            THCM_Indicators_ToolStripMenuItem.Name = "THCM_Indicators_ToolStripMenuItem";
            THCM_Indicators_ToolStripMenuItem.Size = new Size(233, 22);
            THCM_Indicators_ToolStripMenuItem.Text = "Индикаторы";
            // 
            // THCM_AddIndicator_ToolStripMenuItem
            // 
            THCM_AddIndicator_ToolStripMenuItem.Image = Properties.Resources.plus_16;
            THCM_AddIndicator_ToolStripMenuItem.Name = "THCM_AddIndicator_ToolStripMenuItem";
            THCM_AddIndicator_ToolStripMenuItem.Size = new Size(193, 22);
            THCM_AddIndicator_ToolStripMenuItem.Text = "Добавить индикатор";
            // 
            // THCM_EditIndicator_ToolStripMenuItem
            // 
            THCM_EditIndicator_ToolStripMenuItem.Image = Properties.Resources.pencil_16;
            THCM_EditIndicator_ToolStripMenuItem.Name = "THCM_EditIndicator_ToolStripMenuItem";
            THCM_EditIndicator_ToolStripMenuItem.Size = new Size(193, 22);
            THCM_EditIndicator_ToolStripMenuItem.Text = "Настроить индикатор";
            // 
            // toolStripSeparator10
            // 
            toolStripSeparator10.Name = "toolStripSeparator10";
            toolStripSeparator10.Size = new Size(190, 6);
            // 
            // THCM_DeleteIndicator_ToolStripMenuItem
            // 
            THCM_DeleteIndicator_ToolStripMenuItem.Image = Properties.Resources.close_all_red_16;
            THCM_DeleteIndicator_ToolStripMenuItem.Name = "THCM_DeleteIndicator_ToolStripMenuItem";
            THCM_DeleteIndicator_ToolStripMenuItem.Size = new Size(193, 22);
            THCM_DeleteIndicator_ToolStripMenuItem.Text = "Удалить индикатор";
            // 
            // toolStripSeparator8
            // 
            toolStripSeparator8.Name = "toolStripSeparator8";
            toolStripSeparator8.Size = new Size(230, 6);
            // 
            // THCM_PriceType_ToolStripMenuItem
            // 
            THCM_PriceType_ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            THCM_PT_Bars_ToolStripMenuItem,
            THCM_PT_JCandles_ToolStripMenuItem,
            THCM_PT_Line_ToolStripMenuItem});
            THCM_PriceType_ToolStripMenuItem.Name = "THCM_PriceType_ToolStripMenuItem";
            THCM_PriceType_ToolStripMenuItem.Size = new Size(233, 22);
            THCM_PriceType_ToolStripMenuItem.Text = "График цены";
            // 
            // THCM_PT_Bars_ToolStripMenuItem
            // 
            THCM_PT_Bars_ToolStripMenuItem.Image = Properties.Resources.bar_icon_16;
            THCM_PT_Bars_ToolStripMenuItem.Name = "THCM_PT_Bars_ToolStripMenuItem";
            THCM_PT_Bars_ToolStripMenuItem.Size = new Size(162, 22);
            THCM_PT_Bars_ToolStripMenuItem.Tag = "0";
            THCM_PT_Bars_ToolStripMenuItem.Text = "Бары";
            THCM_PT_Bars_ToolStripMenuItem.Click += new EventHandler(THCM_SetPriceType_ToolStripMenuItem_Click);
            // 
            // THCM_PT_JCandles_ToolStripMenuItem
            // 
            THCM_PT_JCandles_ToolStripMenuItem.Image = Properties.Resources.candle_icon_16;
            THCM_PT_JCandles_ToolStripMenuItem.Name = "THCM_PT_JCandles_ToolStripMenuItem";
            THCM_PT_JCandles_ToolStripMenuItem.Size = new Size(162, 22);
            THCM_PT_JCandles_ToolStripMenuItem.Tag = "1";
            THCM_PT_JCandles_ToolStripMenuItem.Text = "Японские свечи";
            THCM_PT_JCandles_ToolStripMenuItem.Click += new EventHandler(THCM_SetPriceType_ToolStripMenuItem_Click);
            // 
            // THCM_PT_Line_ToolStripMenuItem
            // 
            THCM_PT_Line_ToolStripMenuItem.Image = Properties.Resources.line_icon_16;
            THCM_PT_Line_ToolStripMenuItem.Name = "THCM_PT_Line_ToolStripMenuItem";
            THCM_PT_Line_ToolStripMenuItem.Size = new Size(162, 22);
            THCM_PT_Line_ToolStripMenuItem.Tag = "2";
            THCM_PT_Line_ToolStripMenuItem.Text = "Линии";
            THCM_PT_Line_ToolStripMenuItem.Click += new EventHandler(THCM_SetPriceType_ToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            toolStripSeparator9.Name = "toolStripSeparator9";
            toolStripSeparator9.Size = new Size(230, 6);
            // 
            // THCM_ShowVolume_ToolStripMenuItem
            // 
            THCM_ShowVolume_ToolStripMenuItem.Image = Properties.Resources.chart_volume_16;
            THCM_ShowVolume_ToolStripMenuItem.Name = "THCM_ShowVolume_ToolStripMenuItem";
            THCM_ShowVolume_ToolStripMenuItem.Size = new Size(233, 22);
            THCM_ShowVolume_ToolStripMenuItem.Text = "Объемы";
            THCM_ShowVolume_ToolStripMenuItem.Click += new EventHandler(THCM_ShowVolume_ToolStripMenuItem_Click);
            // 
            // THCM_ShowTrades_ToolStripMenuItem
            // 
            THCM_ShowTrades_ToolStripMenuItem.Image = Properties.Resources.chart_trades_16;
            THCM_ShowTrades_ToolStripMenuItem.Name = "THCM_ShowTrades_ToolStripMenuItem";
            THCM_ShowTrades_ToolStripMenuItem.Size = new Size(233, 22);
            THCM_ShowTrades_ToolStripMenuItem.Text = "Позиции";
            THCM_ShowTrades_ToolStripMenuItem.Click += new EventHandler(THCM_ShowTrades_ToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new Size(230, 6);
            // 
            // THCM_TF_ToolStripMenuItem
            // 
            THCM_TF_ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            CM_TF_M1_toolStripMenuItem,
            CM_TF_M5_toolStripMenuItem,
            CM_TF_M10_toolStripMenuItem,
            CM_TF_M15_toolStripMenuItem,
            CM_TF_M30_toolStripMenuItem,
            CM_TF_H1_toolStripMenuItem,
            CM_TF_H2_toolStripMenuItem,
            CM_TF_H4_toolStripMenuItem,
            CM_TF_D1_toolStripMenuItem});
            THCM_TF_ToolStripMenuItem.Name = "THCM_TF_ToolStripMenuItem";
            THCM_TF_ToolStripMenuItem.Size = new Size(233, 22);
            THCM_TF_ToolStripMenuItem.Text = "Таймфрейм";
            // 
            // CM_TF_M1_toolStripMenuItem
            // 
            CM_TF_M1_toolStripMenuItem.Image = Properties.Resources.m1_16;
            CM_TF_M1_toolStripMenuItem.Name = "CM_TF_M1_toolStripMenuItem";
            CM_TF_M1_toolStripMenuItem.Size = new Size(123, 22);
            CM_TF_M1_toolStripMenuItem.Tag = "1";
            CM_TF_M1_toolStripMenuItem.Text = "1 минута";
            CM_TF_M1_toolStripMenuItem.Click += new EventHandler(THCM_SetTimeframe_ToolStripMenuItem_Click);
            // 
            // CM_TF_M5_toolStripMenuItem
            // 
            CM_TF_M5_toolStripMenuItem.Image = Properties.Resources.m5_16;
            CM_TF_M5_toolStripMenuItem.Name = "CM_TF_M5_toolStripMenuItem";
            CM_TF_M5_toolStripMenuItem.Size = new Size(123, 22);
            CM_TF_M5_toolStripMenuItem.Tag = "5";
            CM_TF_M5_toolStripMenuItem.Text = "5 минут";
            CM_TF_M5_toolStripMenuItem.Click += new EventHandler(THCM_SetTimeframe_ToolStripMenuItem_Click);
            // 
            // CM_TF_M10_toolStripMenuItem
            // 
            CM_TF_M10_toolStripMenuItem.Image = Properties.Resources.m10_16;
            CM_TF_M10_toolStripMenuItem.Name = "CM_TF_M10_toolStripMenuItem";
            CM_TF_M10_toolStripMenuItem.Size = new Size(123, 22);
            CM_TF_M10_toolStripMenuItem.Tag = "10";
            CM_TF_M10_toolStripMenuItem.Text = "10 минут";
            CM_TF_M10_toolStripMenuItem.Click += new EventHandler(THCM_SetTimeframe_ToolStripMenuItem_Click);
            // 
            // CM_TF_M15_toolStripMenuItem
            // 
            CM_TF_M15_toolStripMenuItem.Image = Properties.Resources.m15_16;
            CM_TF_M15_toolStripMenuItem.Name = "CM_TF_M15_toolStripMenuItem";
            CM_TF_M15_toolStripMenuItem.Size = new Size(123, 22);
            CM_TF_M15_toolStripMenuItem.Tag = "15";
            CM_TF_M15_toolStripMenuItem.Text = "15 минут";
            CM_TF_M15_toolStripMenuItem.Click += new EventHandler(THCM_SetTimeframe_ToolStripMenuItem_Click);
            // 
            // CM_TF_M30_toolStripMenuItem
            // 
            CM_TF_M30_toolStripMenuItem.Image = Properties.Resources.m30_16;
            CM_TF_M30_toolStripMenuItem.Name = "CM_TF_M30_toolStripMenuItem";
            CM_TF_M30_toolStripMenuItem.Size = new Size(123, 22);
            CM_TF_M30_toolStripMenuItem.Tag = "30";
            CM_TF_M30_toolStripMenuItem.Text = "30 минут";
            CM_TF_M30_toolStripMenuItem.Click += new EventHandler(THCM_SetTimeframe_ToolStripMenuItem_Click);
            // 
            // CM_TF_H1_toolStripMenuItem
            // 
            CM_TF_H1_toolStripMenuItem.Image = Properties.Resources.h1_16;
            CM_TF_H1_toolStripMenuItem.Name = "CM_TF_H1_toolStripMenuItem";
            CM_TF_H1_toolStripMenuItem.Size = new Size(123, 22);
            CM_TF_H1_toolStripMenuItem.Tag = "60";
            CM_TF_H1_toolStripMenuItem.Text = "1 час";
            CM_TF_H1_toolStripMenuItem.Click += new EventHandler(THCM_SetTimeframe_ToolStripMenuItem_Click);
            // 
            // CM_TF_H2_toolStripMenuItem
            // 
            CM_TF_H2_toolStripMenuItem.Image = Properties.Resources.h2_16;
            CM_TF_H2_toolStripMenuItem.Name = "CM_TF_H2_toolStripMenuItem";
            CM_TF_H2_toolStripMenuItem.Size = new Size(123, 22);
            CM_TF_H2_toolStripMenuItem.Tag = "120";
            CM_TF_H2_toolStripMenuItem.Text = "2 часа";
            CM_TF_H2_toolStripMenuItem.Click += new EventHandler(THCM_SetTimeframe_ToolStripMenuItem_Click);
            // 
            // CM_TF_H4_toolStripMenuItem
            // 
            CM_TF_H4_toolStripMenuItem.Image = Properties.Resources.h4_16;
            CM_TF_H4_toolStripMenuItem.Name = "CM_TF_H4_toolStripMenuItem";
            CM_TF_H4_toolStripMenuItem.Size = new Size(123, 22);
            CM_TF_H4_toolStripMenuItem.Tag = "240";
            CM_TF_H4_toolStripMenuItem.Text = "4 часа";
            CM_TF_H4_toolStripMenuItem.Click += new EventHandler(THCM_SetTimeframe_ToolStripMenuItem_Click);
            // 
            // CM_TF_D1_toolStripMenuItem
            // 
            CM_TF_D1_toolStripMenuItem.Image = Properties.Resources.d1_16;
            CM_TF_D1_toolStripMenuItem.Name = "CM_TF_D1_toolStripMenuItem";
            CM_TF_D1_toolStripMenuItem.Size = new Size(123, 22);
            CM_TF_D1_toolStripMenuItem.Tag = "1440";
            CM_TF_D1_toolStripMenuItem.Text = "1 день";
            CM_TF_D1_toolStripMenuItem.Click += new EventHandler(THCM_SetTimeframe_ToolStripMenuItem_Click);
            // 
            // THCM_Refresh_toolStripMenuItem
            // 
            THCM_Refresh_toolStripMenuItem.Image = Properties.Resources.refresh_16;
            THCM_Refresh_toolStripMenuItem.Name = "THCM_Refresh_toolStripMenuItem";
            THCM_Refresh_toolStripMenuItem.Size = new Size(233, 22);
            THCM_Refresh_toolStripMenuItem.Text = "Обновить";
            THCM_Refresh_toolStripMenuItem.Click += new EventHandler(THCM_Refresh_toolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new Size(230, 6);
            // 
            // THCM_ZoomIn_ToolStripMenuItem
            // 
            THCM_ZoomIn_ToolStripMenuItem.Image = Properties.Resources.zoom_in;
            THCM_ZoomIn_ToolStripMenuItem.Name = "THCM_ZoomIn_ToolStripMenuItem";
            THCM_ZoomIn_ToolStripMenuItem.Size = new Size(233, 22);
            THCM_ZoomIn_ToolStripMenuItem.Text = "Увеличение";
            THCM_ZoomIn_ToolStripMenuItem.Click += new EventHandler(ZoomIn_ToolStripButton_Click);
            // 
            // THCM_ZoomOut_ToolStripMenuItem
            // 
            THCM_ZoomOut_ToolStripMenuItem.Image = Properties.Resources.zoom_out;
            THCM_ZoomOut_ToolStripMenuItem.Name = "THCM_ZoomOut_ToolStripMenuItem";
            THCM_ZoomOut_ToolStripMenuItem.Size = new Size(233, 22);
            THCM_ZoomOut_ToolStripMenuItem.Text = "Уменьшение";
            THCM_ZoomOut_ToolStripMenuItem.Click += new EventHandler(ZoomOut_ToolStripButton_Click);
            // 
            // THCM_ZoomAll_ToolStripMenuItem
            // 
            THCM_ZoomAll_ToolStripMenuItem.Image = Properties.Resources.zoom_all;
            THCM_ZoomAll_ToolStripMenuItem.Name = "THCM_ZoomAll_ToolStripMenuItem";
            THCM_ZoomAll_ToolStripMenuItem.Size = new Size(233, 22);
            THCM_ZoomAll_ToolStripMenuItem.Text = "Показать всё";
            THCM_ZoomAll_ToolStripMenuItem.Click += new EventHandler(ZoomAll_ToolStripButton_Click);
            // 
            // toolStripSeparator6
            // 
            toolStripSeparator6.Name = "toolStripSeparator6";
            toolStripSeparator6.Size = new Size(230, 6);
            // 
            // THCM_SaveImage_toolStripMenuItem
            // 
            THCM_SaveImage_toolStripMenuItem.Image = Properties.Resources.picture_save_16;
            THCM_SaveImage_toolStripMenuItem.Name = "THCM_SaveImage_toolStripMenuItem";
            THCM_SaveImage_toolStripMenuItem.Size = new Size(233, 22);
            THCM_SaveImage_toolStripMenuItem.Text = "Сохранить как рисунок";
            THCM_SaveImage_toolStripMenuItem.Click += new EventHandler(THCM_SaveImage_toolStripMenuItem_Click);
            // 
            // THCM_CopyToClipboard_toolStripMenuItem
            // 
            THCM_CopyToClipboard_toolStripMenuItem.Image = Properties.Resources.clipboard_sign;
            THCM_CopyToClipboard_toolStripMenuItem.Name = "THCM_CopyToClipboard_toolStripMenuItem";
            THCM_CopyToClipboard_toolStripMenuItem.Size = new Size(233, 22);
            THCM_CopyToClipboard_toolStripMenuItem.Text = "Копировать в буфер обмена";
            THCM_CopyToClipboard_toolStripMenuItem.Click += new EventHandler(THCM_CopyToClipboard_toolStripMenuItem_Click);
            // 
            // THCM_PrintPreview_ToolStripMenuItem
            // 
            THCM_PrintPreview_ToolStripMenuItem.Image = Properties.Resources.preview_16;
            THCM_PrintPreview_ToolStripMenuItem.Name = "THCM_PrintPreview_ToolStripMenuItem";
            THCM_PrintPreview_ToolStripMenuItem.Size = new Size(233, 22);
            THCM_PrintPreview_ToolStripMenuItem.Text = "Предварительный просмотр";
            THCM_PrintPreview_ToolStripMenuItem.Click += new EventHandler(THCM_PrintPreview_ToolStripMenuItem_Click);
            // 
            // THCM_Print_ToolStripMenuItem
            // 
            THCM_Print_ToolStripMenuItem.Image = Properties.Resources.print_16;
            THCM_Print_ToolStripMenuItem.Name = "THCM_Print_ToolStripMenuItem";
            THCM_Print_ToolStripMenuItem.Size = new Size(233, 22);
            THCM_Print_ToolStripMenuItem.Text = "Печать";
            THCM_Print_ToolStripMenuItem.Click += new EventHandler(THCM_Print_ToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            toolStripSeparator7.Name = "toolStripSeparator7";
            toolStripSeparator7.Size = new Size(230, 6);
            // 
            // THCM_Config_ToolStripMenuItem
            // 
            THCM_Config_ToolStripMenuItem.Image = Properties.Resources.button_settings_16;
            THCM_Config_ToolStripMenuItem.Name = "THCM_Config_ToolStripMenuItem";
            THCM_Config_ToolStripMenuItem.Size = new Size(233, 22);
            THCM_Config_ToolStripMenuItem.Text = "Параметры";
            THCM_Config_ToolStripMenuItem.Click += new EventHandler(HChartConfigToolStripButton_Click);
            ChartLoadingAnimationTimer.Interval = 40;
            ChartLoadingAnimationTimer.Tick += new EventHandler(ChartLoadingAnimationTimer_Tick);
            HistogramSettingsBS.DataSource = typeof(HistogramChartSettings);
            TOContextMenuStrip.Items.AddRange(new ToolStripItem[]
            {
            TOExportStripMenuItem,
            TOClipboardStripMenuItem
            });
            TOContextMenuStrip.Name = "DGVContextMenuStrip";
            TOContextMenuStrip.Size = new Size(232, 48);
            TOExportStripMenuItem.Image = Properties.Resources.document_excel_csv;
            TOExportStripMenuItem.Name = "TOExportStripMenuItem";
            TOExportStripMenuItem.Size = new Size(231, 22);
            TOExportStripMenuItem.Text = "Экспорт таблицы";
            TOExportStripMenuItem.Click += new EventHandler(TOExportStripMenuItem_Click);
            TOClipboardStripMenuItem.Image = Properties.Resources.clipboard_sign;
            TOClipboardStripMenuItem.Name = "TOClipboardStripMenuItem";
            TOClipboardStripMenuItem.Size = new Size(231, 22);
            TOClipboardStripMenuItem.Text = "Копировать в буфер обмена";
            TOClipboardStripMenuItem.Click += new EventHandler(TOClipboardStripMenuItem_Click);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1004, 562);
            Controls.Add(DataPanel);
            Controls.Add(TurnPanel);
            Controls.Add(FilterPanel);
            DoubleBuffered = true;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MinimumSize = new Size(850, 600);
            Name = "TradingLogForm";
            Text = "Журнал сделок";
            FormClosing += new FormClosingEventHandler(TradingLogForm_FormClosing);
            Load += new EventHandler(TradingLogForm_Load);
            TimeIntervalGroupBox.ResumeLayout(false);
            TimeIntervalGroupBox.PerformLayout();
            ((ISupportInitialize)TradeFilterBS).EndInit();
            FilterPanel.ResumeLayout(false);
            SecuritiesGroupBox.ResumeLayout(false);
            ((ISupportInitialize)SecCodeDataGridView).EndInit();
            ((ISupportInitialize)SecCodeFilterBS).EndInit();
            AllSecuritiesPanel.ResumeLayout(false);
            AllSecuritiesPanel.PerformLayout();
            AccountsGroupBox.ResumeLayout(false);
            ((ISupportInitialize)AccountsDataGridView).EndInit();
            ((ISupportInitialize)AccountFilterBS).EndInit();
            AllAccountsPanel.ResumeLayout(false);
            AllAccountsPanel.PerformLayout();
            UpdateGroupBox.ResumeLayout(false);
            TradeModeGroupBox.ResumeLayout(false);
            TradeModeGroupBox.PerformLayout();
            TurnPanel.ResumeLayout(false);
            DataPanel.ResumeLayout(false);
            TradingLogTabControl.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            panel1.ResumeLayout(false);
            ((ISupportInitialize)TradesDGV).EndInit();
            ((ISupportInitialize)dbTradeBS).EndInit();
            LoadingPanel.ResumeLayout(false);
            LoadingPanel.PerformLayout();
            ((ISupportInitialize)LoadingPictureBox).EndInit();
            flowLayoutPanel3.ResumeLayout(false);
            flowLayoutPanel3.PerformLayout();
            toolStrip3.ResumeLayout(false);
            toolStrip3.PerformLayout();
            tabPage5.ResumeLayout(false);
            splitContainer4.Panel1.ResumeLayout(false);
            splitContainer4.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer4).EndInit();
            splitContainer4.ResumeLayout(false);
            ((ISupportInitialize)OpenPositionsDGV).EndInit();
            ((ISupportInitialize)OpenPositionsBS).EndInit();
            ((ISupportInitialize)OpenPositionsTradesDGV).EndInit();
            ((ISupportInitialize)dbTradeBS2).EndInit();
            tabPage8.ResumeLayout(false);
            ((ISupportInitialize)CommissionDGV).EndInit();
            ((ISupportInitialize)dbСommissionsBS).EndInit();
            tabPage2.ResumeLayout(false);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel1.PerformLayout();
            splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)TradeOperationDGV).EndInit();
            ((ISupportInitialize)TradeOperationBS).EndInit();
            flowLayoutPanel4.ResumeLayout(false);
            flowLayoutPanel4.PerformLayout();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ((ISupportInitialize)TOTradesDGV).EndInit();
            ((ISupportInitialize)TOTradesBS).EndInit();
            tabPage3.ResumeLayout(false);
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer2).EndInit();
            splitContainer2.ResumeLayout(false);
            ((ISupportInitialize)SummaryInformationByAccount).EndInit();
            ((ISupportInitialize)SummaryInfoByAccountBS).EndInit();
            ((ISupportInitialize)SummaryInformationBySecurity).EndInit();
            ((ISupportInitialize)SummaryInfoBySecurityBS).EndInit();
            tabPage4.ResumeLayout(false);
            splitContainer3.Panel1.ResumeLayout(false);
            splitContainer3.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer3).EndInit();
            splitContainer3.ResumeLayout(false);
            ((ISupportInitialize)HistoryInfoDGV).EndInit();
            ((ISupportInitialize)HistoryInfoBS).EndInit();
            ((ISupportInitialize)HistoryInfoByDateDGV).EndInit();
            ((ISupportInitialize)HistoryInfoByDateBS).EndInit();
            tabPage7.ResumeLayout(false);
            ((ISupportInitialize)HistogramChart).EndInit();
            HistogramContextMenu.ResumeLayout(false);
            flowLayoutPanel2.ResumeLayout(false);
            flowLayoutPanel2.PerformLayout();
            HCParamsToolStrip.ResumeLayout(false);
            HCParamsToolStrip.PerformLayout();
            HCScaleToolStrip.ResumeLayout(false);
            HCScaleToolStrip.PerformLayout();
            tabPage6.ResumeLayout(false);
            ((ISupportInitialize)AccountGraph).EndInit();
            AccountGraphMenuStrip.ResumeLayout(false);
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            AGScaleToolStrip.ResumeLayout(false);
            AGScaleToolStrip.PerformLayout();
            tabPage9.ResumeLayout(false);
            ChartLoadingPanel.ResumeLayout(false);
            ChartLoadingPanel.PerformLayout();
            ((ISupportInitialize)ChartLoadingPictureBox).EndInit();
            ((ISupportInitialize)chart1).EndInit();
            HistoryGraphFlowLayoutPanel.ResumeLayout(false);
            HistoryGraphFlowLayoutPanel.PerformLayout();
            ConfigToolStrip.ResumeLayout(false);
            ConfigToolStrip.PerformLayout();
            SecSelectToolStrip.ResumeLayout(false);
            SecSelectToolStrip.PerformLayout();
            ChartIndicators_toolStrip.ResumeLayout(false);
            ChartIndicators_toolStrip.PerformLayout();
            TimeFrameToolStrip.ResumeLayout(false);
            TimeFrameToolStrip.PerformLayout();
            GraphTypeToolStrip.ResumeLayout(false);
            GraphTypeToolStrip.PerformLayout();
            ShowVolumeToolStrip.ResumeLayout(false);
            ShowVolumeToolStrip.PerformLayout();
            ResizeToolStrip.ResumeLayout(false);
            ResizeToolStrip.PerformLayout();
            ToolsToolStrip.ResumeLayout(false);
            ToolsToolStrip.PerformLayout();
            TradesContextMenuStrip.ResumeLayout(false);
            DGVContextMenu.ResumeLayout(false);
            EditIndicatorContextMenu.ResumeLayout(false);
            THistoryGraphContextMenu.ResumeLayout(false);
            ((ISupportInitialize)HistogramSettingsBS).EndInit();
            TOContextMenuStrip.ResumeLayout(false);
            ResumeLayout(false);
        }
    }

}
