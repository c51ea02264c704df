/*
 * Checks that StrategySignal's two close flags map to CloseSignal, and its equality operators.
 */
using StrategyInterface;
using Xunit;

namespace IxriLia.Tests
{
    public class StrategyInterfaceTests
    {
        [Fact]
        public void CloseFlagsGiveTheCloseSignal()
        {
            // The first flag closes the long and the second the short; both together give Both,
            // neither gives None.
            Assert.Equal(CloseSignal.Both, new StrategySignal(OpenSignal.Buy, true, true).Close);
            Assert.Equal(CloseSignal.Long, new StrategySignal(OpenSignal.Buy, true, false).Close);
            Assert.Equal(CloseSignal.Short, new StrategySignal(OpenSignal.Sell, false, true).Close);
            Assert.Equal(CloseSignal.None, new StrategySignal(OpenSignal.Sell, false, false).Close);

            // The open-only signal closes nothing and equals the same signal built from flags.
            Assert.True(new StrategySignal(OpenSignal.Sell) == new StrategySignal(OpenSignal.Sell, false, false));
            Assert.True(new StrategySignal(OpenSignal.Sell) != new StrategySignal(OpenSignal.Buy));
            // Equals with null returns false instead of throwing.
            Assert.False(new StrategySignal(OpenSignal.Buy).Equals(null));
        }
    }
}
