namespace IxriLia.StrategyTester
{
    /// <summary>
    /// Разрешенные направления позиции; значение записывается в Settings_item.PosType
    /// (1 - только лонг, 2 - только шорт, 3 - лонг и шорт).
    /// </summary>
    public enum Posit
    {
        Long = 1,
        Short = 2,
        LongShort = 3,
        BuyAndHold = 1
    }
}
