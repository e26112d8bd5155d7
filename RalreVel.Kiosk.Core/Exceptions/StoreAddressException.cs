/*
 * A StoreException subtype, so catching StoreException catches it too.
 */
namespace RalreVel.Kiosk.Core.Exceptions
{
    public class StoreAddressException : StoreException
    {
        public StoreAddressException(string message) : base(message)
        {
        }
    }
}
