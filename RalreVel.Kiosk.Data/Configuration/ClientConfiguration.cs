/*
 * Maps Client to the Client table, requiring a Name of at most 50 characters and capping
 * Description at 255.
 */
using System.Data.Entity.ModelConfiguration;

using RalreVel.Kiosk.Core.Domain.Client;

namespace RalreVel.Kiosk.Data.Configuration
{
    public class ClientConfiguration : EntityTypeConfiguration<Client>
    {
        public ClientConfiguration()
        {
            ToTable("Client");

            Property(c => c.Name).IsRequired().HasMaxLength(50);
            Property(c => c.Description).HasMaxLength(255);
        }
    }
}
