/*
 * Maps Extra to the Extra table with a required Name of up to 100 characters.
 */
using System.Data.Entity.ModelConfiguration;

using RalreVel.Kiosk.Core.Domain.Menu;

namespace RalreVel.Kiosk.Data.Configuration
{
    public class ExtraConfiguration : EntityTypeConfiguration<Extra>
    {
        public ExtraConfiguration()
        {
            ToTable("Extra");
            Property(e => e.Name).IsRequired().HasMaxLength(100);

            // Extras and wares are linked many-to-many through the WareExtra join table, keyed by
            // ExtraId from this side and WareId from the ware side.
            HasMany(e => e.Wares)
                .WithMany(w => w.Extras)
                .Map(cw =>
                {
                    cw.MapLeftKey("ExtraId");
                    cw.MapRightKey("WareId");
                    cw.ToTable("WareExtra");
                });
        }
    }
}
