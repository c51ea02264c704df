using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace IxriLia.Dialogs.Components
{
    /// <summary>
    /// Lets the user drag a row of a bound grid to another place. The item is moved inside the
    /// grid's data list, so the list order (which the caller saves) follows the rows.
    /// </summary>
    public class DataGridViewRowsReorderBehavior
    {
        private readonly DataGridView Grid;
        private Rectangle DragBox = Rectangle.Empty;
        private int DragRowIndex = -1;

        public DataGridViewRowsReorderBehavior(DataGridView grid)
        {
            Grid = grid;
            Grid.AllowDrop = true;
            Grid.MouseDown += Grid_MouseDown;
            Grid.MouseMove += Grid_MouseMove;
            Grid.DragOver += Grid_DragOver;
            Grid.DragDrop += Grid_DragDrop;
        }

        private IList GetList()
        {
            return Grid.DataSource is BindingSource bs ? bs.List : Grid.DataSource as IList;
        }

        private void Grid_MouseDown(object sender, MouseEventArgs e)
        {
            var hit = Grid.HitTest(e.X, e.Y);
            if (e.Button == MouseButtons.Left && hit.Type == DataGridViewHitTestType.Cell)
            {
                DragRowIndex = hit.RowIndex;
                Size size = SystemInformation.DragSize;
                DragBox = new Rectangle(new Point(e.X - size.Width / 2, e.Y - size.Height / 2), size);
            }
            else
            {
                DragRowIndex = -1;
                DragBox = Rectangle.Empty;
            }
        }

        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            // Перетаскивание начинается, когда мышь вышла за пределы зоны нажатия
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left && DragBox != Rectangle.Empty && !DragBox.Contains(e.X, e.Y))
            {
                DragBox = Rectangle.Empty;
                Grid.DoDragDrop(Grid.Rows[DragRowIndex], DragDropEffects.Move);
            }
        }

        private void Grid_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(typeof(DataGridViewRow)) ? DragDropEffects.Move : DragDropEffects.None;
        }

        private void Grid_DragDrop(object sender, DragEventArgs e)
        {
            var list = GetList();
            Point p = Grid.PointToClient(new Point(e.X, e.Y));
            int target = Grid.HitTest(p.X, p.Y).RowIndex;

            if (list == null || e.Effect != DragDropEffects.Move || DragRowIndex < 0 || DragRowIndex >= list.Count)
                return;

            // Сброс за последней строкой переносит строку в конец
            if (target < 0 || target >= list.Count)
                target = list.Count - 1;

            MoveRow(DragRowIndex, target);
            DragRowIndex = -1;
        }

        /// <summary>
        /// Moves the item at index from to index to, and makes it the current row.
        /// </summary>
        private void MoveRow(int from, int to)
        {
            var list = GetList();
            if (list == null || from == to) return;

            object item = list[from];
            list.RemoveAt(from);
            list.Insert(to, item);

            if (Grid.DataSource is BindingSource bs)
                bs.Position = to;
        }
    }
}
