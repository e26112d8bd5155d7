using System.Data.Entity;

namespace RalreVel.Kiosk.Data.Context
{
    /// <summary>
    /// Registers no services, so Entity Framework falls back to its defaults.
    /// </summary>
    public class SqLiteConfiguration : DbConfiguration
    {
        public SqLiteConfiguration()
        {
        }
    }
}
