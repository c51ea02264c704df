/*
 * Holds one security's description, filled by Newtonsoft.Json from a message whose key names often
 * differ from the property names, such as code for SecCode and min_price_step for StepPrice. Every
 * property has a protected setter, so code outside the class and its subclasses can only read the
 * values, while the serializer fills them through the JsonProperty mappings. The three date fields
 * are parsed by QuikIntDateConverter, not by the default date handling.
 */
using System;
using Newtonsoft.Json;

namespace QuikLuaConnector.DataStructures
{
#pragma warning disable CS0649
    /// <summary>
    /// Every field is required, the coupon and buyback ones included, so a message lacking any key
    /// fails deserialization.
    /// </summary>
    [JsonObject(ItemRequired = Required.Always)]
    public class SecurityInfo
    {
        /// <summary>
        /// The key is code, not sec_code as in QuoteLevel2, so the same value arrives under
        /// different names in different messages.
        /// </summary>
        [JsonProperty("code")] public string SecCode { get; protected set; }
        [JsonProperty("name")] public string Name { get; protected set; }
        [JsonProperty("short_name")] public string ShortName { get; protected set; }
        [JsonProperty("class_code")] public string ClassCode { get; protected set; }
        [JsonProperty("class_name")] public string ClassName { get; protected set; }
        /// <summary>
        /// Face value, lot size and price step use decimal, which keeps them as exact decimal
        /// numbers rather than binary floating point.
        /// </summary>
        [JsonProperty("face_value")] public Decimal FaceValue { get; protected set; }
        [JsonProperty("face_unit")] public string FaceUnit { get; protected set; }
        [JsonProperty("scale")] public int Scale { get; protected set; }
        /// <summary>
        /// Arrives as an integer and goes through QuikIntDateConverter, as do nextcoupon and
        /// buybackdate.
        /// </summary>
        [JsonProperty("mat_date")][JsonConverter(typeof(QuikIntDateConverter))] public DateTime MatDate { get; protected set; }
        [JsonProperty("lot_size")] public Decimal LotSize { get; protected set; }
        [JsonProperty("isin_code")] public string ISINCode { get; protected set; }
        [JsonProperty("regnumber")] public string RegNumber { get; protected set; }
        /// <summary>
        /// Filled from the min_price_step key, despite the property name.
        /// </summary>
        [JsonProperty("min_price_step")] public Decimal StepPrice { get; protected set; }
        /// <summary>
        /// Empty strings pass for the base asset codes; only a missing key or null fails.
        /// </summary>
        [JsonProperty("base_active_classcode")] public string BaseActiveClassCode { get; protected set; }
        [JsonProperty("base_active_seccode")] public string BaseActiveSecCode { get; protected set; }
        [JsonProperty("nextcoupon")][JsonConverter(typeof(QuikIntDateConverter))] public DateTime NextCouponDate { get; protected set; }
        [JsonProperty("couponperiod")] public int CouponPeriod { get; protected set; }
        [JsonProperty("couponvalue")] public decimal CouponValue { get; protected set; }
        /// <summary>
        /// These are value types, so a null in the message cannot become zero; under
        /// Required.Always it fails deserialization instead.
        /// </summary>
        [JsonProperty("accruedint")] public decimal AccruedInterest { get; protected set; }
        [JsonProperty("buybackdate")][JsonConverter(typeof(QuikIntDateConverter))] public DateTime BuyBackDate { get; protected set; }
        [JsonProperty("buybackprice")] public decimal BuyBackPrice { get; protected set; }
        [JsonProperty("trade_currency")] public string TradeCurrency { get; protected set; }
        [JsonProperty("list_level")] public int ListLevel { get; protected set; }
        [JsonProperty("qty_scale")] public int QtyScale { get; protected set; }
    }
#pragma warning restore CS0649
}
