/*
 * Holds one open signal and one close signal as a read-only value, and compares two values as
 * equal only when both parts match.
 */
namespace StrategyInterface
{
    public struct StrategySignal
    {
        public OpenSignal Open { get; }
        public CloseSignal Close { get; }

        public StrategySignal(OpenSignal Open, CloseSignal Close)
        {
            this.Open = Open;
            this.Close = Close;
        }

        public StrategySignal(OpenSignal Open)
        {
            this.Open = Open;
            this.Close = CloseSignal.None;
        }

        public StrategySignal(OpenSignal Open, bool CloseLong, bool CloseShort)
        {
            this.Open = Open;
            this.Close = CloseSignal.None;

            // Both flags true gives Both, and exactly one flag gives Long or Short. With neither
            // flag set, Close stays None from the line above.
            if (CloseLong && CloseShort)
                this.Close = CloseSignal.Both;

            else if (CloseLong)
                this.Close = CloseSignal.Long;

            else if (CloseShort)
                this.Close = CloseSignal.Short;
        }

        public static bool operator ==(StrategySignal c1, StrategySignal c2)
        {
            return c1.Open == c2.Open && c1.Close == c2.Close;
        }

        public static bool operator !=(StrategySignal c1, StrategySignal c2)
        {
            return !(c1 == c2);
        }

        public override bool Equals(object obj)
        {
            // Null or a boxed value of any other type fails the type test and returns false before
            // the cast runs.
            return obj is StrategySignal && this == (StrategySignal)obj;
        }

        public override int GetHashCode()
        {
            // Combining both part hashes keeps this consistent with ==, since equal signals have
            // equal parts.
            return this.Open.GetHashCode() ^ this.Close.GetHashCode();
        }
    }
}
