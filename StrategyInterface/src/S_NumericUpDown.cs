/*
 * Settings-page numeric field with a decimal value, Min and Max bounds, a step Increment and a
 * number of shown decimal places.
 */
namespace StrategyInterface
{
    public class S_NumericUpDown : S_Control
    {
        public decimal Value { get; set; }

        public decimal Min { get; set; }

        public decimal Max { get; set; }

        public decimal Increment { get; set; }

        public int DecimalPlaces { get; set; }
    }
}
