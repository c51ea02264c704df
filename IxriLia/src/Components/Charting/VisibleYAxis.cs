namespace IxriLia.Components.Charting
{
    /// <summary>
    /// Какие оси Y показывать на графике цены
    /// </summary>
    public enum VisibleYAxis
    {
        Left,
        Right,
        Both
    }
}
