/*
 * Grid column whose template is the advanced button cell, so the cells it creates can be disabled
 * and show the state icon; IsDataBound is always true.
 */
using System.Drawing;
using System.Windows.Forms;

namespace IxriLia.Dialogs
{
    [ToolboxBitmap(typeof(DataGridViewButtonColumn), "DataGridViewButtonColumn.bmp")]
    public class DataGridViewAdvancedButtonColumn : DataGridViewButtonColumn
    {
        public DataGridViewAdvancedButtonColumn()
        {
            CellTemplate = new DataGridViewAdvancedButtonCell();
        }

        public bool IsDataBound
        {
            get { return true; }
        }
    }
}
