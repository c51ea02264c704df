namespace IxriLia.Components.Charting
{
    /// <summary>
    /// Значения под перекрестием курсора: X и Y курсора и значения Y бара под ним
    /// </summary>
    public class CrosshairValue
    {
        public static readonly CrosshairValue Empty = new CrosshairValue();

        public bool IsEmpty { get; private set; } = true;
        public double xValue { get; private set; }
        public double yValue { get; private set; }
        public double[] yValues { get; private set; } = new double[0];

        private CrosshairValue() { }

        public CrosshairValue(double xValue, double yValue, double[] yValues)
        {
            IsEmpty = false;
            this.xValue = xValue;
            this.yValue = yValue;
            this.yValues = yValues;
        }
    }
}
