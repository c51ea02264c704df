/*
 * Models a price band between a lower and upper level, given directly or built as the Index-th
 * band of width RangeSize, shifted by RangeShift and floored to a price step, and reports when a
 * value reaches either edge.
 */
using System;

namespace CysaNix {
    public struct RangeInfo {
        public decimal UpLevel { get; }
        public decimal DownLevel { get; }
        public static RangeInfo Empty => new RangeInfo(0, 0);
        public RangeInfo(decimal DownLevel, decimal UpLevel) {
            this.UpLevel = UpLevel;
            this.DownLevel = DownLevel;
        }
        public RangeInfo(int Index, decimal StepPrice, decimal RangeSize, decimal RangeShift)
            : this(0, 0) {
            // For example, Index 2, RangeSize 10, RangeShift 3 and StepPrice 5 floor 33 to an
            // UpLevel of 30 and 23 to a DownLevel of 20.
            UpLevel = FloorToStepPrice(StepPrice, ((Index + 1) * RangeSize) + RangeShift);
            DownLevel = FloorToStepPrice(StepPrice, (Index * RangeSize) + RangeShift);
        }
        public decimal FloorToStepPrice(decimal StepPrice, decimal value) {
            // A zero or negative step returns the value unrounded rather than dividing by it.
            if(StepPrice <= 0) return value;
            return Math.Floor(value / StepPrice) * StepPrice;
        }
        public bool OutRange(decimal Value, decimal LevelMargin = 0) {
            return Value >= UpLevel - LevelMargin || Value <= DownLevel + LevelMargin;
        }
        public decimal? GetCrossedLevel(decimal Value, decimal LevelMargin = 0) {
            // The margin moves both edges inward, and touching an edge counts as crossing it; the
            // upper edge is tested first, so it is returned when a wide margin makes both tests
            // true.
            if(Value >= UpLevel - LevelMargin) return UpLevel;
            if(Value <= DownLevel + LevelMargin) return DownLevel;
            return null;
        }
        public static bool operator ==(RangeInfo r1, RangeInfo r2) {
            return r1.DownLevel == r2.DownLevel && r1.UpLevel == r2.UpLevel;
        }
        public static bool operator !=(RangeInfo r1, RangeInfo r2) {
            return !(r1 == r2);
        }
        public override bool Equals(object obj) {
            return obj is RangeInfo && this == (RangeInfo)obj;
        }
        public override int GetHashCode() {
            return DownLevel.GetHashCode() ^ UpLevel.GetHashCode();
        }
    }
}
