namespace StrategyInterface
{
    public class S_ComboBox : S_Control
    {
        public string[] Items { get; set; }

        /// <summary>
        /// Index of the selected item.
        /// </summary>
        public int SelectedItem { get; set; }

        public bool AllowEdit { get; set; }
    }
}
