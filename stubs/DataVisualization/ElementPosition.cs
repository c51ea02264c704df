// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. The position and size of a chart area, in percent of the chart. Setting any of
// them turns Auto off; while Auto is on, the layout fills them in.

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ElementPosition
    {
        private float x, y, width, height;

        public bool Auto { get; set; } = true;

        public float X { get { return x; } set { x = value; Auto = false; } }

        public float Y { get { return y; } set { y = value; Auto = false; } }

        public float Width { get { return width; } set { width = value; Auto = false; } }

        public float Height { get { return height; } set { height = value; Auto = false; } }

        internal void SetAuto(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
