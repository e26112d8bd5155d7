namespace RalreVel.Kiosk.Connector.Zennenex.Dtos
{
    /// <summary>
    /// Byte-backed with no zero member, so a default or unset value matches none of the named
    /// payment methods.
    /// </summary>
    public enum PaymentMethodType : byte
    {
        CashOnDelivery = 1,
        PosOnDelivery = 2,
        Paid = 3
    }
    /// <summary>
    /// وضعیت پاسخ
    /// </summary>
    public enum ResultType : byte
    {
        /// <summary>
        /// Zero is the default for an unset or unparsed result.
        /// </summary>
        UnKnown = 0,

        //موفق
        Success = 1,

        //ناموفق
        Fail = 2,

        //غیر مجاز
        AuthFail = 3,

        //زمان پاسخگويي به اتمام رسیده و ايجاد وقفه در ارتباط
        Timeout = 4,

    }
}
