/*
 * Maps Setting rows to the Setting table: Key is required and up to 100 characters, Value may be
 * up to 400, and Description up to 4000.
 */
using System.Data.Entity.ModelConfiguration;

using RalreVel.Kiosk.Core.Domain.General;

namespace RalreVel.Kiosk.Data.Configuration
{
    public class SettingConfiguration : EntityTypeConfiguration<Setting>
    {
        public SettingConfiguration()
        {
            ToTable("Setting");
            Property(s => s.Key).IsRequired().HasMaxLength(100);
            Property(s => s.Value).HasMaxLength(400);
            Property(s => s.Description).HasMaxLength(4000);
        }
    }
}
