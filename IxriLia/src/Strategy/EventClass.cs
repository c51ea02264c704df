/*
 * Event argument types that carry a strategy Id and a control name to the UI. Each adds one
 * payload: display text, a background and text colour pair, or a label colour.
 */
using System;
using StrategyInterface;

namespace IxriLia.Strategy
{
    /// <summary>
    /// Value is a string, so callers must format numbers before sending them.
    /// </summary>
    public class InfoBoxValueEventArgs : EventArgs
    {
        public int Id { get; }
        public string ControlName { get; }
        public string Value { get; }

        public InfoBoxValueEventArgs(int id, string control_name, string value)
        {
            Id = id;
            ControlName = control_name;
            Value = value;
        }
    }

    /// <summary>
    /// Both colours travel in one event, so changing only one still sends both.
    /// </summary>
    public class ControlColorEventArgs : EventArgs
    {
        public int Id { get; }
        public string ControlName { get; }
        public System.Drawing.Color BackColor { get; }
        public System.Drawing.Color TextColor { get; }

        public ControlColorEventArgs(int id, string control_name, System.Drawing.Color BackColor, System.Drawing.Color TextColor)
        {
            Id = id;
            ControlName = control_name;
            this.BackColor = BackColor;
            this.TextColor = TextColor;
        }
    }

    public class ControlLabelColorEventArgs : EventArgs
    {
        public int Id { get; }
        public string ControlName { get; }
        public System.Drawing.Color LabelColor { get; }

        public ControlLabelColorEventArgs(int id, string control_name, System.Drawing.Color LabelColor)
        {
            Id = id;
            ControlName = control_name;
            this.LabelColor = LabelColor;
        }
    }
}
