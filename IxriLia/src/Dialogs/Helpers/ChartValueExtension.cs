using System;

namespace IxriLia.Dialogs.Helpers
{
    /// <summary>
    /// Значения оси X графика хранят дату в формате OLE Automation
    /// </summary>
    public static class ChartValueExtension
    {
        public static DateTime ToDateTime(this double value)
        {
            return DateTime.FromOADate(value);
        }
    }
}
