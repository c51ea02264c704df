using System;
using System.Drawing;
using System.Windows.Forms;

namespace IxriLia.Dialogs.Components
{
    /// <summary>
    /// Привязка окна к окну-владельцу: окно держится на сохраненном смещении от владельца и
    /// двигается вместе с ним. Перетаскивание окна меняет смещение.
    /// </summary>
    public class Anchor2Form
    {
        private readonly Form Owner;
        private readonly Form Self;
        private Point Offset;
        private bool Moving;

        /// <summary>
        /// Отдельное окно не следует за владельцем
        /// </summary>
        public bool SeparateWindow { get; set; }

        public Anchor2Form(Form owner, Form self, Point anchor)
        {
            Owner = owner;
            Self = self;
            Offset = anchor;

            if (Owner != null)
            {
                Place();
                Owner.Move += (s, e) => Place();
                Self.Move += (s, e) =>
                {
                    if (!Moving && !SeparateWindow)
                        Offset = new Point(Self.Left - Owner.Left, Self.Top - Owner.Top);
                };
            }
        }

        /// <summary>
        /// Смещение окна от владельца
        /// </summary>
        public Point GetAnchorPosition()
        {
            return Offset;
        }

        private void Place()
        {
            if (SeparateWindow || Owner.WindowState == FormWindowState.Minimized)
                return;

            Moving = true;
            Self.Location = new Point(Owner.Left + Offset.X, Owner.Top + Offset.Y);
            Moving = false;
        }
    }
}
