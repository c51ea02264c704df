// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. The chart control: its areas, series, legends, titles and images; it lays the
// areas out (Position in percent of the control), paints them plainly with GDI+ (ChartRenderer),
// raises PostPaint, answers HitTest by position, zooms an X axis when the user selects a range with
// the mouse, saves itself as an image and prints.

using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        // Where a mouse selection (zoom) started, and where it is now.
        private ChartArea selectionArea;
        private int selectionStart;
        private int selectionEnd;

        public Chart()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            Series = new SeriesCollection(this);
            ChartAreas = new ChartAreaCollection(this);
            Legends = new LegendCollection(this);
            Titles = new TitleCollection(this);
            Images = new NamedImagesCollection(this);
            DataManipulator = new DataManipulator(this);
            Printing = new PrintingManager(this);
        }

        public SeriesCollection Series { get; }

        public ChartAreaCollection ChartAreas { get; }

        public LegendCollection Legends { get; }

        public TitleCollection Titles { get; }

        public NamedImagesCollection Images { get; }

        public DataManipulator DataManipulator { get; }

        public PrintingManager Printing { get; }

        public AntiAliasingStyles AntiAliasing { get; set; } = AntiAliasingStyles.All;

        public Color BackSecondaryColor { get; set; } = Color.Empty;

        public GradientStyle BackGradientStyle { get; set; }

        public Color BorderlineColor { get; set; } = Color.Empty;

        public event EventHandler<ViewEventArgs> AxisViewChanging;

        public event EventHandler<ViewEventArgs> AxisViewChanged;

        public event EventHandler<ChartPaintEventArgs> PostPaint;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public HitTestResult HitTest(int x, int y)
        {
            // Unlike the library's HitTest, which also reports titles, legends, grid lines and
            // other elements, this stub only gives Nothing, PlottingArea, DataPoint, Axis or
            // AxisLabels. It tells the axis from its labels by a fixed 6-pixel distance from the
            // plot edge.
            var result = new HitTestResult { ChartElementType = ChartElementType.Nothing };
            using (Graphics g = CreateGraphics())
            {
                LayoutAreas(g, ClientSize);
            }
            foreach (ChartArea area in ChartAreas.Where(a => a.Visible).Reverse())
            {
                RectangleF plot = area.PlotRectangle;
                RectangleF bounds = AreaBounds(area, ClientSize);
                if (plot.Contains(x, y))
                {
                    result.ChartArea = area;
                    result.ChartElementType = ChartElementType.PlottingArea;
                    foreach (Series series in area.GetSeries().Reverse())
                    {
                        int index = ChartRenderer.FindPoint(this, area, series, x, y);
                        if (index >= 0)
                        {
                            result.ChartElementType = ChartElementType.DataPoint;
                            result.Series = series;
                            result.PointIndex = index;
                            break;
                        }
                    }
                    return result;
                }
                if (!bounds.Contains(x, y))
                    continue;
                result.ChartArea = area;
                if (x < plot.Left)
                    result.Axis = area.AxisY;
                else if (x > plot.Right)
                    result.Axis = area.AxisY2;
                else if (y > plot.Bottom)
                    result.Axis = area.AxisX;
                if (result.Axis != null)
                {
                    float distance = result.Axis.IsX ? y - plot.Bottom : x < plot.Left ? plot.Left - x : x - plot.Right;
                    result.ChartElementType = distance <= 6 ? ChartElementType.Axis : ChartElementType.AxisLabels;
                }
                return result;
            }
            return result;
        }

        public void SaveImage(string imageFileName, ChartImageFormat format)
        {
            using (var stream = new FileStream(imageFileName, FileMode.Create, FileAccess.Write))
            {
                SaveImage(stream, format);
            }
        }

        public void SaveImage(Stream imageStream, ChartImageFormat format)
        {
            using (var bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    Draw(g, bitmap.Size);
                }
                // This stub saves every format other than Jpeg, Bmp, Gif and Tiff as PNG, the EMF
                // formats included, while the library writes those EMF formats as metafiles.
                ImageFormat imageFormat = format == ChartImageFormat.Jpeg ? ImageFormat.Jpeg
                    : format == ChartImageFormat.Bmp ? ImageFormat.Bmp
                    : format == ChartImageFormat.Gif ? ImageFormat.Gif
                    : format == ChartImageFormat.Tiff ? ImageFormat.Tiff
                    : ImageFormat.Png;
                bitmap.Save(imageStream, imageFormat);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics, ClientSize);
            if (selectionArea != null && selectionEnd != selectionStart)
            {
                RectangleF plot = selectionArea.PlotRectangle;
                using (var brush = new SolidBrush(Color.FromArgb(60, Color.SteelBlue)))
                {
                    e.Graphics.FillRectangle(brush, Math.Min(selectionStart, selectionEnd), plot.Top, Math.Abs(selectionEnd - selectionStart), plot.Height);
                }
            }
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            ChartArea area = ChartAreas.FirstOrDefault(a => a.Visible && a.PlotRectangle.Contains(e.Location));
            // In this stub only CursorX starts a zoom selection, whereas the library also zooms
            // the Y axis when CursorY.IsUserSelectionEnabled is set.
            if (area != null && area.CursorX.IsUserSelectionEnabled && area.AxisX.ScaleView.Zoomable)
            {
                selectionArea = area;
                selectionStart = selectionEnd = e.X;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (selectionArea != null)
            {
                RectangleF plot = selectionArea.PlotRectangle;
                selectionEnd = (int)Math.Max(plot.Left, Math.Min(plot.Right, e.X));
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            ChartArea area = selectionArea;
            selectionArea = null;
            if (area == null || Math.Abs(selectionEnd - selectionStart) < 5)
                return;
            Axis axis = area.AxisX;
            double from = axis.PixelPositionToValue(Math.Min(selectionStart, selectionEnd));
            double to = axis.PixelPositionToValue(Math.Max(selectionStart, selectionEnd));
            double interval = area.CursorX.Interval > 0 ? area.CursorX.Interval : 1;
            from = Math.Floor(from / interval) * interval;
            to = Math.Max(from + interval, Math.Ceiling(to / interval) * interval);
            var args = new ViewEventArgs(axis, from, to - from);
            // This stub raises only the AxisView events when a selection ends, while the library
            // also raises SelectionRangeChanging and SelectionRangeChanged for a user selection.
            AxisViewChanging?.Invoke(this, args);
            axis.ScaleView.Position = args.NewPosition;
            axis.ScaleView.Size = args.NewSize;
            AxisViewChanged?.Invoke(this, args);
            Invalidate();
        }

        // Lays the chart out and paints it at the given size, then raises PostPaint.
        internal void Draw(Graphics g, Size size)
        {
            g.SmoothingMode = (AntiAliasing & AntiAliasingStyles.Graphics) != 0 ? SmoothingMode.AntiAlias : SmoothingMode.None;
            g.TextRenderingHint = (AntiAliasing & AntiAliasingStyles.Text) != 0 ? Drawing.Text.TextRenderingHint.AntiAlias : Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
            var bounds = new Rectangle(Point.Empty, size);
            // This stub draws only the TopBottom gradient and fills with plain BackColor for every
            // other GradientStyle, while the library draws each gradient style.
            if (BackGradientStyle == GradientStyle.TopBottom && !BackSecondaryColor.IsEmpty && size.Height > 0)
            {
                using (var brush = new LinearGradientBrush(bounds, BackColor, BackSecondaryColor, LinearGradientMode.Vertical))
                {
                    g.FillRectangle(brush, bounds);
                }
            }
            else
            {
                g.Clear(BackColor);
            }

            LayoutAreas(g, size);
            foreach (ChartArea area in ChartAreas.Where(a => a.Visible))
                ChartRenderer.DrawArea(this, g, area);
            ChartRenderer.DrawTitlesAndLegends(this, g, size);
            PostPaint?.Invoke(this, new ChartPaintEventArgs(this, this, new ChartGraphics(this, g, size)));
        }

        // Places each visible area (areas with an automatic position share the height evenly),
        // computes its axes' ranges and its plot rectangle, leaving room for the axis labels.
        private void LayoutAreas(Graphics g, Size size)
        {
            var visible = ChartAreas.Where(a => a.Visible).ToList();
            var auto = visible.Where(a => a.Position.Auto).ToList();
            for (int i = 0; i < auto.Count; i++)
                auto[i].Position.SetAuto(0, 100f * i / auto.Count, 100, 100f / auto.Count);

            foreach (ChartArea area in visible)
            {
                area.RecalculateAxesScale();
                RectangleF bounds = AreaBounds(area, size);
                float left = 4, right = 4, bottom = 4;
                if (area.AxisY.IsShown && area.AxisY.LabelStyle.Enabled)
                    left += ChartRenderer.LabelWidth(g, area.AxisY);
                if (area.AxisY2.IsShown && area.AxisY2.LabelStyle.Enabled)
                    right += ChartRenderer.LabelWidth(g, area.AxisY2);
                if (area.AxisX.IsShown && area.AxisX.LabelStyle.Enabled)
                {
                    int rows = area.AxisX.CustomLabels.Count > 0 ? area.AxisX.CustomLabels.Max(l => l.RowIndex) + 1 : 1;
                    bottom += rows * (area.AxisX.LabelStyle.Font.GetHeight(g) + 2);
                }
                area.PlotRectangle = new RectangleF(bounds.X + left, bounds.Y + 4,
                    Math.Max(1, bounds.Width - left - right), Math.Max(1, bounds.Height - 4 - bottom));
            }

            // An area aligned with another takes its plot's left and right edges.
            foreach (ChartArea area in visible.Where(a => !string.IsNullOrEmpty(a.AlignWithChartArea)))
            {
                ChartArea with = visible.FirstOrDefault(a => a.Name == area.AlignWithChartArea);
                if (with != null)
                    area.PlotRectangle = new RectangleF(with.PlotRectangle.X, area.PlotRectangle.Y, with.PlotRectangle.Width, area.PlotRectangle.Height);
            }

            foreach (ChartArea area in visible)
            {
                RectangleF plot = area.PlotRectangle;
                area.AxisX.PixelMinimum = area.AxisX2.PixelMinimum = plot.Left;
                area.AxisX.PixelMaximum = area.AxisX2.PixelMaximum = plot.Right;
                area.AxisY.PixelMinimum = area.AxisY2.PixelMinimum = plot.Bottom;
                area.AxisY.PixelMaximum = area.AxisY2.PixelMaximum = plot.Top;
            }
        }

        private static RectangleF AreaBounds(ChartArea area, Size size)
        {
            ElementPosition p = area.Position;
            float width = p.Width > 0 ? p.Width : 100 - p.X;
            float height = p.Height > 0 ? p.Height : 100 - p.Y;
            return new RectangleF(p.X * size.Width / 100f, p.Y * size.Height / 100f, width * size.Width / 100f, height * size.Height / 100f);
        }

        // A round step (1, 2 or 5 times a power of ten) of about the given size.
        internal static double NiceStep(double rough)
        {
            if (!(rough > 0) || double.IsInfinity(rough))
                return 1;
            double power = Math.Pow(10, Math.Floor(Math.Log10(rough)));
            double fraction = rough / power;
            return (fraction <= 1 ? 1 : fraction <= 2 ? 2 : fraction <= 5 ? 5 : 10) * power;
        }
    }
}
