using System.Drawing;
using System.Windows.Forms;

namespace IxriLia.Dialogs.Controls
{
    /// <summary>
    /// TabControl whose tabs can be dragged to a new place with the mouse (AllowDrop must be set).
    /// The pages are reordered while dragging; the DragDrop event tells the owner the final order.
    /// </summary>
    public class DraggableTabControl : TabControl
    {
        private TabPage DragTab;

        private TabPage GetTabAt(Point p)
        {
            for (int i = 0; i < TabPages.Count; i++)
            {
                if (GetTabRect(i).Contains(p))
                    return TabPages[i];
            }
            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            DragTab = e.Button == MouseButtons.Left ? GetTabAt(e.Location) : null;
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && DragTab != null && AllowDrop)
            {
                var tab = DragTab;
                DragTab = null;
                DoDragDrop(tab, DragDropEffects.Move);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            DragTab = null;
            base.OnMouseUp(e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            var dragged = e.Data.GetData(typeof(TabPage)) as TabPage;
            if (dragged == null || !TabPages.Contains(dragged))
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            e.Effect = DragDropEffects.Move;

            // Вкладка под курсором меняется местами с перетаскиваемой
            var target = GetTabAt(PointToClient(new Point(e.X, e.Y)));
            if (target != null && target != dragged)
            {
                int to = TabPages.IndexOf(target);
                SuspendLayout();
                TabPages.Remove(dragged);
                TabPages.Insert(to, dragged);
                SelectedTab = dragged;
                ResumeLayout();
            }

            base.OnDragOver(e);
        }
    }
}
