/*
 * Builds the profit/loss histogram, equity and price/volume/position charts with their zoom,
 * export and timeframe controls.
 */
using System.Windows.Forms;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm : Form
    {
        private void InitializeComponentPart5()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea histogramChartArea = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend histogramLegend = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series profitSeries = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series lossSeries = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series lossLabelsSeries = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series profitLabelsSeries = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea accountChartArea = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend accountLegend = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series accountPosSeries = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series accountNegSeries = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea priceChartArea = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea volumeChartArea = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea positionChartArea = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend priceLegend = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series priceSeries = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series priceTypicalSeries = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series priceMedianSeries = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series volumeSeries = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series positionLongSeries = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series positionShortSeries = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TradingLogForm));
            // 
            // HistogramChart
            // 
            histogramChartArea.AxisX.IsStartedFromZero = false;
            histogramChartArea.AxisX.LabelAutoFitStyle = System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.LabelsAngleStep90 | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.WordWrap;
            histogramChartArea.AxisX.MajorGrid.LineColor = System.Drawing.Color.Silver;
            histogramChartArea.AxisX.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            histogramChartArea.AxisX.ScrollBar.ButtonColor = System.Drawing.Color.LemonChiffon;
            histogramChartArea.AxisX.ScrollBar.ButtonStyle = System.Windows.Forms.DataVisualization.Charting.ScrollBarButtonStyles.SmallScroll;
            histogramChartArea.AxisX2.MajorGrid.LineColor = System.Drawing.Color.Silver;
            histogramChartArea.AxisX2.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            histogramChartArea.AxisY.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            histogramChartArea.AxisY.MajorGrid.LineColor = System.Drawing.Color.Silver;
            histogramChartArea.AxisY.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            histogramChartArea.AxisY.ScrollBar.Enabled = false;
            histogramChartArea.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            histogramChartArea.AxisY2.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            histogramChartArea.AxisY2.MajorGrid.LineColor = System.Drawing.Color.Silver;
            histogramChartArea.AxisY2.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            histogramChartArea.AxisY2.ScrollBar.Enabled = false;
            histogramChartArea.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            histogramChartArea.CursorX.IsUserEnabled = true;
            histogramChartArea.CursorX.IsUserSelectionEnabled = true;
            histogramChartArea.Name = "ChartArea1";
            histogramChartArea.Position.Auto = false;
            histogramChartArea.Position.Height = 99F;
            histogramChartArea.Position.Width = 99F;
            histogramChartArea.Position.X = 1F;
            histogramChartArea.Position.Y = 1F;
            this.HistogramChart.ChartAreas.Add(histogramChartArea);
            this.HistogramChart.ContextMenuStrip = this.HistogramContextMenu;
            this.HistogramChart.Dock = System.Windows.Forms.DockStyle.Fill;
            histogramLegend.Enabled = false;
            histogramLegend.Name = "Legend1";
            this.HistogramChart.Legends.Add(histogramLegend);
            this.HistogramChart.Location = new System.Drawing.Point(0, 27);
            this.HistogramChart.Name = "HistogramChart";
            profitSeries.BorderColor = System.Drawing.Color.Black;
            profitSeries.ChartArea = "ChartArea1";
            profitSeries.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedColumn;
            profitSeries.Color = System.Drawing.Color.Green;
            profitSeries.CustomProperties = "PointWidth=0.6";
            profitSeries.IsXValueIndexed = true;
            profitSeries.LabelAngle = -90;
            profitSeries.Legend = "Legend1";
            profitSeries.Name = "Profit";
            profitSeries.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
            lossSeries.BorderColor = System.Drawing.Color.Black;
            lossSeries.ChartArea = "ChartArea1";
            lossSeries.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StackedColumn;
            lossSeries.Color = System.Drawing.Color.Red;
            lossSeries.CustomProperties = "PointWidth=0.6";
            lossSeries.IsXValueIndexed = true;
            lossSeries.LabelAngle = -90;
            lossSeries.Legend = "Legend1";
            lossSeries.Name = "Loss";
            lossSeries.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
            lossLabelsSeries.ChartArea = "ChartArea1";
            lossLabelsSeries.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
            lossLabelsSeries.CustomProperties = "EmptyPointValue=Zero, LabelStyle=Bottom";
            lossLabelsSeries.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            lossLabelsSeries.IsXValueIndexed = true;
            lossLabelsSeries.Legend = "Legend1";
            lossLabelsSeries.MarkerSize = 0;
            lossLabelsSeries.Name = "Loss_Labels";
            lossLabelsSeries.SmartLabelStyle.AllowOutsidePlotArea = System.Windows.Forms.DataVisualization.Charting.LabelOutsidePlotAreaStyle.No;
            lossLabelsSeries.SmartLabelStyle.MovingDirection = System.Windows.Forms.DataVisualization.Charting.LabelAlignmentStyles.Bottom;
            lossLabelsSeries.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
            profitLabelsSeries.ChartArea = "ChartArea1";
            profitLabelsSeries.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
            profitLabelsSeries.CustomProperties = "EmptyPointValue=Zero, LabelStyle=Top";
            profitLabelsSeries.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            profitLabelsSeries.IsXValueIndexed = true;
            profitLabelsSeries.Legend = "Legend1";
            profitLabelsSeries.MarkerSize = 0;
            profitLabelsSeries.Name = "Profit_Labels";
            profitLabelsSeries.SmartLabelStyle.AllowOutsidePlotArea = System.Windows.Forms.DataVisualization.Charting.LabelOutsidePlotAreaStyle.No;
            profitLabelsSeries.SmartLabelStyle.MovingDirection = System.Windows.Forms.DataVisualization.Charting.LabelAlignmentStyles.Top;
            profitLabelsSeries.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
            this.HistogramChart.Series.Add(profitSeries);
            this.HistogramChart.Series.Add(lossSeries);
            this.HistogramChart.Series.Add(lossLabelsSeries);
            this.HistogramChart.Series.Add(profitLabelsSeries);
            this.HistogramChart.Size = new System.Drawing.Size(748, 505);
            this.HistogramChart.TabIndex = 2;
            this.HistogramChart.Text = "HistogramChart";
            this.HistogramChart.AxisViewChanged += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ViewEventArgs>(this.HistogramChart_AxisViewChanged);
            this.HistogramChart.MouseEnter += new System.EventHandler(this.HistogramChart_MouseEnter);
            this.HistogramChart.MouseLeave += new System.EventHandler(this.HistogramChart_MouseLeave);
            // 
            // HistogramContextMenu
            // 
            this.HistogramContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HC_GraphTypeToolStripMenuItem,
            this.HC_PeriodsToolStripMenuItem,
            this.HC_LabelsToolStripMenuItem,
            this.toolStripSeparator12,
            this.HC_ZoomIn_ToolStripMenuItem,
            this.HC_ZoomOut_ToolStripMenuItem,
            this.HC_ZoomReset_ToolStripMenuItem,
            this.HC_ZoomAll_ToolStripMenuItem,
            this.toolStripSeparator11,
            this.HC_SaveImage_toolStripMenuItem,
            this.HC_CopyToClipboard_toolStripMenuItem,
            this.HC_PrintPreview_ToolStripMenuItem,
            this.HC_Print_ToolStripMenuItem});
            this.HistogramContextMenu.Name = "HistogramContextMenu";
            this.HistogramContextMenu.Size = new System.Drawing.Size(234, 258);
            // 
            // HC_GraphTypeToolStripMenuItem
            // 
            this.HC_GraphTypeToolStripMenuItem.Name = "HC_GraphTypeToolStripMenuItem";
            this.HC_GraphTypeToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.HC_GraphTypeToolStripMenuItem.Text = "График";
            // 
            // HC_PeriodsToolStripMenuItem
            // 
            this.HC_PeriodsToolStripMenuItem.Name = "HC_PeriodsToolStripMenuItem";
            this.HC_PeriodsToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.HC_PeriodsToolStripMenuItem.Text = "Период";
            // 
            // HC_LabelsToolStripMenuItem
            // 
            this.HC_LabelsToolStripMenuItem.Name = "HC_LabelsToolStripMenuItem";
            this.HC_LabelsToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.HC_LabelsToolStripMenuItem.Text = "Подписи";
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(230, 6);
            // 
            // HC_ZoomIn_ToolStripMenuItem
            // 
            this.HC_ZoomIn_ToolStripMenuItem.Image = IxriLia.Properties.Resources.zoom_in;
            this.HC_ZoomIn_ToolStripMenuItem.Name = "HC_ZoomIn_ToolStripMenuItem";
            this.HC_ZoomIn_ToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.HC_ZoomIn_ToolStripMenuItem.Text = "Увеличение";
            this.HC_ZoomIn_ToolStripMenuItem.Click += new System.EventHandler(this.HC_ZoomIn_ToolStripMenuItem_Click);
            // 
            // HC_ZoomOut_ToolStripMenuItem
            // 
            this.HC_ZoomOut_ToolStripMenuItem.Image = IxriLia.Properties.Resources.zoom_out;
            this.HC_ZoomOut_ToolStripMenuItem.Name = "HC_ZoomOut_ToolStripMenuItem";
            this.HC_ZoomOut_ToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.HC_ZoomOut_ToolStripMenuItem.Text = "Уменьшение";
            this.HC_ZoomOut_ToolStripMenuItem.Click += new System.EventHandler(this.HC_ZoomOut_ToolStripMenuItem_Click);
            // 
            // HC_ZoomReset_ToolStripMenuItem
            // 
            this.HC_ZoomReset_ToolStripMenuItem.Image = IxriLia.Properties.Resources.undo_16;
            this.HC_ZoomReset_ToolStripMenuItem.Name = "HC_ZoomReset_ToolStripMenuItem";
            this.HC_ZoomReset_ToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.HC_ZoomReset_ToolStripMenuItem.Text = "Масштаб по умолчанию";
            this.HC_ZoomReset_ToolStripMenuItem.Click += new System.EventHandler(this.HC_ZoomReset_ToolStripMenuItem_Click);
            // 
            // HC_ZoomAll_ToolStripMenuItem
            // 
            this.HC_ZoomAll_ToolStripMenuItem.Image = IxriLia.Properties.Resources.zoom_all;
            this.HC_ZoomAll_ToolStripMenuItem.Name = "HC_ZoomAll_ToolStripMenuItem";
            this.HC_ZoomAll_ToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.HC_ZoomAll_ToolStripMenuItem.Text = "Показать всё";
            this.HC_ZoomAll_ToolStripMenuItem.Click += new System.EventHandler(this.HC_ZoomAll_ToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(230, 6);
            // 
            // HC_SaveImage_toolStripMenuItem
            // 
            this.HC_SaveImage_toolStripMenuItem.Image = IxriLia.Properties.Resources.picture_save_16;
            this.HC_SaveImage_toolStripMenuItem.Name = "HC_SaveImage_toolStripMenuItem";
            this.HC_SaveImage_toolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.HC_SaveImage_toolStripMenuItem.Text = "Сохранить как рисунок";
            this.HC_SaveImage_toolStripMenuItem.Click += new System.EventHandler(this.HC_SaveImage_toolStripMenuItem_Click);
            // 
            // HC_CopyToClipboard_toolStripMenuItem
            // 
            this.HC_CopyToClipboard_toolStripMenuItem.Image = IxriLia.Properties.Resources.clipboard_sign;
            this.HC_CopyToClipboard_toolStripMenuItem.Name = "HC_CopyToClipboard_toolStripMenuItem";
            this.HC_CopyToClipboard_toolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.HC_CopyToClipboard_toolStripMenuItem.Text = "Копировать в буфер обмена";
            this.HC_CopyToClipboard_toolStripMenuItem.Click += new System.EventHandler(this.HC_CopyToClipboard_toolStripMenuItem_Click);
            // 
            // HC_PrintPreview_ToolStripMenuItem
            // 
            this.HC_PrintPreview_ToolStripMenuItem.Image = IxriLia.Properties.Resources.preview_16;
            this.HC_PrintPreview_ToolStripMenuItem.Name = "HC_PrintPreview_ToolStripMenuItem";
            this.HC_PrintPreview_ToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.HC_PrintPreview_ToolStripMenuItem.Text = "Предварительный просмотр";
            this.HC_PrintPreview_ToolStripMenuItem.Click += new System.EventHandler(this.HC_PrintPreview_ToolStripMenuItem_Click);
            // 
            // HC_Print_ToolStripMenuItem
            // 
            this.HC_Print_ToolStripMenuItem.Image = IxriLia.Properties.Resources.print_16;
            this.HC_Print_ToolStripMenuItem.Name = "HC_Print_ToolStripMenuItem";
            this.HC_Print_ToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.HC_Print_ToolStripMenuItem.Text = "Печать";
            this.HC_Print_ToolStripMenuItem.Click += new System.EventHandler(this.HC_Print_ToolStripMenuItem_Click);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.BackColor = System.Drawing.SystemColors.Control;
            this.flowLayoutPanel2.Controls.Add(this.HCParamsToolStrip);
            this.flowLayoutPanel2.Controls.Add(this.HCScaleToolStrip);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(748, 27);
            this.flowLayoutPanel2.TabIndex = 3;
            // 
            // HCParamsToolStrip
            // 
            this.HCParamsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.GraphTypeToolStripComboBox,
            this.toolStripLabel4,
            this.PeriodsToolStripComboBox,
            this.toolStripLabel2,
            this.BarLabelsToolStripComboBox});
            this.HCParamsToolStrip.Location = new System.Drawing.Point(0, 0);
            this.HCParamsToolStrip.Name = "HCParamsToolStrip";
            this.HCParamsToolStrip.Size = new System.Drawing.Size(600, 25);
            this.HCParamsToolStrip.TabIndex = 0;
            this.HCParamsToolStrip.Text = "toolStrip3";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(51, 22);
            this.toolStripLabel1.Text = "График:";
            // 
            // GraphTypeToolStripComboBox
            // 
            this.GraphTypeToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GraphTypeToolStripComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.GraphTypeToolStripComboBox.Name = "GraphTypeToolStripComboBox";
            this.GraphTypeToolStripComboBox.Size = new System.Drawing.Size(145, 25);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(52, 22);
            this.toolStripLabel4.Text = "Период:";
            // 
            // PeriodsToolStripComboBox
            // 
            this.PeriodsToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PeriodsToolStripComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.PeriodsToolStripComboBox.Name = "PeriodsToolStripComboBox";
            this.PeriodsToolStripComboBox.Size = new System.Drawing.Size(75, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(59, 22);
            this.toolStripLabel2.Text = "Подписи:";
            // 
            // BarLabelsToolStripComboBox
            // 
            this.BarLabelsToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BarLabelsToolStripComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.BarLabelsToolStripComboBox.Name = "BarLabelsToolStripComboBox";
            this.BarLabelsToolStripComboBox.Size = new System.Drawing.Size(200, 25);
            // 
            // HCScaleToolStrip
            // 
            this.HCScaleToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HC_ZoomAll_ToolStripButton,
            this.HC_ZoomReset_ToolStripButton,
            this.HC_ZoomIn_ToolStripButton,
            this.HC_ZoomOut_ToolStripButton});
            this.HCScaleToolStrip.Location = new System.Drawing.Point(600, 0);
            this.HCScaleToolStrip.Name = "HCScaleToolStrip";
            this.HCScaleToolStrip.Size = new System.Drawing.Size(104, 25);
            this.HCScaleToolStrip.TabIndex = 1;
            this.HCScaleToolStrip.Text = "toolStrip4";
            // 
            // HC_ZoomAll_ToolStripButton
            // 
            this.HC_ZoomAll_ToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.HC_ZoomAll_ToolStripButton.Image = IxriLia.Properties.Resources.zoom_all;
            this.HC_ZoomAll_ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HC_ZoomAll_ToolStripButton.Name = "HC_ZoomAll_ToolStripButton";
            this.HC_ZoomAll_ToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.HC_ZoomAll_ToolStripButton.Text = "Показать всё";
            this.HC_ZoomAll_ToolStripButton.Click += new System.EventHandler(this.HC_ZoomAll_ToolStripMenuItem_Click);
            // 
            // HC_ZoomReset_ToolStripButton
            // 
            this.HC_ZoomReset_ToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.HC_ZoomReset_ToolStripButton.Image = IxriLia.Properties.Resources.undo_16;
            this.HC_ZoomReset_ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HC_ZoomReset_ToolStripButton.Name = "HC_ZoomReset_ToolStripButton";
            this.HC_ZoomReset_ToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.HC_ZoomReset_ToolStripButton.Text = "Масштаб по умолчанию";
            this.HC_ZoomReset_ToolStripButton.Click += new System.EventHandler(this.HC_ZoomReset_ToolStripMenuItem_Click);
            // 
            // HC_ZoomIn_ToolStripButton
            // 
            this.HC_ZoomIn_ToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.HC_ZoomIn_ToolStripButton.Image = IxriLia.Properties.Resources.zoom_in;
            this.HC_ZoomIn_ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HC_ZoomIn_ToolStripButton.Name = "HC_ZoomIn_ToolStripButton";
            this.HC_ZoomIn_ToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.HC_ZoomIn_ToolStripButton.Text = "Увеличить";
            this.HC_ZoomIn_ToolStripButton.Click += new System.EventHandler(this.HC_ZoomIn_ToolStripMenuItem_Click);
            // 
            // HC_ZoomOut_ToolStripButton
            // 
            this.HC_ZoomOut_ToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.HC_ZoomOut_ToolStripButton.Image = IxriLia.Properties.Resources.zoom_out;
            this.HC_ZoomOut_ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HC_ZoomOut_ToolStripButton.Name = "HC_ZoomOut_ToolStripButton";
            this.HC_ZoomOut_ToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.HC_ZoomOut_ToolStripButton.Text = "Уменьшить";
            this.HC_ZoomOut_ToolStripButton.Click += new System.EventHandler(this.HC_ZoomOut_ToolStripMenuItem_Click);
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.AccountGraph);
            this.tabPage6.Controls.Add(this.flowLayoutPanel1);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Size = new System.Drawing.Size(748, 532);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "Капитал";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // AccountGraph
            // 
            this.AccountGraph.AntiAliasing = System.Windows.Forms.DataVisualization.Charting.AntiAliasingStyles.Graphics;
            this.AccountGraph.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.TopBottom;
            this.AccountGraph.BackSecondaryColor = System.Drawing.Color.LemonChiffon;
            accountChartArea.AxisX.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            accountChartArea.AxisX.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            accountChartArea.AxisX.IsMarginVisible = false;
            accountChartArea.AxisX.IsStartedFromZero = false;
            accountChartArea.AxisX.LabelAutoFitStyle = System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.StaggeredLabels | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.WordWrap;
            accountChartArea.AxisX.LabelStyle.IsEndLabelVisible = false;
            accountChartArea.AxisX.MajorGrid.LineColor = System.Drawing.Color.Silver;
            accountChartArea.AxisX.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            accountChartArea.AxisX.ScrollBar.ButtonColor = System.Drawing.Color.LemonChiffon;
            accountChartArea.AxisX.ScrollBar.ButtonStyle = System.Windows.Forms.DataVisualization.Charting.ScrollBarButtonStyles.SmallScroll;
            accountChartArea.AxisX2.IsMarginVisible = false;
            accountChartArea.AxisX2.MajorGrid.LineColor = System.Drawing.Color.Silver;
            accountChartArea.AxisX2.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            accountChartArea.AxisY.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            accountChartArea.AxisY.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            accountChartArea.AxisY.MajorGrid.LineColor = System.Drawing.Color.Silver;
            accountChartArea.AxisY.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            accountChartArea.AxisY.ScrollBar.Enabled = false;
            accountChartArea.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            accountChartArea.AxisY2.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            accountChartArea.AxisY2.LabelStyle.Format = "F2";
            accountChartArea.AxisY2.MajorGrid.LineColor = System.Drawing.Color.Silver;
            accountChartArea.AxisY2.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            accountChartArea.AxisY2.ScrollBar.Enabled = false;
            accountChartArea.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            accountChartArea.CursorX.IsUserEnabled = true;
            accountChartArea.CursorX.IsUserSelectionEnabled = true;
            accountChartArea.Name = "ChartArea1";
            accountChartArea.Position.Auto = false;
            accountChartArea.Position.Height = 100F;
            accountChartArea.Position.Width = 99F;
            accountChartArea.Position.X = 1F;
            this.AccountGraph.ChartAreas.Add(accountChartArea);
            this.AccountGraph.ContextMenuStrip = this.AccountGraphMenuStrip;
            this.AccountGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            accountLegend.DockedToChartArea = "ChartArea1";
            accountLegend.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Top;
            accountLegend.Enabled = false;
            accountLegend.Name = "Legend1";
            this.AccountGraph.Legends.Add(accountLegend);
            this.AccountGraph.Location = new System.Drawing.Point(0, 27);
            this.AccountGraph.Name = "AccountGraph";
            accountPosSeries.ChartArea = "ChartArea1";
            accountPosSeries.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Area;
            accountPosSeries.Color = System.Drawing.Color.Green;
            accountPosSeries.EmptyPointStyle.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
            accountPosSeries.Legend = "Legend1";
            accountPosSeries.Name = "AccountPosSeries";
            accountPosSeries.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
            accountNegSeries.ChartArea = "ChartArea1";
            accountNegSeries.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Area;
            accountNegSeries.Color = System.Drawing.Color.LightCoral;
            accountNegSeries.EmptyPointStyle.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
            accountNegSeries.Legend = "Legend1";
            accountNegSeries.Name = "AccountNegSeries";
            accountNegSeries.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
            this.AccountGraph.Series.Add(accountPosSeries);
            this.AccountGraph.Series.Add(accountNegSeries);
            this.AccountGraph.Size = new System.Drawing.Size(748, 505);
            this.AccountGraph.TabIndex = 0;
            this.AccountGraph.Text = "AccountGraph";
            this.AccountGraph.AxisViewChanged += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ViewEventArgs>(this.AccountGraph_AxisViewChanged);
            // 
            // AccountGraphMenuStrip
            // 
            this.AccountGraphMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AG_ZoomIn_ToolStripMenuItem,
            this.AG_ZoomOut_ToolStripMenuItem,
            this.AG_ZoomAll_ToolStripMenuItem,
            this.toolStripSeparator13,
            this.AG_SaveImage_toolStripMenuItem,
            this.AG_CopyToClipboard_toolStripMenuItem,
            this.AG_PrintPreview_ToolStripMenuItem,
            this.AG_Print_ToolStripMenuItem});
            this.AccountGraphMenuStrip.Name = "AccountGraphMenuStrip";
            this.AccountGraphMenuStrip.Size = new System.Drawing.Size(234, 164);
            // 
            // AG_ZoomIn_ToolStripMenuItem
            // 
            this.AG_ZoomIn_ToolStripMenuItem.Image = IxriLia.Properties.Resources.zoom_in;
            this.AG_ZoomIn_ToolStripMenuItem.Name = "AG_ZoomIn_ToolStripMenuItem";
            this.AG_ZoomIn_ToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.AG_ZoomIn_ToolStripMenuItem.Text = "Увеличение";
            this.AG_ZoomIn_ToolStripMenuItem.Click += new System.EventHandler(this.AGZoomIn_ToolStripButton_Click);
            // 
            // AG_ZoomOut_ToolStripMenuItem
            // 
            this.AG_ZoomOut_ToolStripMenuItem.Image = IxriLia.Properties.Resources.zoom_out;
            this.AG_ZoomOut_ToolStripMenuItem.Name = "AG_ZoomOut_ToolStripMenuItem";
            this.AG_ZoomOut_ToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.AG_ZoomOut_ToolStripMenuItem.Text = "Уменьшение";
            this.AG_ZoomOut_ToolStripMenuItem.Click += new System.EventHandler(this.AGZoomOut_ToolStripButton_Click);
            // 
            // AG_ZoomAll_ToolStripMenuItem
            // 
            this.AG_ZoomAll_ToolStripMenuItem.Image = IxriLia.Properties.Resources.zoom_all;
            this.AG_ZoomAll_ToolStripMenuItem.Name = "AG_ZoomAll_ToolStripMenuItem";
            this.AG_ZoomAll_ToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.AG_ZoomAll_ToolStripMenuItem.Text = "Показать всё";
            this.AG_ZoomAll_ToolStripMenuItem.Click += new System.EventHandler(this.AGZoomAll_ToolStripButton_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(230, 6);
            // 
            // AG_SaveImage_toolStripMenuItem
            // 
            this.AG_SaveImage_toolStripMenuItem.Image = IxriLia.Properties.Resources.picture_save_16;
            this.AG_SaveImage_toolStripMenuItem.Name = "AG_SaveImage_toolStripMenuItem";
            this.AG_SaveImage_toolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.AG_SaveImage_toolStripMenuItem.Text = "Сохранить как рисунок";
            this.AG_SaveImage_toolStripMenuItem.Click += new System.EventHandler(this.AG_SaveImage_toolStripMenuItem_Click);
            // 
            // AG_CopyToClipboard_toolStripMenuItem
            // 
            this.AG_CopyToClipboard_toolStripMenuItem.Image = IxriLia.Properties.Resources.clipboard_sign;
            this.AG_CopyToClipboard_toolStripMenuItem.Name = "AG_CopyToClipboard_toolStripMenuItem";
            this.AG_CopyToClipboard_toolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.AG_CopyToClipboard_toolStripMenuItem.Text = "Копировать в буфер обмена";
            this.AG_CopyToClipboard_toolStripMenuItem.Click += new System.EventHandler(this.AG_CopyToClipboard_toolStripMenuItem_Click);
            // 
            // AG_PrintPreview_ToolStripMenuItem
            // 
            this.AG_PrintPreview_ToolStripMenuItem.Image = IxriLia.Properties.Resources.preview_16;
            this.AG_PrintPreview_ToolStripMenuItem.Name = "AG_PrintPreview_ToolStripMenuItem";
            this.AG_PrintPreview_ToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.AG_PrintPreview_ToolStripMenuItem.Text = "Предварительный просмотр";
            this.AG_PrintPreview_ToolStripMenuItem.Click += new System.EventHandler(this.AG_PrintPreview_ToolStripMenuItem_Click);
            // 
            // AG_Print_ToolStripMenuItem
            // 
            this.AG_Print_ToolStripMenuItem.Image = IxriLia.Properties.Resources.print_16;
            this.AG_Print_ToolStripMenuItem.Name = "AG_Print_ToolStripMenuItem";
            this.AG_Print_ToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.AG_Print_ToolStripMenuItem.Text = "Печать";
            this.AG_Print_ToolStripMenuItem.Click += new System.EventHandler(this.AG_Print_ToolStripMenuItem_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.flowLayoutPanel1.Controls.Add(this.AGScaleToolStrip);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(748, 27);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // AGScaleToolStrip
            // 
            this.AGScaleToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AGZoomAll_ToolStripButton,
            this.AGZoomIn_ToolStripButton,
            this.AGZoomOut_ToolStripButton});
            this.AGScaleToolStrip.Location = new System.Drawing.Point(0, 0);
            this.AGScaleToolStrip.Name = "AGScaleToolStrip";
            this.AGScaleToolStrip.Size = new System.Drawing.Size(81, 25);
            this.AGScaleToolStrip.TabIndex = 1;
            this.AGScaleToolStrip.Text = "toolStrip2";
            // 
            // AGZoomAll_ToolStripButton
            // 
            this.AGZoomAll_ToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AGZoomAll_ToolStripButton.Image = IxriLia.Properties.Resources.zoom_all;
            this.AGZoomAll_ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AGZoomAll_ToolStripButton.Name = "AGZoomAll_ToolStripButton";
            this.AGZoomAll_ToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.AGZoomAll_ToolStripButton.Text = "toolStripButton1";
            this.AGZoomAll_ToolStripButton.Click += new System.EventHandler(this.AGZoomAll_ToolStripButton_Click);
            // 
            // AGZoomIn_ToolStripButton
            // 
            this.AGZoomIn_ToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AGZoomIn_ToolStripButton.Image = IxriLia.Properties.Resources.zoom_in;
            this.AGZoomIn_ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AGZoomIn_ToolStripButton.Name = "AGZoomIn_ToolStripButton";
            this.AGZoomIn_ToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.AGZoomIn_ToolStripButton.Text = "toolStripButton2";
            this.AGZoomIn_ToolStripButton.Click += new System.EventHandler(this.AGZoomIn_ToolStripButton_Click);
            // 
            // AGZoomOut_ToolStripButton
            // 
            this.AGZoomOut_ToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AGZoomOut_ToolStripButton.Image = IxriLia.Properties.Resources.zoom_out;
            this.AGZoomOut_ToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AGZoomOut_ToolStripButton.Name = "AGZoomOut_ToolStripButton";
            this.AGZoomOut_ToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.AGZoomOut_ToolStripButton.Text = "toolStripButton3";
            this.AGZoomOut_ToolStripButton.Click += new System.EventHandler(this.AGZoomOut_ToolStripButton_Click);
            // 
            // tabPage9
            // 
            this.tabPage9.Controls.Add(this.ChartLoadingPanel);
            this.tabPage9.Controls.Add(this.chart1);
            this.tabPage9.Controls.Add(this.HistoryGraphFlowLayoutPanel);
            this.tabPage9.Location = new System.Drawing.Point(4, 22);
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.Size = new System.Drawing.Size(748, 532);
            this.tabPage9.TabIndex = 8;
            this.tabPage9.Text = "График сделок";
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // ChartLoadingPanel
            // 
            this.ChartLoadingPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ChartLoadingPanel.Controls.Add(this.ChartLoadingStopButton);
            this.ChartLoadingPanel.Controls.Add(this.ChartLoadingProgressBar);
            this.ChartLoadingPanel.Controls.Add(this.label1);
            this.ChartLoadingPanel.Controls.Add(this.ChartLoadingPictureBox);
            this.ChartLoadingPanel.Location = new System.Drawing.Point(625, 215);
            this.ChartLoadingPanel.Name = "ChartLoadingPanel";
            this.ChartLoadingPanel.Size = new System.Drawing.Size(66, 125);
            this.ChartLoadingPanel.TabIndex = 10;
            this.ChartLoadingPanel.Visible = false;
            this.ChartLoadingPanel.VisibleChanged += new System.EventHandler(this.ChartLoadingPanel_VisibleChanged);
            // 
            // ChartLoadingStopButton
            // 
            this.ChartLoadingStopButton.Location = new System.Drawing.Point(3, 99);
            this.ChartLoadingStopButton.Name = "ChartLoadingStopButton";
            this.ChartLoadingStopButton.Size = new System.Drawing.Size(60, 23);
            this.ChartLoadingStopButton.TabIndex = 11;
            this.ChartLoadingStopButton.Text = "Отмена";
            this.ChartLoadingStopButton.UseVisualStyleBackColor = true;
            this.ChartLoadingStopButton.Click += new System.EventHandler(this.ChartLoadingStopButton_Click);
            // 
            // ChartLoadingProgressBar
            // 
            this.ChartLoadingProgressBar.Location = new System.Drawing.Point(3, 80);
            this.ChartLoadingProgressBar.Name = "ChartLoadingProgressBar";
            this.ChartLoadingProgressBar.Size = new System.Drawing.Size(60, 16);
            this.ChartLoadingProgressBar.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(2, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Загрузка..";
            // 
            // ChartLoadingPictureBox
            // 
            this.ChartLoadingPictureBox.Image = IxriLia.Properties.Resources.loading_60x60;
            this.ChartLoadingPictureBox.Location = new System.Drawing.Point(3, 3);
            this.ChartLoadingPictureBox.Name = "ChartLoadingPictureBox";
            this.ChartLoadingPictureBox.Size = new System.Drawing.Size(60, 60);
            this.ChartLoadingPictureBox.TabIndex = 8;
            this.ChartLoadingPictureBox.TabStop = false;
            // 
            // chart1
            // 
            this.chart1.AntiAliasing = System.Windows.Forms.DataVisualization.Charting.AntiAliasingStyles.Graphics;
            this.chart1.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.TopBottom;
            this.chart1.BackSecondaryColor = System.Drawing.Color.LemonChiffon;
            this.chart1.BorderlineColor = System.Drawing.Color.Empty;
            priceChartArea.AxisX.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            priceChartArea.AxisX.IsLabelAutoFit = false;
            priceChartArea.AxisX.IsStartedFromZero = false;
            priceChartArea.AxisX.LabelAutoFitStyle = System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.StaggeredLabels | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.WordWrap;
            priceChartArea.AxisX.LabelStyle.IsEndLabelVisible = false;
            priceChartArea.AxisX.LabelStyle.TruncatedLabels = true;
            priceChartArea.AxisX.MajorGrid.LineColor = System.Drawing.Color.Silver;
            priceChartArea.AxisX.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            priceChartArea.AxisX.ScrollBar.ButtonStyle = System.Windows.Forms.DataVisualization.Charting.ScrollBarButtonStyles.SmallScroll;
            priceChartArea.AxisX2.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            priceChartArea.AxisY.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            priceChartArea.AxisY.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            priceChartArea.AxisY.IsLabelAutoFit = false;
            priceChartArea.AxisY.IsStartedFromZero = false;
            priceChartArea.AxisY.LabelAutoFitStyle = System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.None;
            priceChartArea.AxisY.LabelStyle.IsEndLabelVisible = false;
            priceChartArea.AxisY.MajorGrid.LineColor = System.Drawing.Color.Silver;
            priceChartArea.AxisY.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            priceChartArea.AxisY.ScrollBar.Enabled = false;
            priceChartArea.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            priceChartArea.AxisY2.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            priceChartArea.AxisY2.IsLabelAutoFit = false;
            priceChartArea.AxisY2.IsStartedFromZero = false;
            priceChartArea.AxisY2.LabelAutoFitStyle = System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.None;
            priceChartArea.AxisY2.LabelStyle.IsEndLabelVisible = false;
            priceChartArea.AxisY2.MajorGrid.Enabled = false;
            priceChartArea.AxisY2.MajorGrid.LineColor = System.Drawing.Color.Silver;
            priceChartArea.AxisY2.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            priceChartArea.AxisY2.ScrollBar.Enabled = false;
            priceChartArea.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            priceChartArea.CursorX.IsUserEnabled = true;
            priceChartArea.CursorX.IsUserSelectionEnabled = true;
            priceChartArea.CursorY.Interval = 0D;
            priceChartArea.Name = "ChartArea1";
            priceChartArea.Position.Auto = false;
            priceChartArea.Position.Height = 70F;
            priceChartArea.Position.Width = 99.5F;
            priceChartArea.Position.X = 0.25F;
            priceChartArea.Position.Y = 0.5F;
            volumeChartArea.AlignWithChartArea = "ChartArea1";
            volumeChartArea.AxisX.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            volumeChartArea.AxisX.IsLabelAutoFit = false;
            volumeChartArea.AxisX.LabelStyle.Enabled = false;
            volumeChartArea.AxisX.LabelStyle.Format = "G";
            volumeChartArea.AxisX.LabelStyle.IsEndLabelVisible = false;
            volumeChartArea.AxisX.LabelStyle.TruncatedLabels = true;
            volumeChartArea.AxisX.MajorGrid.LineColor = System.Drawing.Color.Silver;
            volumeChartArea.AxisX.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            volumeChartArea.AxisX.MajorTickMark.Enabled = false;
            volumeChartArea.AxisX.ScrollBar.Enabled = false;
            volumeChartArea.AxisX2.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            volumeChartArea.AxisY.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            volumeChartArea.AxisY.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            volumeChartArea.AxisY.LabelAutoFitStyle = System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.DecreaseFont;
            volumeChartArea.AxisY.LabelStyle.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Number;
            volumeChartArea.AxisY.MajorGrid.LineColor = System.Drawing.Color.Silver;
            volumeChartArea.AxisY.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            volumeChartArea.AxisY.ScrollBar.Enabled = false;
            volumeChartArea.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            volumeChartArea.AxisY2.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            volumeChartArea.AxisY2.LabelAutoFitStyle = System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.DecreaseFont;
            volumeChartArea.AxisY2.LabelStyle.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Number;
            volumeChartArea.AxisY2.MajorGrid.Enabled = false;
            volumeChartArea.AxisY2.MajorGrid.LineColor = System.Drawing.Color.Silver;
            volumeChartArea.AxisY2.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            volumeChartArea.AxisY2.ScrollBar.Enabled = false;
            volumeChartArea.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            volumeChartArea.CursorX.IsUserEnabled = true;
            volumeChartArea.CursorX.IsUserSelectionEnabled = true;
            volumeChartArea.Name = "ChartArea2";
            volumeChartArea.Position.Auto = false;
            volumeChartArea.Position.Height = 15F;
            volumeChartArea.Position.Width = 99.5F;
            volumeChartArea.Position.X = 0.25F;
            volumeChartArea.Position.Y = 70F;
            positionChartArea.AlignWithChartArea = "ChartArea1";
            positionChartArea.AxisX.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            positionChartArea.AxisX.LabelStyle.Enabled = false;
            positionChartArea.AxisX.LineColor = System.Drawing.Color.Gray;
            positionChartArea.AxisX.MajorGrid.LineColor = System.Drawing.Color.Silver;
            positionChartArea.AxisX.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            positionChartArea.AxisX.MajorTickMark.Enabled = false;
            positionChartArea.AxisX.ScrollBar.Enabled = false;
            positionChartArea.AxisX2.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            positionChartArea.AxisX2.LabelStyle.Enabled = false;
            positionChartArea.AxisX2.LineColor = System.Drawing.Color.Gray;
            positionChartArea.AxisX2.MajorGrid.LineColor = System.Drawing.Color.Silver;
            positionChartArea.AxisX2.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            positionChartArea.AxisX2.MajorTickMark.Enabled = false;
            positionChartArea.AxisX2.ScrollBar.Enabled = false;
            positionChartArea.AxisY.Crossing = 0D;
            positionChartArea.AxisY.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            positionChartArea.AxisY.LabelAutoFitStyle = System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.DecreaseFont;
            positionChartArea.AxisY.MajorGrid.LineColor = System.Drawing.Color.Silver;
            positionChartArea.AxisY.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            positionChartArea.AxisY.ScaleView.Zoomable = false;
            positionChartArea.AxisY.ScrollBar.Enabled = false;
            positionChartArea.AxisY2.Crossing = 0D;
            positionChartArea.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            positionChartArea.AxisY2.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            positionChartArea.AxisY2.LabelAutoFitStyle = System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.DecreaseFont;
            positionChartArea.AxisY2.MajorGrid.LineColor = System.Drawing.Color.Silver;
            positionChartArea.AxisY2.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            positionChartArea.AxisY2.ScaleView.Zoomable = false;
            positionChartArea.AxisY2.ScrollBar.Enabled = false;
            positionChartArea.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            positionChartArea.Name = "ChartArea3";
            positionChartArea.Position.Auto = false;
            positionChartArea.Position.Height = 15F;
            positionChartArea.Position.Width = 99.5F;
            positionChartArea.Position.X = 0.5F;
            positionChartArea.Position.Y = 85F;
            this.chart1.ChartAreas.Add(priceChartArea);
            this.chart1.ChartAreas.Add(volumeChartArea);
            this.chart1.ChartAreas.Add(positionChartArea);
            this.chart1.Dock = System.Windows.Forms.DockStyle.Fill;
            priceLegend.BackColor = System.Drawing.Color.White;
            priceLegend.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            priceLegend.DockedToChartArea = "ChartArea1";
            priceLegend.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Top;
            priceLegend.Enabled = false;
            priceLegend.Name = "Legend1";
            this.chart1.Legends.Add(priceLegend);
            this.chart1.Location = new System.Drawing.Point(0, 27);
            this.chart1.Name = "chart1";
            priceSeries.BorderColor = System.Drawing.Color.DodgerBlue;
            priceSeries.ChartArea = "ChartArea1";
            priceSeries.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Candlestick;
            priceSeries.Color = System.Drawing.Color.DodgerBlue;
            priceSeries.CustomProperties = "MaxPixelPointWidth=20";
            priceSeries.IsXValueIndexed = true;
            priceSeries.Legend = "Legend1";
            priceSeries.Name = "Price";
            priceSeries.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
            priceSeries.YValuesPerPoint = 4;
            priceTypicalSeries.ChartArea = "ChartArea1";
            priceTypicalSeries.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            priceTypicalSeries.Enabled = false;
            priceTypicalSeries.IsXValueIndexed = true;
            priceTypicalSeries.Legend = "Legend1";
            priceTypicalSeries.Name = "Price_Typical";
            priceMedianSeries.ChartArea = "ChartArea1";
            priceMedianSeries.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            priceMedianSeries.Enabled = false;
            priceMedianSeries.IsXValueIndexed = true;
            priceMedianSeries.Legend = "Legend1";
            priceMedianSeries.Name = "Price_Median";
            volumeSeries.ChartArea = "ChartArea2";
            volumeSeries.Color = System.Drawing.Color.FromArgb(220, 252, 180, 65);
            volumeSeries.CustomProperties = "MaxPixelPointWidth=20";
            volumeSeries.IsXValueIndexed = true;
            volumeSeries.Legend = "Legend1";
            volumeSeries.Name = "Volume";
            volumeSeries.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
            positionLongSeries.ChartArea = "ChartArea3";
            positionLongSeries.Color = System.Drawing.Color.PaleGreen;
            positionLongSeries.CustomProperties = "DrawSideBySide=True, EmptyPointValue=Zero, PointWidth=1";
            positionLongSeries.IsXValueIndexed = true;
            positionLongSeries.Legend = "Legend1";
            positionLongSeries.Name = "Position_long";
            positionShortSeries.ChartArea = "ChartArea3";
            positionShortSeries.Color = System.Drawing.Color.Pink;
            positionShortSeries.CustomProperties = "DrawSideBySide=False, EmptyPointValue=Zero, PointWidth=1";
            positionShortSeries.IsXValueIndexed = true;
            positionShortSeries.Legend = "Legend1";
            positionShortSeries.Name = "Position_short";
            this.chart1.Series.Add(priceSeries);
            this.chart1.Series.Add(priceTypicalSeries);
            this.chart1.Series.Add(priceMedianSeries);
            this.chart1.Series.Add(volumeSeries);
            this.chart1.Series.Add(positionLongSeries);
            this.chart1.Series.Add(positionShortSeries);
            this.chart1.Size = new System.Drawing.Size(748, 505);
            this.chart1.TabIndex = 5;
            this.chart1.Text = "chart1";
            this.chart1.AxisViewChanging += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ViewEventArgs>(this.chart1_AxisViewChanging);
            this.chart1.AxisViewChanged += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ViewEventArgs>(this.chart1_AxisViewChanged);
            this.chart1.PostPaint += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ChartPaintEventArgs>(this.chart1_PostPaint);
            this.chart1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseDown);
            this.chart1.MouseEnter += new System.EventHandler(this.chart1_MouseEnter);
            this.chart1.MouseLeave += new System.EventHandler(this.chart1_MouseLeave);
            this.chart1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseMove);
            this.chart1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.chart1_MouseUp);
            // 
            // HistoryGraphFlowLayoutPanel
            // 
            this.HistoryGraphFlowLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            this.HistoryGraphFlowLayoutPanel.Controls.Add(this.ConfigToolStrip);
            this.HistoryGraphFlowLayoutPanel.Controls.Add(this.SecSelectToolStrip);
            this.HistoryGraphFlowLayoutPanel.Controls.Add(this.ChartIndicators_toolStrip);
            this.HistoryGraphFlowLayoutPanel.Controls.Add(this.TimeFrameToolStrip);
            this.HistoryGraphFlowLayoutPanel.Controls.Add(this.GraphTypeToolStrip);
            this.HistoryGraphFlowLayoutPanel.Controls.Add(this.ShowVolumeToolStrip);
            this.HistoryGraphFlowLayoutPanel.Controls.Add(this.ResizeToolStrip);
            this.HistoryGraphFlowLayoutPanel.Controls.Add(this.ToolsToolStrip);
            this.HistoryGraphFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.HistoryGraphFlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.HistoryGraphFlowLayoutPanel.Name = "HistoryGraphFlowLayoutPanel";
            this.HistoryGraphFlowLayoutPanel.Size = new System.Drawing.Size(748, 27);
            this.HistoryGraphFlowLayoutPanel.TabIndex = 7;
            // 
            // ConfigToolStrip
            // 
            this.ConfigToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HChartConfigToolStripButton});
            this.ConfigToolStrip.Location = new System.Drawing.Point(0, 0);
            this.ConfigToolStrip.Name = "ConfigToolStrip";
            this.ConfigToolStrip.Size = new System.Drawing.Size(35, 25);
            this.ConfigToolStrip.TabIndex = 0;
            this.ConfigToolStrip.Text = "toolStrip1";
            // 
            // HChartConfigToolStripButton
            // 
            this.HChartConfigToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.HChartConfigToolStripButton.Image = IxriLia.Properties.Resources.button_settings_16;
            this.HChartConfigToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HChartConfigToolStripButton.Name = "HChartConfigToolStripButton";
            this.HChartConfigToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.HChartConfigToolStripButton.Text = "Параметры диаграммы";
            this.HChartConfigToolStripButton.Click += new System.EventHandler(this.HChartConfigToolStripButton_Click);
            // 
            // SecSelectToolStrip
            // 
            this.SecSelectToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HChart_SecCode_TSComboBox});
            this.SecSelectToolStrip.Location = new System.Drawing.Point(35, 0);
            this.SecSelectToolStrip.Name = "SecSelectToolStrip";
            this.SecSelectToolStrip.Size = new System.Drawing.Size(135, 25);
            this.SecSelectToolStrip.TabIndex = 1;
            this.SecSelectToolStrip.Text = "toolStrip2";
            // 
            // HChart_SecCode_TSComboBox
            // 
            this.HChart_SecCode_TSComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.HChart_SecCode_TSComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.HChart_SecCode_TSComboBox.Name = "HChart_SecCode_TSComboBox";
            this.HChart_SecCode_TSComboBox.Size = new System.Drawing.Size(121, 25);
            // 
            // ChartIndicators_toolStrip
            // 
            this.ChartIndicators_toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Indicators_ToolStripDropDownButton1});
            this.ChartIndicators_toolStrip.Location = new System.Drawing.Point(170, 0);
            this.ChartIndicators_toolStrip.Name = "ChartIndicators_toolStrip";
            this.ChartIndicators_toolStrip.Size = new System.Drawing.Size(41, 25);
            this.ChartIndicators_toolStrip.TabIndex = 29;
            this.ChartIndicators_toolStrip.Text = "toolStrip4";
            // 
            // Indicators_ToolStripDropDownButton1
            // 
            this.Indicators_ToolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Indicators_ToolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddIndicatorToolStripMenuItem,
            this.EditIndicatorToolStripMenuItem,
            this.toolStripSeparator3,
            this.DeleteIndicatorToolStripMenuItem});
            this.Indicators_ToolStripDropDownButton1.Image = IxriLia.Properties.Resources.chart_line2_16;
            this.Indicators_ToolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Indicators_ToolStripDropDownButton1.Name = "Indicators_ToolStripDropDownButton1";
            this.Indicators_ToolStripDropDownButton1.Size = new System.Drawing.Size(29, 22);
            this.Indicators_ToolStripDropDownButton1.Text = "Индикаторы";
            this.Indicators_ToolStripDropDownButton1.DropDownOpening += new System.EventHandler(this.Indicators_ToolStripDropDownButton1_DropDownOpening);
            // 
            // AddIndicatorToolStripMenuItem
            // 
            this.AddIndicatorToolStripMenuItem.Image = IxriLia.Properties.Resources.plus_16;
            this.AddIndicatorToolStripMenuItem.Name = "AddIndicatorToolStripMenuItem";
            this.AddIndicatorToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.AddIndicatorToolStripMenuItem.Text = "Добавить индикатор";
            // 
            // EditIndicatorToolStripMenuItem
            // 
            this.EditIndicatorToolStripMenuItem.Image = IxriLia.Properties.Resources.pencil_16;
            this.EditIndicatorToolStripMenuItem.Name = "EditIndicatorToolStripMenuItem";
            this.EditIndicatorToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.EditIndicatorToolStripMenuItem.Text = "Настроить индикатор";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(190, 6);
            // 
            // DeleteIndicatorToolStripMenuItem
            // 
            this.DeleteIndicatorToolStripMenuItem.Image = IxriLia.Properties.Resources.close_all_red_16;
            this.DeleteIndicatorToolStripMenuItem.Name = "DeleteIndicatorToolStripMenuItem";
            this.DeleteIndicatorToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.DeleteIndicatorToolStripMenuItem.Text = "Удалить индикатор";
            // 
            // TimeFrameToolStrip
            // 
            this.TimeFrameToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TimeFrame_M1_Button,
            this.TimeFrame_M5_Button,
            this.TimeFrame_M10_Button,
            this.TimeFrame_M15_Button,
            this.TimeFrame_M30_Button,
            this.TimeFrame_H1_Button,
            this.TimeFrame_H2_Button,
            this.TimeFrame_H4_Button,
            this.TimeFrame_D1_Button});
            this.TimeFrameToolStrip.Location = new System.Drawing.Point(211, 0);
            this.TimeFrameToolStrip.Name = "TimeFrameToolStrip";
            this.TimeFrameToolStrip.Selected = 0;
            this.TimeFrameToolStrip.Size = new System.Drawing.Size(273, 25);
            this.TimeFrameToolStrip.TabIndex = 2;
            this.TimeFrameToolStrip.Text = "toolStrip3";
            // 
            // TimeFrame_M1_Button
            // 
            this.TimeFrame_M1_Button.CheckedColor1 = System.Drawing.SystemColors.ButtonHighlight;
            this.TimeFrame_M1_Button.CheckedColor2 = System.Drawing.SystemColors.ButtonHighlight;
            this.TimeFrame_M1_Button.CheckOnClick = true;
            this.TimeFrame_M1_Button.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TimeFrame_M1_Button.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TimeFrame_M1_Button.Name = "TimeFrame_M1_Button";
            this.TimeFrame_M1_Button.RadioButtonGroupId = 0;
            this.TimeFrame_M1_Button.Size = new System.Drawing.Size(28, 22);
            this.TimeFrame_M1_Button.Tag = "1";
            this.TimeFrame_M1_Button.Text = "M1";
            // 
            // TimeFrame_M5_Button
            // 
            this.TimeFrame_M5_Button.CheckedColor1 = System.Drawing.SystemColors.ButtonHighlight;
            this.TimeFrame_M5_Button.CheckedColor2 = System.Drawing.SystemColors.ButtonHighlight;
            this.TimeFrame_M5_Button.CheckOnClick = true;
            this.TimeFrame_M5_Button.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TimeFrame_M5_Button.Image = ((System.Drawing.Image)(resources.GetObject("TimeFrame_M5_Button.Image")));
            this.TimeFrame_M5_Button.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TimeFrame_M5_Button.Name = "TimeFrame_M5_Button";
            this.TimeFrame_M5_Button.RadioButtonGroupId = 0;
            this.TimeFrame_M5_Button.Size = new System.Drawing.Size(28, 22);
            this.TimeFrame_M5_Button.Tag = "5";
            this.TimeFrame_M5_Button.Text = "M5";
            // 
            // TimeFrame_M10_Button
            // 
            this.TimeFrame_M10_Button.CheckedColor1 = System.Drawing.SystemColors.ButtonHighlight;
            this.TimeFrame_M10_Button.CheckedColor2 = System.Drawing.SystemColors.ButtonHighlight;
            this.TimeFrame_M10_Button.CheckOnClick = true;
            this.TimeFrame_M10_Button.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TimeFrame_M10_Button.Image = ((System.Drawing.Image)(resources.GetObject("TimeFrame_M10_Button.Image")));
            this.TimeFrame_M10_Button.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TimeFrame_M10_Button.Name = "TimeFrame_M10_Button";
            this.TimeFrame_M10_Button.RadioButtonGroupId = 0;
            this.TimeFrame_M10_Button.Size = new System.Drawing.Size(34, 22);
            this.TimeFrame_M10_Button.Tag = "10";
            this.TimeFrame_M10_Button.Text = "M10";
            // 
            // TimeFrame_M15_Button
            // 
            this.TimeFrame_M15_Button.CheckedColor1 = System.Drawing.SystemColors.ButtonHighlight;
            this.TimeFrame_M15_Button.CheckedColor2 = System.Drawing.SystemColors.ButtonHighlight;
            this.TimeFrame_M15_Button.CheckOnClick = true;
            this.TimeFrame_M15_Button.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TimeFrame_M15_Button.Image = ((System.Drawing.Image)(resources.GetObject("TimeFrame_M15_Button.Image")));
            this.TimeFrame_M15_Button.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TimeFrame_M15_Button.Name = "TimeFrame_M15_Button";
            this.TimeFrame_M15_Button.RadioButtonGroupId = 0;
            this.TimeFrame_M15_Button.Size = new System.Drawing.Size(34, 22);
            this.TimeFrame_M15_Button.Tag = "15";
            this.TimeFrame_M15_Button.Text = "M15";
            // 
            // TimeFrame_M30_Button
            // 
            this.TimeFrame_M30_Button.CheckedColor1 = System.Drawing.SystemColors.ButtonHighlight;
            this.TimeFrame_M30_Button.CheckedColor2 = System.Drawing.SystemColors.ButtonHighlight;
            this.TimeFrame_M30_Button.CheckOnClick = true;
            this.TimeFrame_M30_Button.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TimeFrame_M30_Button.Image = ((System.Drawing.Image)(resources.GetObject("TimeFrame_M30_Button.Image")));
            this.TimeFrame_M30_Button.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TimeFrame_M30_Button.Name = "TimeFrame_M30_Button";
            this.TimeFrame_M30_Button.RadioButtonGroupId = 0;
            this.TimeFrame_M30_Button.Size = new System.Drawing.Size(34, 22);
            this.TimeFrame_M30_Button.Tag = "30";
            this.TimeFrame_M30_Button.Text = "M30";
            // 
            // TimeFrame_H1_Button
            // 
            this.TimeFrame_H1_Button.CheckedColor1 = System.Drawing.SystemColors.ButtonHighlight;
            this.TimeFrame_H1_Button.CheckedColor2 = System.Drawing.SystemColors.ButtonHighlight;
            this.TimeFrame_H1_Button.CheckOnClick = true;
            this.TimeFrame_H1_Button.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TimeFrame_H1_Button.Image = ((System.Drawing.Image)(resources.GetObject("TimeFrame_H1_Button.Image")));
            this.TimeFrame_H1_Button.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TimeFrame_H1_Button.Name = "TimeFrame_H1_Button";
            this.TimeFrame_H1_Button.RadioButtonGroupId = 0;
            this.TimeFrame_H1_Button.Size = new System.Drawing.Size(26, 22);
            this.TimeFrame_H1_Button.Tag = "60";
            this.TimeFrame_H1_Button.Text = "H1";
            // 
            // TimeFrame_H2_Button
            // 
            this.TimeFrame_H2_Button.CheckedColor1 = System.Drawing.SystemColors.ButtonHighlight;
            this.TimeFrame_H2_Button.CheckedColor2 = System.Drawing.SystemColors.ButtonHighlight;
            this.TimeFrame_H2_Button.CheckOnClick = true;
            this.TimeFrame_H2_Button.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TimeFrame_H2_Button.Image = ((System.Drawing.Image)(resources.GetObject("TimeFrame_H2_Button.Image")));
            this.TimeFrame_H2_Button.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TimeFrame_H2_Button.Name = "TimeFrame_H2_Button";
            this.TimeFrame_H2_Button.RadioButtonGroupId = 0;
            this.TimeFrame_H2_Button.Size = new System.Drawing.Size(26, 22);
            this.TimeFrame_H2_Button.Tag = "120";
            this.TimeFrame_H2_Button.Text = "H2";
            // 
            // TimeFrame_H4_Button
            // 
            this.TimeFrame_H4_Button.CheckedColor1 = System.Drawing.SystemColors.ButtonHighlight;
            this.TimeFrame_H4_Button.CheckedColor2 = System.Drawing.SystemColors.ButtonHighlight;
        }
    }
}
