namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Коды параметров текущей таблицы торгов. The member names are sent to the terminal as text
    /// (ToString) and are the keys of its replies, so each must be spelled exactly as the
    /// terminal's parameter code.
    /// </summary>
    public enum ParamName
    {
        STATUS,
        TRADINGSTATUS,
        LOTSIZE,
        BID,
        OFFER,
        LAST,
        OPEN,
        HIGH,
        LOW,
        PREVPRICE,
        CHANGE,
        LASTCHANGE,
        NUMTRADES,
        VOLTODAY,
        VALTODAY,
        PRICEMAX,
        PRICEMIN,
        SEC_PRICE_STEP,
        SEC_SCALE,
        STEPPRICE,
        STEPPRICET,
        BUYDEPO,
        SELLDEPO,
        SETTLEPRICE,
        NUMCONTRACTS,
        PRIMARYDIST,
        YIELD,
        ACCRUEDINT,
        COUPONVALUE,
        COUPONPERIOD,
        NEXTCOUPON,
        DURATION,
        MAT_DATE,
        SEC_FACE_VALUE,
        SEC_FACE_UNIT,
        CURSTEPPRICE,
        CLSTATE,
        SHORTNAME,
        LONGNAME,
        CODE,
        CLASS_CODE
    }
}
