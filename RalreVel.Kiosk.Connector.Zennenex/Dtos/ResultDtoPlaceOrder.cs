namespace RalreVel.Kiosk.Connector.Zennenex.Dtos
{
    /// <summary>
    /// Answer of POST api/v1/order. ResultType holds a ResultType number; 1 is success, and then
    /// OrderId is the back office's id of the order.
    /// </summary>
    public class ResultDtoPlaceOrder
    {
        public int ResultType { get; set; }

        public string Message { get; set; }

        public int OrderId { get; set; }
    }
}
