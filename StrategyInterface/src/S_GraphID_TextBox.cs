namespace StrategyInterface
{
    /// <summary>
    /// Text box holding the chart id of an indicator of the given type.
    /// </summary>
    public class S_GraphID_TextBox : S_TextBox
    {
        public IndicatorType Itype { get; set; }

        public S_GraphID_TextBox()
        {
        }

        public S_GraphID_TextBox(IndicatorType Itype, string LabelText, string Text)
        {
            this.Itype = Itype;
            this.LabelText = LabelText;
            this.Text = Text;
        }
    }
}
