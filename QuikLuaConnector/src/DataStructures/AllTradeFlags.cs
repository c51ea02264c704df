/*
 * Bit flags for an anonymous trade's direction, with Sell as bit value 1 and Buy as bit value 2.
 */
using System;

namespace QuikLuaConnector.DataStructures
{
    [Flags]
    public enum AllTradeFlags : int
    {
        Sell = 1,
        Buy = 2
    }
}
