/*
 * Settings-page group box with no parameterless constructor, so a caption must be passed; it is
 * stored as LabelText.
 */
namespace StrategyInterface
{
    public class S_GroupBox : S_Control
    {
        public S_GroupBox(string labelText)
        {
            this.LabelText = labelText;
        }
    }
}
