// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. The enumerations the project names, with only the values it uses (plus the
// few this stand-in needs itself).

namespace System.Windows.Forms.DataVisualization.Charting
{
    [Flags]
    public enum AntiAliasingStyles { None = 0, Text = 1, Graphics = 2, All = 3 }

    public enum AxisEnabled { Auto, True, False }

    public enum AxisName { X, Y, X2, Y2 }

    public enum AxisType { Primary, Secondary }

    public enum ChartColorPalette { None, BrightPastel }

    public enum ChartDashStyle { NotSet, Dash, Solid }

    public enum ChartElementType { Nothing, PlottingArea, Axis, AxisLabels, Gridlines, StripLines, DataPoint, Annotation }

    public enum ChartImageFormat { Png, Jpeg, Bmp, Gif, Tiff }

    public enum ChartValueType { Auto, Double, DateTime }

    public enum DateTimeIntervalType { Auto, Number }

    public enum Docking { Right, Top }

    public enum FinancialFormula
    {
        AccumulationDistribution,
        AverageTrueRange,
        BollingerBands,
        ChaikinOscillator,
        CommodityChannelIndex,
        DetrendedPriceOscillator,
        EaseOfMovement,
        Envelopes,
        ExponentialMovingAverage,
        MassIndex,
        MedianPrice,
        MoneyFlow,
        MovingAverage,
        MovingAverageConvergenceDivergence,
        NegativeVolumeIndex,
        OnBalanceVolume,
        Performance,
        PositiveVolumeIndex,
        PriceVolumeTrend,
        RateOfChange,
        RelativeStrengthIndex,
        StandardDeviation,
        StochasticIndicator,
        TriangularMovingAverage,
        TripleExponentialMovingAverage,
        TypicalPrice,
        WeightedMovingAverage
    }

    public enum GradientStyle { None, TopBottom }

    public enum GridTickTypes { None, All }

    public enum IntervalAutoMode { FixedCount, VariableCount }

    [Flags]
    public enum LabelAlignmentStyles { Top = 1, Bottom = 2 }

    [Flags]
    public enum LabelAutoFitStyles { None = 0, DecreaseFont = 2, StaggeredLabels = 8, LabelsAngleStep90 = 64, WordWrap = 128 }

    public enum LabelMarkStyle { None, LineSideMark }

    public enum LabelOutsidePlotAreaStyle { Partial, No }

    public enum MarkerStyle { None, Square, Circle, Triangle }

    public enum PointSortOrder { Ascending, Descending }

    public enum ScrollBarButtonStyles { None, SmallScroll }

    public enum SeriesChartType { Point, FastPoint, Line, FastLine, Column, StackedColumn, RangeColumn, Area, Range, Stock, Candlestick }
}
