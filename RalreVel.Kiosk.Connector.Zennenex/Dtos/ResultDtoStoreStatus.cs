namespace RalreVel.Kiosk.Connector.Zennenex.Dtos
{
    /// <summary>
    /// Answer of api/v1/store/{key}/status. Status is a StoreOnlineStatus number.
    /// </summary>
    public class ResultDtoStoreStatus
    {
        public int Status { get; set; }
    }
}
