/*
 * Handles mouse, paint, toolbar and menu events for the trading chart, whose main plot is the
 * chart area named "ChartArea1". Mouse moves hit-test the chart and store the result and pointer
 * position in form fields. Those moves also highlight indicator series, set resize cursors over
 * the axes, and rescale an axis while a press on it is dragged. The paint handler reads the same
 * fields to draw the crosshair, its axis labels and an OHLC summary, and stores the plot rectangle
 * in areaRectangle. Zoom buttons go through ChangeXAxisScale, and the indicator menus edit
 * TLSettings.Indicators and then call ReDrawIndicator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using IxriLia.Components;
using IxriLia.Components.Charting;
using IxriLia.Dialogs.Components;
using IxriLia.Dialogs.Helpers;
using IxriLia.Properties;
using HistoryProviders;
using System.Windows.Forms.DataVisualization.Charting;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Xml.XPath;
using Font = System.Drawing.Font;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using System.Drawing;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm : Form
    {
        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/dd456652.aspx
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chart1_MouseMove(object sender, MouseEventArgs e)
        {
            /// http://msdn.microsoft.com/en-us/library/dd456635.aspx
            hitResult = chart1.HitTest(e.X, e.Y);

            // The pointer position is kept in a field so chart1_PostPaint can draw the crosshair
            // where the mouse is now.
            MouseLocation = e.Location;

            // Only a data point of a series can start a highlight. Any other hit, including empty
            // space, falls to the else branch, which restores the series highlighted before.
            if (hitResult.ChartElementType == ChartElementType.DataPoint && hitResult.Series != null)
            {
                // Indicator series names look like "IND_<digits>_<text>". For example "IND_3_SMA"
                // matches, while "Price" does not, so the price series is never highlighted here.
                var indicatorRegex = new Regex(@"^(IND)_(\d+)_(.+)$");
                if (indicatorRegex.Match(hitResult.Series.Name).Success)
                {
                    // Highlighting happens only when the pointer reaches a different indicator.
                    // Without this check, every move over the same series would add another pixel
                    // of width or blend its color again.
                    if (SelectedIndicator != hitResult.Series.Name)
                    {
                        /// восстановим индикатор, который был выбран перед предыдущим
                        if (SelectedIndicator != string.Empty && chart1.Series.IndexOf(SelectedIndicator) != -1)
                        {
                            // Puts back the saved width and color of the old indicator before its
                            // name is replaced by the new one.
                            chart1.Series[SelectedIndicator].BorderWidth = SelectedIndicatorBorder;
                            chart1.Series[SelectedIndicator].Color = SelectedIndicatorColor;
                        }

                        /// запомним текущий выделенный индикатор
                        SelectedIndicator = hitResult.Series.Name;
                        // The original width and color are saved before they change, so the
                        // restore steps can undo the highlight exactly.
                        SelectedIndicatorBorder = hitResult.Series.BorderWidth;
                        SelectedIndicatorColor = hitResult.Series.Color;

                        // Line, fast-line and range series are highlighted by making them one
                        // pixel thicker. Other chart types keep their width and get a blended
                        // color instead.
                        if (hitResult.Series.ChartType == SeriesChartType.Line || hitResult.Series.ChartType == SeriesChartType.FastLine || 
                            hitResult.Series.ChartType == SeriesChartType.Range)
                        {
                            hitResult.Series.BorderWidth = hitResult.Series.BorderWidth + 1;
                        }
                        else
                        {
                            // The new color comes from FormHelper.BlendColors with white and a
                            // factor of 0.75. The original color stays in SelectedIndicatorColor
                            // for the restore.
                            hitResult.Series.Color = FormHelper.BlendColors(hitResult.Series.Color, Color.White, 0.75);
                        }

                        /// исключим перемещение курсора и выделение области по оси "Х"
                        hitResult.ChartArea.CursorX.IsUserSelectionEnabled = false;
                        // While an indicator is highlighted, the X cursor and X range selection of
                        // its area are switched off. They are switched back on when the pointer
                        // leaves the indicator.
                        hitResult.ChartArea.CursorX.IsUserEnabled = false;
                    }
                }
            }
            else if (SelectedIndicator != string.Empty && chart1.Series.IndexOf(SelectedIndicator) != -1)
            {
                /// восстановим индикатор, который был выбран перед предыдущим
                chart1.Series[SelectedIndicator].BorderWidth = SelectedIndicatorBorder;
                chart1.Series[SelectedIndicator].Color = SelectedIndicatorColor;

                // The series stores its area as a name, so that area is looked up and re-enabled
                // only if it still exists in chart1.ChartAreas.
                if (chart1.ChartAreas.IndexOf(chart1.Series[SelectedIndicator].ChartArea) != -1)
                {
                    ChartArea chartArea = chart1.ChartAreas[chart1.Series[SelectedIndicator].ChartArea];
                    chartArea.CursorX.IsUserSelectionEnabled = true;
                    chartArea.CursorX.IsUserEnabled = true;
                }

                // An empty name with zero width and a transparent color means nothing is
                // highlighted. The empty name makes both restore guards fail until a new indicator
                // is hit.
                SelectedIndicator = string.Empty;
                SelectedIndicatorBorder = 0;
                SelectedIndicatorColor = Color.Transparent;
            }

            // cursorHandled lets only the first matching block below act on the cursor or the
            // scale. The last block resets the cursor to Default only when no block acted.
            bool cursorHandled = false;

            // Hovering over the Y or Y2 axis of ChartArea1 with no button pressed shows a vertical
            // resize cursor, which matches the Y-drag rescaling below.
            if (hitResult.ChartElementType == ChartElementType.Axis || hitResult.ChartElementType == ChartElementType.AxisLabels)
            {
                if (hitResult.ChartArea.Name == "ChartArea1" &&
    (hitResult.Axis.AxisName == AxisName.Y || hitResult.Axis.AxisName == AxisName.Y2))
                {
                    if (e.Button == MouseButtons.None)
                    {
                        chart1.Cursor = Cursors.SizeNS;

                        cursorHandled = true;
                    }
                }
            }

            // Hovering over the X axis of ChartArea1 with no button pressed shows a horizontal
            // resize cursor, which matches the X-drag zoom below.
            if (!cursorHandled && (hitResult.ChartElementType == ChartElementType.Axis || hitResult.ChartElementType == ChartElementType.AxisLabels))
            {
                if (hitResult.ChartArea.Name == "ChartArea1" && hitResult.Axis.AxisName == AxisName.X && e.Button == MouseButtons.None)
                {
                    chart1.Cursor = Cursors.SizeWE;

                    cursorHandled = true;
                }
            }

            // Chart1ClickResult and Chart1ClickPosition hold the hit result and point of the
            // stored press. A drag acts only when both the press and the current pointer are on
            // the same axis of ChartArea1 and the left button is held.
            var clickResult = Chart1ClickResult;

            if (!cursorHandled && clickResult != null && !Chart1ClickPosition.IsEmpty)
            {
                if (clickResult.ChartElementType == ChartElementType.Axis ||
                    clickResult.ChartElementType == ChartElementType.AxisLabels)
                {
                    if (clickResult.ChartArea.Name == "ChartArea1" &&
                        (clickResult.Axis.AxisName == AxisName.Y || clickResult.Axis.AxisName == AxisName.Y2))
                    {
                        if (e.Button == MouseButtons.Left)
                        {
                            if (hitResult.ChartElementType == ChartElementType.Axis ||
                                hitResult.ChartElementType == ChartElementType.AxisLabels)
                            {
                                if (hitResult.ChartArea.Name == "ChartArea1" &&
                                    (hitResult.Axis.AxisName == AxisName.Y || hitResult.Axis.AxisName == AxisName.Y2))
                                {
                                    if (e.Button == MouseButtons.Left)
                                    {
                                        // Moving up (stored Y greater than current Y) lowers
                                        // YAxisPadding by 2, and moving down raises it by 2,
                                        // always within 4..100. For example, padding 10 and an
                                        // upward move give 8 and a rescale. At 4, an upward move
                                        // changes nothing because 2 < 4.
                                        if (Chart1ClickPosition.Y > e.Y && YAxisPadding - 2 >= 4)
                                        {
                                            YAxisPadding -= 2;

                                            ChangeYAxisScale();
                                        }

                                        if (Chart1ClickPosition.Y < e.Y && YAxisPadding + 2 <= 100)
                                        {
                                            YAxisPadding += 2;

                                            ChangeYAxisScale();
                                        }

                                        // The stored Y moves to the current pointer, so each
                                        // mouse-move event gives at most one step of 2 however far
                                        // the mouse travelled.
                                        Chart1ClickPosition.Y = e.Y;

                                        cursorHandled = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (!cursorHandled && clickResult != null && !Chart1ClickPosition.IsEmpty)
            {
                if (clickResult.ChartElementType == ChartElementType.Axis ||
                    clickResult.ChartElementType == ChartElementType.AxisLabels)
                {
                    if (clickResult.ChartArea.Name == "ChartArea1" && clickResult.Axis.AxisName == AxisName.X &&
                        e.Button == MouseButtons.Left)
                    {
                        if (hitResult.ChartElementType == ChartElementType.Axis ||
                            hitResult.ChartElementType == ChartElementType.AxisLabels)
                        {
                            if (hitResult.ChartArea.Name == "ChartArea1" && hitResult.Axis.AxisName == AxisName.X &&
                                e.Button == MouseButtons.Left)
                            {
                                // Moving left sets the X view size to 105% of the current size,
                                // and moving right sets it to 95%. For example, 200 becomes 210 or
                                // 190. Only the rightward case replaces a NaN size (view not
                                // zoomed) with AxisX.Maximum first.
                                if (Chart1ClickPosition.X > e.X)
                                {
                                    ChangeXAxisScale(chart1.ChartAreas["ChartArea1"].AxisX.ScaleView.Size / 100D * 105D, false);
                                }

                                if (Chart1ClickPosition.X < e.X)
                                {
                                    double chartWidthForDr = double.IsNaN(chart1.ChartAreas["ChartArea1"].AxisX.ScaleView.Size)
                                                                ? chart1.ChartAreas["ChartArea1"].AxisX.Maximum
                                                                : chart1.ChartAreas["ChartArea1"].AxisX.ScaleView.Size;
                                    ChangeXAxisScale(chartWidthForDr / 100D * 95D, false);
                                }

                                // The stored X is reset to the pointer, so the next event measures
                                // from here and each event applies one 5% step.
                                Chart1ClickPosition.X = e.X;

                                cursorHandled = true;
                            }
                        }
                    }
                }
            }

            // Control.MouseButtons reads the live button state, so the cursor is not reset to
            // Default while any button is still held during a drag.
            if (!cursorHandled && Control.MouseButtons == MouseButtons.None)
            {
                chart1.Cursor = Cursors.Default;
            }

            // The crosshair is drawn only in PostPaint, so with the crosshair button checked every
            // move forces a repaint at the new MouseLocation.
            if (CrossHair_toolStripButton.Checked == true)
            {
                chart1.Invalidate();
            }
        }

        /// <summary>
        /// страница по курсору https://msdn.microsoft.com/en-us/library/dd456651.aspx
        /// style of a cross chair
        /// https://msdn.microsoft.com/en-us/library/dd489327.aspx
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chart1_PostPaint(object sender, ChartPaintEventArgs e)
        {
            // PostPaint is raised for chart elements. Acting only for the Chart element draws the
            // overlay once per paint, on top of everything else.
            if (e.ChartElement is Chart)
            {
                Graphics currentGraphics = e.ChartGraphics.Graphics;

                /// координаты рабочей области
                double startX = chart1.ChartAreas["ChartArea1"].AxisX.ScaleView.ViewMinimum;
                // The visible axis range of ChartArea1 is turned into relative chart positions,
                // then into absolute pixels, to get the plot rectangle.
                double endX = chart1.ChartAreas["ChartArea1"].AxisX.ScaleView.ViewMaximum;
                double startY = chart1.ChartAreas["ChartArea1"].AxisY.ScaleView.ViewMinimum;
                double endY = chart1.ChartAreas["ChartArea1"].AxisY.ScaleView.ViewMaximum;

                var screenStartX = (float) e.ChartGraphics.GetPositionFromAxis("ChartArea1", AxisName.X, startX);
                var screenEndX = (float) e.ChartGraphics.GetPositionFromAxis("ChartArea1", AxisName.X, endX);
                var screenStartY = (float) e.ChartGraphics.GetPositionFromAxis("ChartArea1", AxisName.Y, startY);
                var screenEndY = (float) e.ChartGraphics.GetPositionFromAxis("ChartArea1", AxisName.Y, endY);

                // Relative Y grows downward, so the top edge is the position of the largest
                // visible value. The height is screenStartY - screenEndY.
                var relativeRectangle = new RectangleF(screenStartX,
                                       screenEndY,
                                       screenEndX - screenStartX,
                                       screenStartY - screenEndY);

                /// https://msdn.microsoft.com/en-us/library/dd489296(v=vs.110).aspx
                var absolutRectangle = e.ChartGraphics.GetAbsoluteRectangle(relativeRectangle);

                // Pixel values are cut to whole numbers. The rectangle is kept in areaRectangle
                // and also passed to ChartHelper.GetCursorCrosshairValue.
                areaRectangle = new Rectangle((int)absolutRectangle.X, 
                                              (int)absolutRectangle.Y, 
                                              (int)absolutRectangle.Width,
                                              (int)absolutRectangle.Height); 

                /// выведем Crossair
                if (chart1.Series.FindByName("Price") != null && chart1.Series["Price"].Points.Count > 0)
                {
                    // Nothing is drawn unless a "Price" series with points exists, MouseLocation.Y
                    // is not negative, and the crosshair button is checked.
                    if (MouseLocation.Y >= 0 && CrossHair_toolStripButton.Checked == true)
                    {
                        /// получим значения для полосок
                        CrosshairValue crosshairValue = ChartHelper.GetCursorCrosshairValue(hitResult, MouseLocation, areaRectangle, chart1, "ChartArea1", "Price");

                        // An empty crosshair value, or fewer than four Y values, leaves the chart
                        // without any overlay.
                        if (!crosshairValue.IsEmpty)
                        {
                            // The Y values are read by index as high (0), low (1), open (2) and
                            // close (3). The tooltip then prints them in O, H, L, C order.
                            if (crosshairValue.yValues.Length >= 4)
                            {
                                var oValue = Convert.ToDecimal(crosshairValue.yValues[2]);
                                var lValue = Convert.ToDecimal(crosshairValue.yValues[1]);
                                var hValue = Convert.ToDecimal(crosshairValue.yValues[0]);
                                var cValue = Convert.ToDecimal(crosshairValue.yValues[3]);

                                // The third byte of a decimal's flags word is its scale, the count
                                // of digits after the point. The highest scale of the four prices
                                // becomes the precision. For example, 101.5, 102.25, 100 and
                                // 101.125 give scales 1, 2, 0 and 3, so the precision is 3.
                                var yPrecision = (decimal)(new[] { oValue, lValue, hValue, cValue }).Max(a => BitConverter.GetBytes(decimal.GetBits(a)[3])[2]);
                                /// получим отображения значения по оси Y
                                var yValue = Math.Round(Convert.ToDecimal(crosshairValue.yValue), (int)yPrecision).ToString(string.Format("F{0}", yPrecision));
                                /// получим размер выводимого значения
                                Font font = chart1.ChartAreas["ChartArea1"].AxisY.LabelStyle.Font;
                                // The label box is the measured text size plus 2 pixels each way,
                                // so the border does not touch the text.
                                int stringWidth = (int)currentGraphics.MeasureString(yValue, font).Width + 2;
                                int stringHeight = (int)currentGraphics.MeasureString(yValue, font).Height + 2;
                                int paddingLeft = 0;
                                int paddingRight = 0;

                                /// слева должен выводится
                                if (TLSettings.YAxis == VisibleYAxis.Left || TLSettings.YAxis == VisibleYAxis.Both)
                                {
                                    /// справка https://msdn.microsoft.com/ru-ru/library/dd456659(v=vs.110).aspx
                                    /// ширина панели с осью Y
                                    int yAxisAreaWidth = Convert.ToInt32(Math.Round(e.Chart.Size.Width / 100 * chart1.ChartAreas["ChartArea1"].AxisY.MajorTickMark.Size, 0));
                                    /// начало строки с выводимым значением
                                    int stringStart = areaRectangle.X - stringWidth - yAxisAreaWidth;
                                    // The left label is placed left of the plot, past the width
                                    // derived from the Y axis tick-mark size, which is a
                                    // percentage of the chart width. If its start would be 0 or
                                    // less, it moves inside the plot at areaRectangle.X.
                                    int stringLeftPosition = stringStart > 0 ? stringStart : areaRectangle.X;
                                    // The label is centred vertically on the pointer's Y, half its
                                    // height above it.
                                    int stringTopPosition = MouseLocation.Y - (int)Math.Floor((double)(stringHeight / 2));

                                    // The horizontal crosshair line is later extended left by this
                                    // amount, so it reaches close to the label instead of stopping
                                    // at the plot edge.
                                    paddingLeft = yAxisAreaWidth - 5;

                                    // The six points trace a box with a 5-pixel arrow tip on its
                                    // right side pointing into the plot. The last point repeats
                                    // the first to close the outline.
                                    Point[] labelPoints = new Point[6] {
                                                            new Point(stringLeftPosition,stringTopPosition),
                                                            new Point(stringLeftPosition+stringWidth,stringTopPosition),
                                                            new Point(stringLeftPosition+stringWidth+5, stringTopPosition+(int)Math.Floor((double)(stringHeight/2))),
                                                            new Point(stringLeftPosition+stringWidth,stringTopPosition+stringHeight),
                                                            new Point(stringLeftPosition,stringTopPosition+stringHeight),
                                                            new Point(stringLeftPosition,stringTopPosition)};

                                    /// очистим область
                                    currentGraphics.FillPolygon(Brushes.White, labelPoints);

                                    // The pen is disposed after drawing. Brushes.Black is a shared
                                    // system brush and is not disposed.
                                    using (Pen areePen = new Pen(Brushes.Black))
                                    {
                                        currentGraphics.DrawPolygon(areePen, labelPoints);
                                    }

                                    // A 1-pixel offset keeps the text inside the drawn border.
                                    currentGraphics.DrawString(yValue, font, Brushes.Black, stringLeftPosition + 1, stringTopPosition + 1);
                                }

                                if (TLSettings.YAxis == VisibleYAxis.Right || TLSettings.YAxis == VisibleYAxis.Both)
                                {
                                    // The right label uses the Y2 tick-mark size. It starts right
                                    // of the plot plus that width and has its arrow tip 5 pixels
                                    // to the left of the box.
                                    int yAxisAreaWidth = Convert.ToInt32(Math.Round(e.Chart.Size.Width / 100 * chart1.ChartAreas["ChartArea1"].AxisY2.MajorTickMark.Size, 0));
                                    int stringLeftPosition = areaRectangle.X + areaRectangle.Width + yAxisAreaWidth;
                                    int stringTopPosition = MouseLocation.Y - (int)Math.Floor((double)(stringHeight / 2));

                                    // paddingRight stays 0 when the right axis is hidden. The same
                                    // holds for paddingLeft, so the line then ends at that plot
                                    // edge.
                                    paddingRight = yAxisAreaWidth - 5;

                                    Point[] labelPoints = new Point[6] {
                                                            new Point(stringLeftPosition-5,stringTopPosition+(int)Math.Floor((double)(stringHeight/2))),
                                                            new Point(stringLeftPosition,stringTopPosition),
                                                            new Point(stringLeftPosition+stringWidth,stringTopPosition),
                                                            new Point(stringLeftPosition+stringWidth,stringTopPosition+stringHeight),
                                                            new Point(stringLeftPosition,stringTopPosition+stringHeight),
                                                            new Point(stringLeftPosition-5, stringTopPosition+(int)Math.Floor((double)(stringHeight/2)))};

                                    /// очистим область
                                    currentGraphics.FillPolygon(Brushes.White, labelPoints);

                                    using (Pen areePen = new Pen(Brushes.Black))
                                    {
                                        currentGraphics.DrawPolygon(areePen, labelPoints);
                                    }

                                    currentGraphics.DrawString(yValue, font, Brushes.Black, stringLeftPosition + 1, stringTopPosition + 1);
                                }

                                // A dashed pen (3 pixels on, 3 off) draws the horizontal line
                                // across the plot at the pointer's Y, widened by both paddings.
                                using (Pen crosshairPen = new Pen(Brushes.DimGray))
                                {
                                    crosshairPen.DashPattern = new float[] { 3, 3 }; // make Dashed line

                                    /// Горизонтальная линия
                                    currentGraphics.DrawLine(crosshairPen,
                                                             new Point(areaRectangle.X - paddingLeft, MouseLocation.Y),
                                                             new Point(areaRectangle.X + areaRectangle.Width + paddingRight, MouseLocation.Y));
                                }

                                /// получим отображения значения по оси X
                                var xValue = DateTime.FromOADate(crosshairValue.xValue)
                                    .ToString(string.Format("  {0}\n{1}",
                                    CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern,
                                    CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern));


                                /// получим размер выводимого значения
                                Font xAxisfont = chart1.ChartAreas["ChartArea1"].AxisX.LabelStyle.Font;
                                // The X label has two lines from the current culture: the long
                                // time, then the short date, taken from the OLE Automation date of
                                // the crosshair X value. Its measured height covers both lines.
                                int xAxisStringWidth = (int)currentGraphics.MeasureString(xValue, xAxisfont).Width + 2;
                                int xAxisStringHeight = (int)currentGraphics.MeasureString(xValue, xAxisfont).Height;

                                // The scrollbar height counts only when the scrollbar is visible,
                                // so the date label sits below it rather than over it.
                                int xAxisHeight = chart1.ChartAreas["ChartArea1"].AxisX.ScrollBar.IsVisible ?
                                                  Convert.ToInt32(chart1.ChartAreas["ChartArea1"].AxisX.ScrollBar.Size) : 0;

                                /// высота панели с осью X
                                int xAxisAreaHeight = Convert.ToInt32(Math.Round(e.Chart.Size.Height / 100 * chart1.ChartAreas["ChartArea1"].AxisX.MajorTickMark.Size, 0));
                                // This is the label's left edge, chosen so the label is centred
                                // horizontally on the pointer.
                                int xStringTopPosition = MouseLocation.X - (int)Math.Floor((double)(xAxisStringWidth / 2));
                                // The label top lies below the plot, the scrollbar and the X
                                // tick-mark height (a percentage of chart height), plus a 2-pixel
                                // gap.
                                int yStringTopPosition = areaRectangle.Y + areaRectangle.Height + xAxisHeight + xAxisAreaHeight + 2;


                                // The label is drawn in three steps: white fill first to cover
                                // what lies beneath, then the black border, then the text.
                                currentGraphics.FillRectangle(Brushes.White, new Rectangle(xStringTopPosition, yStringTopPosition, xAxisStringWidth, xAxisStringHeight));

                                using (Pen rectanglePen = new Pen(Brushes.Black))
                                {
                                    currentGraphics.DrawRectangle(rectanglePen, new Rectangle(xStringTopPosition, yStringTopPosition, xAxisStringWidth, xAxisStringHeight));
                                }

                                currentGraphics.DrawString(xValue, xAxisfont, Brushes.Black, xStringTopPosition + 1, yStringTopPosition);

                                // Two vertical dashed lines are drawn: one across the plot, and
                                // one from just below the scrollbar down to the date label. The
                                // scrollbar itself is left uncovered.
                                using (Pen crosshairPen = new Pen(Brushes.DimGray))
                                {
                                    crosshairPen.DashPattern = new float[] { 3, 3 }; // make Dashed line

                                    /// вертикальная линия
                                    currentGraphics.DrawLine(crosshairPen,
                                                             new Point(MouseLocation.X, areaRectangle.Y + 1),
                                                             new Point(MouseLocation.X, areaRectangle.Y + areaRectangle.Height));

                                    /// вертикальная линия в контрольной области
                                    currentGraphics.DrawLine(crosshairPen,
                                                             new Point(MouseLocation.X, areaRectangle.Y + areaRectangle.Height + xAxisHeight + 2),
                                                             new Point(MouseLocation.X, yStringTopPosition));
                                }

                                /// выведем информацию по бару
                                string tooltipString = string.Format("O: {0} H: {1} L: {2} C: {3}", 
                                                    oValue.ToString("F" + yPrecision),
                                                    hValue.ToString("F" + yPrecision),
                                                    lValue.ToString("F" + yPrecision),
                                                    cValue.ToString("F" + yPrecision));
                                /// получим размер выводимого значения
                                Font tooltipFont = chart1.ChartAreas["ChartArea1"].AxisX.LabelStyle.Font;
                                // The OHLC summary sits in the plot's top-right corner, 5 pixels
                                // in from the right and top edges. It also has 5 pixels of inner
                                // padding on each side.
                                int tooltipPadding = 5;
                                int tooltipStringWidth = (int)currentGraphics.MeasureString(tooltipString, tooltipFont).Width + 2 + tooltipPadding*2;
                                int tooltipStringHeight = (int)currentGraphics.MeasureString(tooltipString, tooltipFont).Height + tooltipPadding * 2;
                                // The left edge is the plot's right edge minus the padding and the
                                // box width. For example, X 50, width 600 and box width 180 give
                                // 50 + 600 - 5 - 180 = 465.
                                int tooltipStringLeftTopPosition = areaRectangle.X + areaRectangle.Width - tooltipPadding - tooltipStringWidth;
                                int tooltipStringRightTopPosition = areaRectangle.Y + tooltipPadding;

                                currentGraphics.FillRectangle(Brushes.White, new Rectangle(tooltipStringLeftTopPosition, tooltipStringRightTopPosition, tooltipStringWidth, tooltipStringHeight));

                                using (Pen rectanglePen = new Pen(Brushes.Black))
                                {
                                    currentGraphics.DrawRectangle(rectanglePen, new Rectangle(tooltipStringLeftTopPosition, tooltipStringRightTopPosition, tooltipStringWidth, tooltipStringHeight));
                                }

                                currentGraphics.DrawString(tooltipString, tooltipFont, Brushes.Black, tooltipStringLeftTopPosition + 1 + tooltipPadding, tooltipStringRightTopPosition + tooltipPadding);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/dd456647.aspx
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ZoomIn_ToolStripButton_Click(object sender, EventArgs e)
        {
            // A NaN view size means the axis is not zoomed, so the full AxisX.Maximum is the base.
            // The new size is 90% of it: for example, 500 becomes 450.
            double chartWidthForDr = double.IsNaN(chart1.ChartAreas["ChartArea1"].AxisX.ScaleView.Size)
                                        ? chart1.ChartAreas["ChartArea1"].AxisX.Maximum
                                        : chart1.ChartAreas["ChartArea1"].AxisX.ScaleView.Size;
            ChangeXAxisScale(chartWidthForDr / 100D * 90D, false);
        }

        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/dd456691.aspx
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ZoomOut_ToolStripButton_Click(object sender, EventArgs e)
        {
            // The new view size is 110% of the current one: for example, 450 becomes 495. No NaN
            // fallback is applied here.
            ChangeXAxisScale(chart1.ChartAreas["ChartArea1"].AxisX.ScaleView.Size / 100D * 110D, false);
        }

        private void ZoomAll_ToolStripButton_Click(object sender, EventArgs e)
        {
            // Requests a view size equal to AxisX.Maximum, the largest size these zoom steps use.
            ChangeXAxisScale(chart1.ChartAreas["ChartArea1"].AxisX.Maximum, false);
        }


        /// <summary>
        /// Общие настройки графика 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HChartConfigToolStripButton_Click(object sender, EventArgs e)
        {
            // The settings dialog is modal, owned by this form, and copies its TopMost state so it
            // is not hidden behind the form. The dialog result is not checked, and the dialog is
            // disposed after closing.
            using (TradingLogChartConfig dlg = new TradingLogChartConfig(TLSettings) { Owner = this, TopMost = TopMost })
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Пересчитываем размеры областей
        /// </summary>
        private void RecalculateAreasSize()
        {
            // Only visible areas take part in the layout. Hidden areas keep their old position.
            int StrategyControlsAddToForm = chart1.ChartAreas.Count(a => a.Visible == true);
            /// зазор между областями для индикаторов
            float gapSize = 0.5F;

            // A single visible area takes 99% of the chart height. Its Y position is not changed
            // here.
            if (StrategyControlsAddToForm == 1)
            {
                chart1.ChartAreas[0].Position.Height = 99;
            }
            else if (StrategyControlsAddToForm > 1)
            {
                // Heights are weights: 84 for the main area and 16 for each indicator area, scaled
                // so they sum to 100 minus two gaps (99). For example, three areas: sum 116,
                // factor 99/116 ≈ 0.853, main ≈ 71.7, each indicator ≈ 13.7.
                float MainAreaHeight = 84;
                float IndAreaHeight = 16;
                float areasSum = MainAreaHeight + (IndAreaHeight * (StrategyControlsAddToForm - 1));
                float areasSumPoints = 100 - (gapSize * 2);
                float areasCoffeicient = areasSumPoints / areasSum;

                float newHeight = gapSize;

                // Areas are stacked in collection order, starting at the gap size. Each Y is the
                // running sum of the heights above it. In the example, the tops are 0.5, 72.2 and
                // 85.9, and the stack ends at 99.5.
                foreach (ChartArea myCA in chart1.ChartAreas.Where(a => a.Visible == true))
                {
                    if (myCA.Name == "ChartArea1")
                    {
                        myCA.Position.Height = MainAreaHeight * areasCoffeicient;
                    }
                    else
                    {
                        myCA.Position.Height = IndAreaHeight * areasCoffeicient;
                        // The two assignments cancel out in value, but each one writes
                        // ScaleView.Position again.
                        myCA.AxisX.ScaleView.Position += 0.1;
                        myCA.AxisX.ScaleView.Position -= 0.1;
                    }

                    myCA.Position.Y = newHeight;
                    newHeight += myCA.Position.Height;
                }
            }

            // Axis visibility applies to every area, hidden ones included. The Y axis shows on the
            // left and Y2 on the right, following the TLSettings.YAxis choice.
            foreach (ChartArea MyCA in chart1.ChartAreas)
            {
                MyCA.AxisY.MajorTickMark.Enabled = (TLSettings.YAxis == VisibleYAxis.Left || TLSettings.YAxis == VisibleYAxis.Both);
                MyCA.AxisY.LabelStyle.Enabled = (TLSettings.YAxis == VisibleYAxis.Left || TLSettings.YAxis == VisibleYAxis.Both);
                MyCA.AxisY2.LabelStyle.Enabled = (TLSettings.YAxis == VisibleYAxis.Right || TLSettings.YAxis == VisibleYAxis.Both);
                MyCA.AxisY2.MajorTickMark.Enabled = (TLSettings.YAxis == VisibleYAxis.Right || TLSettings.YAxis == VisibleYAxis.Both);
            }

            // The Y scale is recalculated last, after area heights and axis visibility have
            // changed.
            ChangeYAxisScale();
        }

        private void THCM_Refresh_toolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reloads the chart data through UpdateChartData.
            UpdateChartData();
        }

        private void THCM_SaveImage_toolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saving, copying, previewing and printing all go through extension methods on chart1.
            chart1.ExtensionSaveImage();
        }

        private void THCM_CopyToClipboard_toolStripMenuItem_Click(object sender, EventArgs e)
        {
            chart1.ExtensionCopyToClipboard();
        }

        private void THCM_PrintPreview_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            chart1.ExtensionPrintPreview();
        }

        private void THCM_Print_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            chart1.ExtensionPrint();
        }

        private void THCM_ShowVolume_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The handler only flips the setting; it does not redraw anything itself.
            TLSettings.ShowVolume = !TLSettings.ShowVolume;
        }

        private void THCM_ShowTrades_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Flips the ShowPosSize setting and nothing else.
            TLSettings.ShowPosSize = !TLSettings.ShowPosSize;
        }

        /// Таймфрейм
        private void THCM_SetTimeframe_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The item's Tag holds the timeframe value. Items with a null Tag are ignored.
            // Convert.ToInt32 accepts a number or a numeric string and throws FormatException for
            // other text.
            if (sender is ToolStripMenuItem)
            {
                var tswi = (ToolStripMenuItem)sender;

                if (tswi.Tag != null)
                {
                    int tag = Convert.ToInt32(tswi.Tag);

                    TLSettings.TimeframeValue = tag;
                }
            }
        }

        private void THCM_SetPriceType_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                var tswi = (ToolStripMenuItem)sender;

                if (tswi.Tag != null)
                {
                    int tag = Convert.ToInt32(tswi.Tag);

                    // Same pattern as the timeframe handler, but the Tag value becomes
                    // TLSettings.GraphTypeValue.
                    TLSettings.GraphTypeValue = tag;
                }
            }
        }

        private void CreateIndicatorsMenu()
        {
            /// Find all classes derived from:
            List<IChartIndicator> classList = ChartIndicator.GetIndicators();

            /// List of all indicators
            var dropDownMenu = new ToolStripDropDownMenu();

            // Two separate items are built per indicator, because a ToolStripItem can belong to
            // only one menu at a time. The Tag holds the indicator's Type, so the click handler
            // can create a fresh instance.
            foreach (IChartIndicator ii in classList)
            {
                /// для кнопки
                var dropDownItemButton = new ToolStripMenuItem(ii.Name, null, AddIndicator_MenuItem_Click)
                { Tag = ii.GetType() };

                dropDownMenu.Items.Add(dropDownItemButton);

                /// для меню с вкладки
                var dropDownItem = new ToolStripMenuItem(ii.Name, null, AddIndicator_MenuItem_Click)
                { Tag = ii.GetType() };

                THCM_AddIndicator_ToolStripMenuItem.DropDownItems.Add(dropDownItem);
            }

            // The toolbar drop-down is replaced as a whole. The context-menu items are appended
            // instead, so each call adds another set there.
            AddIndicatorToolStripMenuItem.DropDown = dropDownMenu;
        }

        /// Показ выпадающего меню по кнопке "Индикаторы" на панели
        private void Indicators_ToolStripDropDownButton1_DropDownOpening(
            object sender, System.EventArgs e)
        {
            /// https://msdn.microsoft.com/en-us/library/dn550818(v=vs.110).aspx
            ClearToolStripMenuItem(EditIndicatorToolStripMenuItem);
            // Both submenus are emptied and rebuilt every time the drop-down opens, so they always
            // list the current indicators.
            ClearToolStripMenuItem(DeleteIndicatorToolStripMenuItem);


            // Only indicators of the current security (SecCode) are listed. The query is deferred,
            // so Count and the loop each run it.
            IEnumerable<ChartIndicator> indicatorSeq = this.TLSettings.Indicators.Where(a => a.SecCode == TLSettings.SecCode);

            // With no indicators for this security, the Edit and Delete submenus are disabled.
            if (indicatorSeq.Count() == 0)
            {
                EditIndicatorToolStripMenuItem.Enabled = DeleteIndicatorToolStripMenuItem.Enabled = false;
            }
            else
            {
                EditIndicatorToolStripMenuItem.Enabled = DeleteIndicatorToolStripMenuItem.Enabled = true;
            }

            foreach (IChartIndicator chartIndicator in indicatorSeq)
            {
                // Each item's Tag holds the indicator id, which the edit and delete handlers use
                // to look the indicator up again. The item text comes from the indicator's
                // ToString.
                ToolStripMenuItem editIndDropDownItem = new ToolStripMenuItem(chartIndicator.ToString(), null, EditIndicator_MenuItem_Click) { Tag = chartIndicator.id };
                EditIndicatorToolStripMenuItem.DropDownItems.Add(editIndDropDownItem);

                ToolStripMenuItem deleteIndDropDownItem = new ToolStripMenuItem(chartIndicator.ToString(), null, DeleteIndicator_MenuItem_Click) { Tag = chartIndicator.id };
                DeleteIndicatorToolStripMenuItem.DropDownItems.Add(deleteIndDropDownItem);
            }
        }

        /// Add indicator event
        private void AddIndicator_MenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem ti = sender as ToolStripMenuItem;

            // Only items whose Tag is a Type, as set in CreateIndicatorsMenu, create an indicator.
            if (ti.Tag is Type)
            {
                // Creation can return null, which ends the handler. A created indicator is bound
                // to the current security before its settings dialog opens.
                IChartIndicator iChartIndicator = ChartIndicator.CreateIndicatorInstance((Type)ti.Tag);

                if (iChartIndicator!=null)
                { 
                    iChartIndicator.SecCode = this.TLSettings.SecCode;

                    using (ChartIndicatorConfig chartIndicatorConfig = new ChartIndicatorConfig(iChartIndicator, true) { Owner = this, TopMost = this.TopMost })
                    {
                        // Only OK adds the indicator to TLSettings.Indicators and draws it. Cancel
                        // discards the new instance.
                        if (chartIndicatorConfig.ShowDialog() == DialogResult.OK)
                        {
                            this.TLSettings.Indicators.Add((ChartIndicator)iChartIndicator);
                            ReDrawIndicator(iChartIndicator.id);
                        }
                    }
                }
            }
        }

        private void EditIndicator_MenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem ti = sender as ToolStripMenuItem;

            if (ti.Tag is Int32)
            {
                // SingleOrDefault throws if two indicators share the id, so ids must be unique in
                // the list.
                var indicators = TLSettings.Indicators.SingleOrDefault(a => a.id == (int)ti.Tag);

                if (indicators != null)
                {
                    using (ChartIndicatorConfig chartIndicatorConfig = new ChartIndicatorConfig((IChartIndicator)indicators, false) { Owner = this, TopMost = this.TopMost })
                    {
                        if (chartIndicatorConfig.ShowDialog() == DialogResult.OK)
                        {
                            /// очистим выделенный индикатор
                            SelectedIndicator = string.Empty;
                            // The highlight state is cleared without restoring the old width and
                            // color, so mouse moves will not write them back onto the redrawn
                            // series.
                            SelectedIndicatorBorder = 0;
                            SelectedIndicatorColor = Color.Transparent;

                            // The dialog's Indicator replaces the entry at the same index. The
                            // redraw uses the id of the entry found before editing.
                            var index = this.TLSettings.Indicators.IndexOf(indicators);
                            if (index != -1)
                            {
                                this.TLSettings.Indicators[index] = (ChartIndicator)chartIndicatorConfig.Indicator;
                            }

                            ReDrawIndicator(((IChartIndicator)indicators).id);
                        }
                    }
                }
            }
        }

        private void DeleteIndicator_MenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem ti = sender as ToolStripMenuItem;

            if (ti.Tag is Int32)
            {
                var indicators = TLSettings.Indicators.SingleOrDefault(a => a.id == (int)ti.Tag);

                if (indicators != null)
                {
                    // Asks for confirmation, naming the indicator. Only Yes deletes it.
                    if (MessageBoxEx.Show(this, string.Format("Удалить с графика индикатор\n{0}?", ((IChartIndicator)indicators).ToString()),
                            "Подтверждение удаления", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // The indicator leaves the list first, so ReDrawIndicator runs with an id
                        // that no longer matches any entry in TLSettings.Indicators.
                        this.TLSettings.Indicators.Remove(indicators);

                        ReDrawIndicator(((IChartIndicator)indicators).id);
                    }
                }
            }
        }

        /// <summary>
        /// Избавляемся от утечек известных со всплывающим меню
        /// </summary>
        /// <param name="Menu"></param>
        private void ClearToolStripMenuItem(ToolStripMenuItem Menu)
        {
            // The items are copied to a separate list first, because the DropDownItems collection
            // is cleared before they are disposed.
            var ctili = new List<ToolStripItem>(Menu.DropDownItems.Cast<ToolStripItem>());

            // Tags, which hold indicator ids or types, are set to null before the items are
            // removed and disposed.
            ctili.ForEach(a => a.Tag = null);

            Menu.DropDownItems.Clear();

            // Every removed item is disposed after it leaves the menu, and the temporary list is
            // emptied.
            ctili.ForEach(a => a.Dispose());
            ctili.Clear();
        }

        private void AG_SaveImage_toolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saves the AccountGraph chart as an image through the same kind of extension method
            // used for chart1.
            AccountGraph.ExtensionSaveImage();
        }
    }
}
