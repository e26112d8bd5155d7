/*
 * Sets up the static AutoMapper maps from domain types to the DTOs and view models, with members
 * matched by name. Configure must run before any Mapper.Map call, because the static mapper has no
 * maps until Initialize.
 */
using AutoMapper;
using RalreVel.Kiosk.Core.Domain.Menu;
using RalreVel.Kiosk.Core.Domain.Ordering;
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Core.Dtos.Admin.Store;
using RalreVel.Kiosk.Core.Dtos.Menu;
using RalreVel.Kiosk.Core.Dtos.Ordering;
using RalreVel.Kiosk.Core.Dtos.Store;
using RalreVel.Kiosk.Core.ViewModels.Store;

namespace RalreVel.Kiosk.WebServer.Mappings
{
    /// <summary>
    /// The maps the services use through the static Mapper.
    /// </summary>
    public static class AutoMapperConfiguration
    {
        public static void Configure()
        {
            // Clearing first lets a second Configure call replace the maps, since the static
            // Mapper rejects a repeated Initialize.
            Mapper.Reset();
            Mapper.Initialize(cfg =>
            {
                cfg.CreateMap<Category, CategoryDto>();
                cfg.CreateMap<Ware, WareDto>();
                cfg.CreateMap<Extra, ExtraDto>();
                cfg.CreateMap<Store, StoreDto>();
                cfg.CreateMap<Store, StoreViewModel>();
                // ReverseMap adds AdminStoreDto to Store as well, so admin edits can map back onto
                // a store; every other map here works one way only.
                cfg.CreateMap<Store, AdminStoreDto>().ReverseMap();
                cfg.CreateMap<StoreCategory, StoreCategoryViewModel>();
                // An order's lines and their extras map through the OrderDetail and
                // OrderDetailExtra maps below.
                cfg.CreateMap<Order, OrderDto>();
                cfg.CreateMap<OrderDetail, OrderDetailDto>();
                cfg.CreateMap<OrderDetailExtra, OrderDetailExtraDto>();
            });
        }
    }
}
