/*
 * Maps Store to its table, bounding its text columns and requiring IsActive, then links it
 * one-to-many to ware categories, contents, clients and payment accounts.
 */
namespace RalreVel.Kiosk.Data.Configuration
{
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;
    using Core.Domain.Menu;
    using Core.Domain.Store;
    using Core.Domain.Resource;
    using Core.Domain.Client;
    using Core.Domain.Payment;

    public class StoreConfiguration : EntityTypeConfiguration<Store>
    {
        public StoreConfiguration()
        {
            ToTable("Store");
            Property(s => s.Name).IsRequired().HasMaxLength(100);
            Property(s => s.Description).HasMaxLength(255);
            Property(s => s.IsActive).IsRequired();
            Property(s => s.BaseAddress).HasMaxLength(300);
            Property(s => s.InterfaceKey).HasMaxLength(1024);

            HasMany(s => s.WareCategories)
                .WithOptional(c => c.Store)
                .HasForeignKey(c => c.StoreId);


            HasMany(s => s.Contents)
              .WithOptional(c => c.Store)
              .HasForeignKey(c => c.StoreId);

            // Contents and OwnedContents reach the same entity type through two separate keys,
            // StoreId and OwnerStoreId; naming each inverse navigation tells EF which pair belongs
            // together, so one content row can reference one store and be owned by another.
            HasMany(s => s.OwnedContents)
              .WithOptional(c => c.OwnerStore)
              .HasForeignKey(c => c.OwnerStoreId);

            HasMany(s => s.Clients)
                .WithOptional(c => c.Store)
                .HasForeignKey(c => c.StoreId);

            // Unlike the optional links above, WithRequired makes StoreId non-nullable here, so
            // every payment account must belong to a store.
            HasMany(s => s.PaymentAccounts)
              .WithRequired(c => c.Store)
              .HasForeignKey(c => c.StoreId);
        }
    }
}
