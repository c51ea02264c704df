/*
 * Settings-page check box whose Checked flag holds its state.
 */
namespace StrategyInterface
{
    public class S_CheckBox : S_Control
    {
        public bool Checked { get; set; }
    }
}
