/*
 * Handles mouse and toolbar interaction for the tester's price chart (chart1) and the account
 * balance chart (AccountGraph). It switches series chart types by how many points are visible,
 * pans with the wheel and rescales axes by dragging on them. It also highlights indicator series
 * under the pointer, opens the context menu, and paints a crosshair with price and date labels and
 * an OHLC box. Handlers share the fields hitResult, MouseLocation, Chart1ClickResult and
 * Chart1ClickPosition. MouseDown records the press, MouseMove compares each new position with it,
 * and PostPaint reads the latest hit test and pointer location after chart1.Invalidate.
 * DrawCapitalHistory refills AccountGraph, and Change_AccountGraph_XAxisScale zooms it around the
 * centre of the current view.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using IxriLia.Components.Charting;
using IxriLia.Dialogs.Helpers;
using IxriLia.StrategyTester;
using StrategyInterface;
using System.Text.RegularExpressions;
using Connector;

namespace IxriLia.Dialogs
{
    public partial class TesterForm : Form
    {
        /// <summary>
        /// Chooses chart types for the Price series, the Volume series and every order series from
        /// the number of visible points. With LineThreshold 500 and 800 visible points, Price and
        /// Volume become FastLine and orders become small circles. With 100 visible points and the
        /// candles setting, Price becomes Candlestick, Volume Column, and orders become RangeColumn
        /// squares.
        /// </summary>
        private void ChangeChartType(double VisiblePoints)
        {
            SeriesChartType _price = chart1.Series["Price"].ChartType;
            SeriesChartType _volume = chart1.Series["Volume"].ChartType;

            // The negated comparison also catches NaN, zero, negatives and exactly 1. In all of
            // these cases the total number of Price points is used instead.
            if(!(VisiblePoints > 1)) VisiblePoints = chart1.Series["Price"].Points.Count;

            // The line setting, or too many visible points, forces FastLine even when candles or
            // bars are selected. If GraphType matches none of the three branches, _price keeps the
            // series' current type.
            if(TGSettings.GraphType == GraphType.line || VisiblePoints > TGSettings.LineThreshold)
            {
                _price = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            }
            else
            {
                if(TGSettings.GraphType == GraphType.candles)
                {
                    _price = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Candlestick;
                }
                else if(TGSettings.GraphType == GraphType.bars)
                {
                    _price = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Stock;
                }
            }
            // Volume ignores the GraphType setting and depends only on the threshold.
            _volume = (VisiblePoints > TGSettings.LineThreshold ? SeriesChartType.FastLine : SeriesChartType.Column);

            // Each type is written only when it differs, so a series whose type already matches is
            // left untouched.
            if(chart1.Series["Price"].ChartType != _price) chart1.Series["Price"].ChartType = _price;
            if(chart1.Series["Volume"].ChartType != _volume) chart1.Series["Volume"].ChartType = _volume;

            #region Применение новых настроек к сериям ордеров.
            
            // Order series are identified purely by name, for example Buy_3 or Sell_12, with the
            // level made of digits only.
            Regex reSeriesName = new Regex(@"^(?<ordertype>Buy|Sell)_(?<level>\d+)$");
            
            foreach(var series in chart1.Series)
            {
                if(reSeriesName.IsMatch(series.Name))
                {
                    // The same threshold as the price series decides the marker style, so orders
                    // stay consistent with the price rendering.
                    if(VisiblePoints > TGSettings.LineThreshold)
                    {
                        series.ChartType = SeriesChartType.FastPoint;
                        series.MarkerStyle = MarkerStyle.Circle;
                        series.MarkerSize = 5;
                    }
                    else
                    {
                        series.ChartType = SeriesChartType.RangeColumn;
                        series.MarkerStyle = MarkerStyle.Square;
                        series.MarkerSize = 8;
                    }
                }
            }

            #endregion Применение новых настроек к сериям ордеров.
        }

        #region Кроссхэйр на графике
        /// <summary>
        /// The button's Checked state is flipped here by hand. The chart is invalidated so
        /// PostPaint immediately draws or drops the crosshair overlay.
        /// </summary>
        private void CrossHair_toolStripButton_Click(object sender, EventArgs e)
        {
            CrossHair_toolStripButton.Checked = !CrossHair_toolStripButton.Checked;
            chart1.Invalidate();
        }

        #endregion Кроссхэйр на графике

        #region Панель рисования
        /// <summary>
        /// The wheel pans the X view instead of zooming it. Step is 1% of the view size rounded up,
        /// and the division of the int delta by 100 is an integer division. For a view size of 250,
        /// Step is 3. A delta of 120 gives 120/100 = 1, so MoveBy is 1*3*10 = 30; a delta of 240
        /// gives 60.
        /// </summary>
        private void chart1_MouseWheel(object sender, MouseEventArgs e)
        {
            //Если мы можем изменять размер шага до бесконечности то мы не должны зайти за левую или правую границу

            Chart chart = sender as Chart;
            Axis xAxis = chart.ChartAreas["ChartArea1"].AxisX;
            HitTestResult hitResult = chart.HitTest(e.X, e.Y);

            double Step = Math.Ceiling(xAxis.ScaleView.Size / 100);
            double MoveBy = Math.Ceiling(Math.Abs(e.Delta) / 100 * Step * 10);

            #region Прокручиваем вправо
            // A positive delta moves the view right. If the right edge would pass Maximum, the
            // view is pinned so that it ends exactly at Maximum.
            if(e.Delta > 0)
            {
                if(xAxis.ScaleView.Position + xAxis.ScaleView.Size + MoveBy > xAxis.Maximum)
                {
                    xAxis.ScaleView.Position = xAxis.Maximum - xAxis.ScaleView.Size;
                }
                else
                {
                    xAxis.ScaleView.Position += MoveBy;
                }
                // The Y axis is refitted after every pan so the new visible range of points fills
                // the plot vertically.
                ChangeYAxisScale();
            }
                #endregion Прокручиваем вправо

            #region Прокручиваем влево
            // A negative delta moves the view left, pinning the position at Minimum instead of
            // scrolling past it.
            if(e.Delta < 0)
            {
                if(xAxis.ScaleView.Position - MoveBy < xAxis.Minimum)
                {
                    xAxis.ScaleView.Position = xAxis.Minimum;
                }
                else
                {
                    xAxis.ScaleView.Position -= MoveBy;
                }
                ChangeYAxisScale();
            }
            #endregion Прокручиваем влево
        }
        #endregion Панель рисования

        #region Настройки графика MouseDown
        /// <summary>
        /// Stores the hit test and press location in Chart1ClickResult and Chart1ClickPosition.
        /// MouseMove later uses these to tell whether a drag started on an axis.
        /// </summary>
        private void chart1_MouseDown(object sender, MouseEventArgs e)
        {
            HitTestResult _hitResult = chart1.HitTest(e.X, e.Y);
            Chart1ClickResult = _hitResult;
            Chart1ClickPosition = e.Location;

            #region Открытие контекстного меню графика
            if(e.Button == MouseButtons.Right)
            {
                // A right click on a series data point is deliberately ignored here. Only clicks
                // on the plotting area, gridlines, strip lines or annotations open the menu.
                if (_hitResult.ChartElementType == ChartElementType.DataPoint && _hitResult.Series != null) { }
                else
                if(_hitResult.ChartElementType == ChartElementType.PlottingArea ||
                    _hitResult.ChartElementType == ChartElementType.Gridlines ||
                    _hitResult.ChartElementType == ChartElementType.StripLines ||
                    _hitResult.ChartElementType == ChartElementType.Annotation)
                {
                    //Применяем настройки к чекбоксам.

                    foreach(ToolStripMenuItem _menuItem in THCM_PriceType_ToolStripMenuItem.DropDownItems)
                    {
                        // All price-type items are cleared first, so exactly one item ends up
                        // checked for values 0 to 2 and none for any other value.
                        _menuItem.Checked = false;
                    }

                    // GraphTypeValue 0 maps to bars, 1 to candles and 2 to line.
                    switch(TGSettings.GraphTypeValue)
                    {
                        case 0:
                            THCM_PT_Bars_ToolStripMenuItem.Checked = true;
                            break;
                        case 1:
                            THCM_PT_JCandles_ToolStripMenuItem.Checked = true;
                            break;
                        case 2:
                            THCM_PT_Line_ToolStripMenuItem.Checked = true;
                            break;
                    }

                    // The volume and trades checkboxes mirror the current settings each time the
                    // menu opens, so they reflect changes made elsewhere.
                    THCM_ShowVolume_ToolStripMenuItem.Checked = TGSettings.ShowVolume;

                    THCM_ShowTrades_ToolStripMenuItem.Checked = TGSettings.ShowPosSize;

                    //Открываем контекстное меню.
                    THistoryGraphContextMenu.Show(chart1, new Point(e.X, e.Y));
                }
            }
            #endregion Открытие контекстного меню графика
        }
        #endregion Настройки графика MouseDown

        #region Фокус графика
        /// <summary>
        /// Focus moves to the chart only when the form already holds focus, so hovering does not
        /// pull focus from another window. Wheel events go to the focused control, so this is what
        /// lets chart1_MouseWheel fire.
        /// </summary>
        private void chart1_MouseEnter(object sender, EventArgs e)
        {
            if(this.ContainsFocus)
            {
                chart1.Focus();
            }
        }

        /// <summary>
        /// On leaving, focus returns to the chart's parent so the wheel stops panning the chart.
        /// </summary>
        private void chart1_MouseLeave(object sender, EventArgs e)
        {
            if(this.ContainsFocus)
            {
                chart1.Parent.Focus();
            }
        }
        #endregion Фокус графика

        #region Настройки графика MouseMove
        /// <summary>
        /// Runs on every pointer move. It updates the indicator highlight, sets the resize cursors
        /// over the axes, and performs axis drag rescaling. It jumps to DrawPanels as soon as one
        /// case has been handled, so the cursor is not reset afterwards.
        /// </summary>
        private void chart1_MouseMove(object sender, MouseEventArgs e)
        {
            // hitResult and MouseLocation are fields read later by chart1_PostPaint to place the
            // crosshair.
            hitResult = chart1.HitTest(e.X, e.Y);
            MouseLocation = e.Location;

            //Анализируем элемент графика.
            if(hitResult.ChartElementType == ChartElementType.DataPoint && hitResult.Series != null)
            {
                // Indicator series are recognised by the IND_ name prefix. Other series under the
                // pointer leave the current highlight in place.
                Regex reIndicator = new Regex(@"^(IND)_(.+)$");

                if(reIndicator.Match(hitResult.Series.Name).Success)
                {
                    // Acting only when a different indicator is hovered keeps repeated moves over
                    // the same line from adding +1 to its border width again and again.
                    if(
                        this.SelectedIndicator != hitResult.Series.Name
                        )
                    {
                        // The previously highlighted series gets its saved border width and colour
                        // back before the new one is recorded. The IndexOf check skips this if
                        // that series has since been removed from the chart.
                        if(
                            this.SelectedIndicator != String.Empty &&
                            chart1.Series.IndexOf(this.SelectedIndicator) != -1
                            )
                        {
                            chart1.Series[this.SelectedIndicator].BorderWidth = this.SelectedIndicatorBorder;
                            chart1.Series[this.SelectedIndicator].Color = this.SelectedIndicatorColor;
                        }

                        // The original width and colour are saved before highlighting. Saving them
                        // afterwards would make the later restore bring back the highlighted look.
                        this.SelectedIndicator = hitResult.Series.Name;
                        this.SelectedIndicatorBorder = hitResult.Series.BorderWidth;
                        this.SelectedIndicatorColor = hitResult.Series.Color;

                        // Line-like series are thickened by one pixel; any other type is
                        // highlighted by blending its colour with white.
                        if(
                            hitResult.Series.ChartType == SeriesChartType.Line ||
                            hitResult.Series.ChartType == SeriesChartType.FastLine ||
                            hitResult.Series.ChartType == SeriesChartType.Range
                            )
                        {
                            hitResult.Series.BorderWidth = hitResult.Series.BorderWidth + 1;
                        }
                        else
                        {
                            hitResult.Series.Color = FormHelper.BlendColors(hitResult.Series.Color, Color.White, 0.75);
                        }

                        // The X cursor and its range selection are disabled in the indicator's
                        // area while it is highlighted. They are re-enabled when the pointer
                        // leaves the indicator.
                        hitResult.ChartArea.CursorX.IsUserSelectionEnabled = false;
                        hitResult.ChartArea.CursorX.IsUserEnabled = false;
                    }
                }
            }
            else
            {
                //Выключаем подсветку линии индикатора если есть подсвеченная линия.
                if (this.SelectedIndicator != String.Empty &&
                    chart1.Series.IndexOf(this.SelectedIndicator) != -1)
                {
                    // The pointer is no longer over an indicator, so the saved width and colour
                    // are restored.
                    chart1.Series[this.SelectedIndicator].BorderWidth = this.SelectedIndicatorBorder;
                    chart1.Series[this.SelectedIndicator].Color = this.SelectedIndicatorColor;

                    // The series' ChartArea name is checked against existing areas before
                    // indexing, because the name might not match any area.
                    if(chart1.ChartAreas.IndexOf(chart1.Series[this.SelectedIndicator].ChartArea) != -1)
                    {
                        ChartArea cArea = chart1.ChartAreas[chart1.Series[this.SelectedIndicator].ChartArea];

                        cArea.CursorX.IsUserSelectionEnabled = true;
                        cArea.CursorX.IsUserEnabled = true;
                    }

                    // Clearing the selection makes the next hovered indicator be treated as new.
                    this.SelectedIndicator = String.Empty;
                    this.SelectedIndicatorBorder = 0;
                    this.SelectedIndicatorColor = Color.Transparent;
                }
            }

            #region Тень курсора на осях
            // Hovering over the Y or Y2 axis of ChartArea1 with no button pressed shows a vertical
            // resize cursor. The goto skips the drag handling and the default cursor reset below
            // it.
            if(hitResult.ChartElementType == ChartElementType.Axis ||
                hitResult.ChartElementType == ChartElementType.AxisLabels)
            {
                if(hitResult.ChartArea.Name == "ChartArea1")
                {
                    if(hitResult.Axis.AxisName == AxisName.Y ||
                        hitResult.Axis.AxisName == AxisName.Y2)
                    {
                        if(e.Button == MouseButtons.None)
                        {
                            chart1.Cursor = Cursors.SizeNS;
                            goto DrawPanels;
                        }
                    }
                }
            }

            // Hovering over the X axis of ChartArea1 with no button pressed shows a horizontal
            // resize cursor.
            if(hitResult.ChartElementType == ChartElementType.Axis ||
                hitResult.ChartElementType == ChartElementType.AxisLabels)
            {
                if(hitResult.ChartArea.Name == "ChartArea1"
                    && hitResult.Axis.AxisName == AxisName.X)
                {
                    if(e.Button == MouseButtons.None)
                    {
                        chart1.Cursor = Cursors.SizeWE;
                        goto DrawPanels;
                    }
                }
            }

            // This is a vertical drag that started on the Y or Y2 axis and is still over it with
            // the left button held. Moving up lowers YAxisPadding by 2, down to a floor of 4;
            // moving down raises it by 2, up to a ceiling of 100. Starting at 10, three upward
            // events give 8, 6 and 4, and a fourth is refused because 4-2 is below 4.
            if(Chart1ClickResult != null)
            {
                if(!Chart1ClickPosition.IsEmpty)
                {
                    if(Chart1ClickResult.ChartElementType == ChartElementType.Axis ||
                        Chart1ClickResult.ChartElementType == ChartElementType.AxisLabels)
                    {
                        if(Chart1ClickResult.ChartArea.Name == "ChartArea1"
                            && (Chart1ClickResult.Axis.AxisName == AxisName.Y ||
                            Chart1ClickResult.Axis.AxisName == AxisName.Y2))
                        {
                            if(e.Button == MouseButtons.Left)
                            {
                                if(hitResult.ChartElementType == ChartElementType.Axis ||
                                    hitResult.ChartElementType == ChartElementType.AxisLabels)
                                {
                                    if(hitResult.ChartArea.Name == "ChartArea1"
                                        && (hitResult.Axis.AxisName == AxisName.Y ||
                                        hitResult.Axis.AxisName == AxisName.Y2))
                                    {
                                        if(e.Button == MouseButtons.Left)
                                        {
                                            if(Chart1ClickPosition.Y > e.Y && YAxisPadding - 2 >= 4)
                                            {
                                                YAxisPadding -= 2;
                                                ChangeYAxisScale();
                                            }

                                            if(Chart1ClickPosition.Y < e.Y && YAxisPadding + 2 <= 100)
                                            {
                                                YAxisPadding += 2;
                                                ChangeYAxisScale();
                                            }

                                            // The stored Y is advanced each event so the next
                                            // comparison is against the latest position rather
                                            // than the press point.
                                            Chart1ClickPosition.Y = e.Y;

                                            goto DrawPanels;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // This is a horizontal drag that started on the X axis and is still over it. Moving
            // left (the stored X is greater than the current X) widens the view by 5%; moving
            // right narrows it by 5%. For a view size of 200, left gives 210 and right gives 190.
            if(Chart1ClickResult != null)
            {
                if(!Chart1ClickPosition.IsEmpty)
                {
                    if(Chart1ClickResult.ChartElementType == ChartElementType.Axis ||
                        Chart1ClickResult.ChartElementType == ChartElementType.AxisLabels)
                    {
                        if(Chart1ClickResult.ChartArea.Name == "ChartArea1"
                            && Chart1ClickResult.Axis.AxisName == AxisName.X)
                        {
                            if(e.Button == MouseButtons.Left)
                            {
                                if(hitResult.ChartElementType == ChartElementType.Axis ||
                                    hitResult.ChartElementType == ChartElementType.AxisLabels)
                                {
                                    if(hitResult.ChartArea.Name == "ChartArea1"
                                        && hitResult.Axis.AxisName == AxisName.X)
                                    {
                                        if(e.Button == MouseButtons.Left)
                                        {
                                            if(Chart1ClickPosition.X > e.X) ChangeXAxisScale(chart1.ChartAreas["ChartArea1"].AxisX.ScaleView.Size / 100d * 105, false);
                                            if(Chart1ClickPosition.X < e.X)
                                            {
                                                // ScaleView.Size is NaN when the axis has not been
                                                // zoomed, so Maximum stands in as the full width.
                                                double _ChartSize = double.IsNaN(chart1.ChartAreas["ChartArea1"].AxisX.ScaleView.Size) ? chart1.ChartAreas["ChartArea1"].AxisX.Maximum : chart1.ChartAreas["ChartArea1"].AxisX.ScaleView.Size;
                                                ChangeXAxisScale(_ChartSize / 100d * 95, false);
                                            }

                                            // Like the Y case, the stored X advances each event,
                                            // so every pixel step applies another 5%.
                                            Chart1ClickPosition.X = e.X;

                                            goto DrawPanels;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            #endregion Тень курсора на осях

            // Control.MouseButtons reads the live button state. The default cursor is restored
            // only when no button is held, so a resize cursor survives during a drag.
            if(Control.MouseButtons == MouseButtons.None)
            {
                chart1.Cursor = Cursors.Default;
            }

            // Every path that handled the move jumps here. With the crosshair on, each move
            // repaints so PostPaint redraws it at the new location.
            DrawPanels:

            if(CrossHair_toolStripButton.Checked)
            {
                chart1.Invalidate();
            }
        }
        #endregion Настройки графика MouseMove

        #region Настройки графика MouseUp
        private void chart1_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing any button restores the normal cursor set during axis hover or drag.
            chart1.Cursor = Cursors.Default;
        }
        #endregion Настройки графика MouseUp

        #region Фильтры
        #region Обработка события изменения фильтра свечей.
        /// <summary>
        /// A candle filter change restarts at the first graph page and redraws from Data. Nothing
        /// happens before Data is loaded.
        /// </summary>
        private void Filter_CandlesFilterChanged(object sender, IxriLia.StrategyTester.FilterChangedEventArgs<StrategyInterface.ICandleInfo> e)
        {
            if(Data != null)
            {
                GraphPageNumber = 1;
                DrawChartGraph(Data);
            }
        }
        #endregion Обработка события изменения фильтра свечей.
        #endregion Фильтры

        #region Кнопка отображения окна с настройками
        /// <summary>
        /// Shows the chart settings dialog modally, owned by this form and with the same TopMost
        /// value so it is not hidden behind a topmost tester window. The using block disposes the
        /// dialog after it closes.
        /// </summary>
        private void HChartConfigToolStripButton_Click(object sender, EventArgs e)
        {
            using(TesterChartConfig Form = new TesterChartConfig(TGSettings))
            {
                Form.Owner = this;
                Form.TopMost = TopMost;
                Form.ShowDialog();
             }
        }
        #endregion Кнопка отображения окна с настройками

        #region MainChart Оверлей курсора по графику
        /// <summary>
        /// Draws the crosshair overlay after the chart itself has been painted. It reacts only when
        /// the painted element is the Chart as a whole, so the overlay is drawn once per paint
        /// rather than once per chart element.
        /// </summary>
        private void chart1_PostPaint(object sender, ChartPaintEventArgs e)
        {

            if (e.ChartElement is Chart)
            {
                //Сохраняем ссылку на графику.
                Graphics graphics = e.ChartGraphics.Graphics;

                //Вычисляем ректангл для текущей зоны рисования.

                //Определяем координаты и размеры графической области построения.
                double ViewMinX = chart1.ChartAreas["ChartArea1"].AxisX.ScaleView.ViewMinimum;
                // The visible minimum and maximum of both axes are turned into relative chart
                // positions. Y1 belongs to the lowest visible value, so it lies below Y2 on
                // screen.
                double ViewMaxX = chart1.ChartAreas["ChartArea1"].AxisX.ScaleView.ViewMaximum;
                double ViewMinY = chart1.ChartAreas["ChartArea1"].AxisY.ScaleView.ViewMinimum;
                double ViewMaxY = chart1.ChartAreas["ChartArea1"].AxisY.ScaleView.ViewMaximum;
                float X1 = (float)e.ChartGraphics.GetPositionFromAxis("ChartArea1", AxisName.X, ViewMinX);
                float X2 = (float)e.ChartGraphics.GetPositionFromAxis("ChartArea1", AxisName.X, ViewMaxX);
                float Y1 = (float)e.ChartGraphics.GetPositionFromAxis("ChartArea1", AxisName.Y, ViewMinY);
                float Y2 = (float)e.ChartGraphics.GetPositionFromAxis("ChartArea1", AxisName.Y, ViewMaxY);

                // The rectangle starts at the top-left point (X1, Y2), with a height of Y1 minus
                // Y2 because screen Y grows downwards.
                RectangleF BorderLessChartArea = new RectangleF(X1, Y2, X2 - X1, Y1 - Y2);

                //Конвертируем координаты из координат графика в координаты графического объекта.
                BorderLessChartArea = e.ChartGraphics.GetAbsoluteRectangle(BorderLessChartArea);

                // The pixel rectangle is kept in the areaRectangle field and passed to
                // ChartHelper.GetCursorCrosshairValue below.
                areaRectangle = new Rectangle((int)BorderLessChartArea.X, (int)BorderLessChartArea.Y, (int)BorderLessChartArea.Width,
                    (int)BorderLessChartArea.Height);

                #region Оверлей курсора и возможных фигур рисования.
                //Оверлей курсора и возможных фигур рисования.
                //Выводит после выполнения данных зоной графика.
                if (chart1.Series.FindByName("Price") != null && 
                    chart1.Series["Price"].Points.Count > 0 && 
                    MouseLocation.Y >= 0 && 
                    CrossHair_toolStripButton.Checked)
                {
                    // The overlay needs a non-empty Price series, a pointer location that has been
                    // set, and the crosshair button checked.
                    CrosshairValue CursorCoords = ChartHelper.GetCursorCrosshairValue(hitResult, MouseLocation, areaRectangle, chart1, "ChartArea1", "Price");

                    if (!CursorCoords.IsEmpty )
                    {
                        // At least four Y values are required because the point is read as stock
                        // data in High, Low, Open, Close order.
                        if(CursorCoords.yValues.Length >= 4)
                        {
                            decimal _open = Convert.ToDecimal(CursorCoords.yValues[2]);
                            decimal _low = Convert.ToDecimal(CursorCoords.yValues[1]);
                            decimal _high = Convert.ToDecimal(CursorCoords.yValues[0]);
                            decimal _close = Convert.ToDecimal(CursorCoords.yValues[3]);

                            // The third byte of the decimal's flags word holds its scale, so
                            // _roundTo is the largest number of decimal places among the four
                            // prices. For prices 1.2345 and 1.23 the scales are 4 and 2, so every
                            // label uses "F4".
                            decimal _roundTo = (new Decimal[] { _open, _low, _high, _close }).Max((decimal a) =>
                            {
                                return BitConverter.GetBytes(Decimal.GetBits(a)[3])[2];
                            });

                            // The cursor price is rounded to the same precision as the candle so
                            // the axis label matches the data.
                            string _hair_y_value = Math.Round(Convert.ToDecimal(CursorCoords.yValue), (int)_roundTo).ToString(String.Format("F{0}", _roundTo));

                            Font pFont = chart1.ChartAreas["ChartArea1"].AxisY.LabelStyle.Font;

                            int hair_y_width = (int)graphics.MeasureString(_hair_y_value, pFont).Width + 2;
                            int hair_y_height = (int)graphics.MeasureString(_hair_y_value, pFont).Height + 2;

                            int hair_y_winding_left = 0;
                            int hair_y_winding_right = 0;

                            if(TGSettings.YAxis == VisibleYAxis.Left || TGSettings.YAxis == VisibleYAxis.Both)
                            {
                                // Chart width is divided by 100 as an integer before being
                                // multiplied by the tick mark size. An 850-pixel-wide chart with a
                                // tick size of 1 gives 8 pixels.
                                int y_axis_width = Convert.ToInt32(Math.Round((e.Chart.Size.Width / 100) * chart1.ChartAreas["ChartArea1"].AxisY.MajorTickMark.Size, 0));
                                // The left label sits just outside the plot, past the tick marks.
                                // If that would put it at or left of x = 0, it is placed at the
                                // plot's left edge instead.
                                int hair_y_x = (areaRectangle.X - hair_y_width - y_axis_width) > 0 ? areaRectangle.X - hair_y_width - y_axis_width : areaRectangle.X;
                                // The label box is centred vertically on the pointer; its height
                                // has already been halved with integer division.
                                int hair_y_y = MouseLocation.Y - (int)(Math.Floor((Double)(hair_y_height / 2)));

                                // The horizontal hairline is extended into the left axis by the
                                // tick width minus 5.
                                hair_y_winding_left = y_axis_width - 5;

                                // A five-sided arrow label whose tip points right, 5 pixels beyond
                                // the box at half height. The last point repeats the first.
                                Point[] hair_y_points = new Point[]
                                {
                                    new Point(hair_y_x, hair_y_y), new Point(hair_y_x + hair_y_width, hair_y_y), 
                                    new Point(hair_y_x + hair_y_width + 5, hair_y_y + hair_y_height/2), new Point(hair_y_x + hair_y_width, hair_y_y + hair_y_height), 
                                    new Point(hair_y_x, hair_y_y + hair_y_height), new Point(hair_y_x, hair_y_y) 
                                };

                                graphics.FillPolygon(Brushes.White, hair_y_points);
                                using(Pen borderline = new Pen(Brushes.Black, 1))
                                {
                                    graphics.DrawPolygon(borderline, hair_y_points);
                                }
                                graphics.DrawString(_hair_y_value, pFont, Brushes.Black, hair_y_x + 1, hair_y_y + 1);
                            }

                            if(TGSettings.YAxis == VisibleYAxis.Right || TGSettings.YAxis == VisibleYAxis.Both)
                            {
                                int y2_axis_width = Convert.ToInt32(Math.Round((e.Chart.Size.Width / 100) * chart1.ChartAreas["ChartArea1"].AxisY2.MajorTickMark.Size, 0));
                                // The right label starts just past the plot's right edge plus the
                                // Y2 tick width, with its arrow tip pointing left toward the plot.
                                int hair_y2_x = areaRectangle.X + areaRectangle.Width + y2_axis_width;
                                int hair_y2_y = MouseLocation.Y - (int)(Math.Floor((Double)(hair_y_height / 2)));

                                hair_y_winding_right = y2_axis_width - 5;

                                Point[] hair_y2_points = new Point[]
                                {
                                    new Point(hair_y2_x - 5, hair_y2_y + hair_y_height/2), new Point(hair_y2_x, hair_y2_y), new Point(hair_y2_x + hair_y_width, hair_y2_y), 
                                    new Point(hair_y2_x + hair_y_width, hair_y2_y + hair_y_height), new Point(hair_y2_x, hair_y2_y + hair_y_height), new Point(hair_y2_x - 5, hair_y2_y + hair_y_height/2) 
                                };

                                graphics.FillPolygon(Brushes.White, hair_y2_points);
                                using(Pen borderline = new Pen(Brushes.Black, 1))
                                {
                                    graphics.DrawPolygon(borderline, hair_y2_points);
                                }
                                graphics.DrawString(_hair_y_value, pFont, Brushes.Black, hair_y2_x + 1, hair_y2_y + 1);
                            }

                            //Если линии перекрестия ведут к разным элементам на одном экране
                            using(Pen hair = new Pen(Brushes.DimGray, 1))
                            {
                                hair.DashPattern = new Single[] { 3, 3 };

                                // A dashed horizontal hairline at the pointer's Y, spanning the
                                // plot plus whichever axis extensions were set.
                                graphics.DrawLine(hair, new Point(areaRectangle.X - hair_y_winding_left, MouseLocation.Y),
                                    new Point(areaRectangle.X + areaRectangle.Width + hair_y_winding_right, MouseLocation.Y));
                            }

                            // The X value is an OLE Automation date. The format puts the long time
                            // on the first line, after two spaces, and the short date on the
                            // second line.
                            string _Date = DateTime.FromOADate(CursorCoords.xValue).ToString(String.Format("  {0}\n{1}", 
                                CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern,
                                CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern));
                            Font xFont = chart1.ChartAreas["ChartArea1"].AxisX.LabelStyle.Font;

                            int hair_x_width = (int)graphics.MeasureString(_Date, xFont).Width + 2;
                            int hair_x_height = (int)graphics.MeasureString(_Date, xFont).Height;

                            // The scrollbar height is included only when it is visible, so the
                            // date label always sits below both the scrollbar and the tick marks.
                            int X_Scroll_Size = chart1.ChartAreas["ChartArea1"].AxisX.ScrollBar.IsVisible ? Convert.ToInt32(chart1.ChartAreas["ChartArea1"].AxisX.ScrollBar.Size) : 0;
                            int x_axis_height = Convert.ToInt32(Math.Round((e.Chart.Size.Height / 100) * chart1.ChartAreas["ChartArea1"].AxisX.MajorTickMark.Size, 0));

                            // The date box is centred horizontally on the pointer.
                            int _axis_x = MouseLocation.X - (int)(Math.Floor((Double)(hair_x_width / 2)));
                            int _axis_y = areaRectangle.Y + areaRectangle.Height + X_Scroll_Size + x_axis_height + 2;

                            graphics.FillRectangle(Brushes.White, new Rectangle(_axis_x, _axis_y, hair_x_width, hair_x_height));
                            using(Pen borderline = new Pen(Brushes.Black, 1))
                            {
                                graphics.DrawRectangle(borderline, new Rectangle(_axis_x, _axis_y, hair_x_width, hair_x_height));
                            }
                            graphics.DrawString(_Date, xFont, Brushes.Black, _axis_x + 1, _axis_y);

                            //Если линии перекрестия ведут к разным элементам на одном экране.
                            using(Pen hair = new Pen(Brushes.DimGray, 1))
                            {
                                hair.DashPattern = new Single[] { 3, 3 };

                                // The vertical hairline is drawn in two segments: one through the
                                // plot, and one from below the scrollbar down to the date box.
                                graphics.DrawLine(hair, new Point(MouseLocation.X, areaRectangle.Y + 1),
                                    new Point(MouseLocation.X, areaRectangle.Y + areaRectangle.Height));

                                graphics.DrawLine(hair, new Point(MouseLocation.X, areaRectangle.Y + areaRectangle.Height + X_Scroll_Size + 2),
                                    new Point(MouseLocation.X, _axis_y));
                            }

                            #region Data in right upper corner
                            // The OHLC summary uses the same precision as the cursor price label.
                            string _dataString = String.Format("O: {0} H: {1} L: {2} C: {3}",
                            _open.ToString("F" + _roundTo), _high.ToString("F" + _roundTo), _low.ToString("F" + _roundTo), _close.ToString("F" + _roundTo));

                            Font oFont = chart1.ChartAreas["ChartArea1"].AxisX.LabelStyle.Font;
                            int _paddingW = 5;
                            int o_axis_width = (int)graphics.MeasureString(_dataString, oFont).Width + 2 + (_paddingW * 2);
                            int o_axis_height = (int)graphics.MeasureString(_dataString, oFont).Height + (_paddingW * 2);

                            // The box is anchored 5 pixels inside the plot's top-right corner, and
                            // its width includes 5 pixels of padding on each side.
                            int _o_axis_x = areaRectangle.X + areaRectangle.Width - 5 - o_axis_width;
                            int _o_axis_y = areaRectangle.Y + 5;

                            graphics.FillRectangle(Brushes.White, new Rectangle(_o_axis_x, _o_axis_y, o_axis_width, o_axis_height));
                            using(Pen borderline = new Pen(Brushes.Black, 1))
                            {
                                graphics.DrawRectangle(borderline, new Rectangle(_o_axis_x, _o_axis_y, o_axis_width, o_axis_height));
                            }
                            graphics.DrawString(_dataString, oFont, Brushes.Black, _o_axis_x + 1 + _paddingW, _o_axis_y + _paddingW);
                            #endregion Data in right upper corner
                        }
                    }
                }
                #endregion Оверлей курсора и возможных фигур рисования.
            }
        }
        #endregion MainChart Оверлей курсора по графику

        #region MainChart Оси
        #region chart1 Кнопка приближать все
        private void ZoomAll_ToolStripButton_Click(object sender, EventArgs e)
        {
            // Setting the view size to the axis Maximum shows the whole price range.
            ChangeXAxisScale(chart1.ChartAreas["ChartArea1"].AxisX.Maximum, false);
        }
        #endregion chart1 Кнопка приближать все

        #region ZoomIn_ToolStripButton_Click 

        private void ZoomIn_ToolStripButton_Click(object sender, EventArgs e)
        {
            // Zooms in to 90% of the current view. An unzoomed axis with a NaN size uses Maximum
            // instead, so a view of 300 becomes 270.
            double _ChartSize = double.IsNaN(chart1.ChartAreas["ChartArea1"].AxisX.ScaleView.Size) ? chart1.ChartAreas["ChartArea1"].AxisX.Maximum : chart1.ChartAreas["ChartArea1"].AxisX.ScaleView.Size;
            ChangeXAxisScale(_ChartSize / 100d * 90d, false);
        }

        #endregion ZoomIn_ToolStripButton_Click 

        #region ZoomOut_ToolStripButton_Click 

        private void ZoomOut_ToolStripButton_Click(object sender, EventArgs e)
        {
            // Zooms out to 110% of the current view size, so 300 becomes 330.
            ChangeXAxisScale(chart1.ChartAreas["ChartArea1"].AxisX.ScaleView.Size / 100d * 110d, false);
        }

        #endregion ZoomOut_ToolStripButton_Click 
        #endregion MainChart Оси

        #region Доход с начала тестирования.
        /// <summary>
        /// Rebuilds the account balance chart from the tester statements. Each statement's capital
        /// points go into the series named after its StType, as date and balance pairs. Afterwards
        /// the axes are recalculated and the view is reset to full width.
        /// </summary>
        private void DrawCapitalHistory(List<TesterStatement> Statements)
        {
            //Приостанавливаем рисование графика.
            AccountGraph.SuspendLayout();

            //Очищаем график.
            foreach (Series series in AccountGraph.Series)
            {
                // Points are removed from the end while updates are suspended, then Clear is
                // called, so each series starts empty.
                series.Points.SuspendUpdates();
                while(series.Points.Count > 0)
                    series.Points.RemoveAt(series.Points.Count - 1);
                series.Points.ResumeUpdates();

                series.Points.Clear();

                // Doubled braces produce literal braces, so a pattern such as HH:mm:ss yields the
                // label "#VALX{HH:mm:ss}" on the first line and the date on the second.
                series.AxisLabel = String.Format("#VALX{{{0}}}\n#VALX{{{1}}}",
                            CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern,
                            CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
            }

            foreach (TesterStatement state in Statements)
            {
                #region Статистика счета

                DataPointCollection sPointCollection = AccountGraph.Series[state.StType.ToString()].Points;

                // A statement with no capital entries adds nothing to its series.
                if(state.Capital.Length > 0)
                {
                    foreach (StatementCapital sCapital in state.Capital) sPointCollection.AddXY(sCapital.Date, sCapital.Balance);
                }

                #endregion
            }

            //Возобновляем рисовку графика.
            AccountGraph.ResumeLayout();

            //Форсируем перерасчет значений и прорисовку графика.
            AccountGraph.ChartAreas[0].RecalculateAxesScale();
            // 100 is the full-view value of Change_AccountGraph_XAxisScale. The Y axis is then
            // fitted to the reset view.
            Change_AccountGraph_XAxisScale(100);
            Change_AccountGraph_YAxisScale();
        }
        #endregion Доход с начала тестирования.

        #region Кнопки AccountGraph
        private void CGZoomAll_ToolStripButton_Click(object sender, EventArgs e)
        {
            // 100 shows the whole balance history.
            Change_AccountGraph_XAxisScale(100);
        }

        private void CGZoomIn_ToolStripButton_Click(object sender, EventArgs e)
        {
            // 10 shrinks the view by 10%.
            Change_AccountGraph_XAxisScale(10);
        }

        private void CGZoomOut_ToolStripButton_Click(object sender, EventArgs e)
        {
            // -10 widens the view by 10%.
            Change_AccountGraph_XAxisScale(-10);
        }
        #endregion Кнопки AccountGraph

        #region AccountGraph
        /// <summary>
        /// Zooms AccountGraph's X axis while keeping the centre of the current view fixed. 100
        /// shows the full range, 1 to 99 shrink the view by that percent, and -1 to -99 grow it.
        /// Any other value returns without changes. A view from 100 to 300 with Percent 10 gets
        /// size 180 and, centred on 200, position 110.
        /// </summary>
        private void Change_AccountGraph_XAxisScale(int Percent)
        {
            bool HasChanged = false;

            ChartArea _chartArea = AccountGraph.ChartAreas[0];

            double _viewMinX = _chartArea.AxisX.ScaleView.ViewMinimum;
            double _viewMaxX = _chartArea.AxisX.ScaleView.ViewMaximum;
            double _middleX = _viewMinX + (_viewMaxX - _viewMinX) / 2;
            double _distanceX = _viewMaxX - _viewMinX;
            double _size = 0;

            if(Percent == 100)
            {
                _size = _chartArea.AxisX.Maximum;
            }
            else if(Percent > 0 && Percent < 100)
            {
                // An unzoomed axis reports a NaN size, so the visible distance is used instead.
                _size = double.IsNaN(_chartArea.AxisX.ScaleView.Size) ? _distanceX : _chartArea.AxisX.ScaleView.Size;
                _size = (_size / 100 * (100 - Percent));
            }
            else if(Percent < 0 && Percent > -100)
            {
                _size = double.IsNaN(_chartArea.AxisX.ScaleView.Size) ? _distanceX : _chartArea.AxisX.ScaleView.Size;
                _size = (_size / 100 * (100 + Math.Abs(Percent)));
            }
            else return;

            // The size is capped at Maximum, and a NaN result also falls back to Maximum, so the
            // view never grows past the axis.
            if(Double.IsNaN(_size)) _size = _chartArea.AxisX.Maximum;
            if(_size > _chartArea.AxisX.Maximum) _size = _chartArea.AxisX.Maximum;

            // The change is recorded before the assignment, because comparing afterwards would
            // always find them equal.
            if(_chartArea.AxisX.ScaleView.Size != _size) HasChanged = true;
            _chartArea.AxisX.ScaleView.Size = _size;

            double _positionX = _middleX - (_chartArea.AxisX.ScaleView.Size / 2);
            // The position is clamped to start at 0 and to end no later than Maximum.
            if(_positionX < 0) _positionX = 0;
            else if(_positionX + _chartArea.AxisX.ScaleView.Size > _chartArea.AxisX.Maximum) _positionX = _chartArea.AxisX.Maximum - _chartArea.AxisX.ScaleView.Size;

            // Position and Y scaling are updated only when the size or position actually changed.
            if(_chartArea.AxisX.ScaleView.Position != _positionX || HasChanged)
            {
                _chartArea.AxisX.ScaleView.Position = _positionX;

                Change_AccountGraph_YAxisScale();
            }
        }
        #endregion AccountGraph
    }
}
