/*
 * Fits the Y axes of the account graph's first chart area to the points visible in its current X
 * view, and keeps the graph option menus in step with the settings object. Zooming or scrolling
 * along X raises AccountGraph_AxisViewChanged, which calls Change_AccountGraph_YAxisScale. That
 * method reads the X view bounds, finds the lowest and highest Y value shown, and sets a padded,
 * rounded view on both Y axes. A settings property change updates the check marks of the matching
 * menu and then redraws the history data.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data;
using IxriLia.Dialogs.Components;
using QuikLuaConnector;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm : Form
    {
        private void Change_AccountGraph_YAxisScale()
        {
            var Area = AccountGraph.ChartAreas[0];

            var start = Area.AxisX.ScaleView.ViewMinimum;
            var end = Area.AxisX.ScaleView.ViewMaximum;

            // Each series in the area yields the min and max over all Y values of its non-empty
            // points inside the X view. A series with no such points gets 0 from DefaultIfEmpty,
            // which is why the count is kept.
            var MinAndMaxY = AccountGraph.Series
                .Where(s => s.ChartArea == Area.Name)
                .Select(a => a.Points.
                    Where(p => !p.IsEmpty && p.XValue >= start && p.XValue <= end)
                    )
                .Select(a => new
                {
                    min = a.Select(y => y.YValues.Min()).DefaultIfEmpty().Min(),
                    max = a.Select(y => y.YValues.Max()).DefaultIfEmpty().Max(),
                    count = a.Count()
                }
                );

            if (MinAndMaxY != null)
            {
                // Series without visible points are dropped here so their zero defaults don't pull
                // the range toward 0; if no series has points, both results end up 0.
                var YmaximumValue = MinAndMaxY.Where(a => a.count > 0).Select(m => m.max).DefaultIfEmpty().Max();

                var YminimumValue = MinAndMaxY.Where(a => a.count > 0).Select(m => m.min).DefaultIfEmpty().Min();

                // This covers an empty view or data that is zero everywhere. The range of 2000
                // gives step 100, position -1100 and size ceil(2200 / 100) * 100 = 2200.
                if (YminimumValue == 0 && YmaximumValue == 0)
                {
                    YminimumValue = -1000;
                    YmaximumValue = 1000;
                }

                var T = 0.000001;
                // A flat range would feed Log10 zero or a tiny number and give a zero-sized view,
                // so the current Y view is kept instead.
                if (Math.Abs(YmaximumValue - YminimumValue) < T || YmaximumValue <= YminimumValue)
                    return;

                // Example: min 950, max 1230 gives range 280, power 2, step 10, so the view starts
                // at 940 and its size is ceil((1230 - 950 + 20) / 10) * 10 = 300.
                var power10 = Math.Floor(Math.Log10(YmaximumValue - YminimumValue));
                // The step is one tenth of the largest power of ten not above the range, and one
                // step of padding goes below the lowest and above the highest value.
                var stepScale = Math.Pow(10, power10 - 1.00);

                var shift = stepScale;

                var minvalue = YminimumValue - shift;

                var YmaximumYValue = Math.Ceiling((YmaximumValue - YminimumValue + shift * 2.0) / stepScale) * stepScale;

                Area.AxisY.ScaleView.Position = minvalue;
                Area.AxisY2.ScaleView.Position = minvalue;

                // Size is the view's extent from Position, not its top value. Y and Y2 get the
                // same view so series on either axis line up.
                Area.AxisY.ScaleView.Size = YmaximumYValue;
                Area.AxisY2.ScaleView.Size = YmaximumYValue;
            }
        }
        private void AccountGraph_AxisViewChanged(object sender, ViewEventArgs e)
        {
            // Only X changes in the first area, the one whose view the rescale reads, start it.
            if (e.Axis.AxisName == AxisName.X && AccountGraph.ChartAreas.IndexOf(e.ChartArea) == 0)
                Change_AccountGraph_YAxisScale();
        }
        private void HLSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(HLSettings.GraphTypeSelectedIndex))
            {
                foreach (ToolStripMenuItem toolStripItem in HC_GraphTypeToolStripMenuItem.DropDownItems)
                {
                    // Items whose int Tag equals the setting are checked and the others unchecked;
                    // items without an int tag keep their state.
                    if (toolStripItem.Tag is int)
                        toolStripItem.Checked = HLSettings.GraphTypeSelectedIndex == (int)toolStripItem.Tag;
                }
            }
            else if (e.PropertyName == nameof(HLSettings.PeriodsSelectedIndex))
            {
                foreach (ToolStripMenuItem toolStripItem in HC_PeriodsToolStripMenuItem.DropDownItems)
                {
                    if (toolStripItem.Tag is int)
                        toolStripItem.Checked = HLSettings.PeriodsSelectedIndex == (int)toolStripItem.Tag;
                }
            }
            else if(e.PropertyName == nameof(HLSettings.BarLabelsSelectedIndex))
            {
                foreach (ToolStripMenuItem toolStripItem in HC_LabelsToolStripMenuItem.DropDownItems)
                {
                    if (toolStripItem.Tag is int)
                        toolStripItem.Checked = HLSettings.BarLabelsSelectedIndex == (int)toolStripItem.Tag;
                }
            }

            // This redraw runs after any property change, not only the three above. The as cast
            // gives null when the binding source holds another type.
            var source = HistoryInfoBS.DataSource as SortableBindingList<HistoryInformation>;
            DrawHistoryInformation(source);
        }
    }
}
