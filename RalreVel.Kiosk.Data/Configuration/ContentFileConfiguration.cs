/*
 * Maps ContentFile to the ContentFile table and only bounds string lengths: name, store id,
 * original file name and content type at 128 characters, and file format at 10. None of them is
 * marked required.
 */
using System.Data.Entity.ModelConfiguration;
using RalreVel.Kiosk.Core.Domain.Resource;

namespace RalreVel.Kiosk.Data.Configuration
{
    public class ContentFileConfiguration : EntityTypeConfiguration<ContentFile>
    {
        public ContentFileConfiguration()
        {
            ToTable("ContentFile");

            Property(c => c.Name).HasMaxLength(128);
            Property(c => c.StoreContentId).HasMaxLength(128);
            Property(c => c.OriginalFileName).HasMaxLength(128);
            Property(c => c.FileFormat).HasMaxLength(10);
            Property(c => c.FileContentType).HasMaxLength(128);
        }
    }
}
