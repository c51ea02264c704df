/*
 * Settings-page button with text, an icon, and the icon's placement relative to the text.
 */
namespace StrategyInterface
{
    public class S_Button : S_Control
    {
        public string Text { get; set; }

        public ButtonIcon Icon { get; set; }

        public TextIconRelation IconPosition { get; set; }
    }
}
