/*
 * Settings-page text box with its text and a TextBoxValueType for its value.
 */
namespace StrategyInterface
{
    public class S_TextBox : S_Control
    {
        public string Text { get; set; }

        public TextBoxValueType ValueType { get; set; }
    }
}
