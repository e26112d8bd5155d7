/*
 * A store category's name with the stores listed under it.
 */
using System.Collections.Generic;

namespace RalreVel.Kiosk.Core.Dtos.Store
{
    public class StoreCategoryDto
    {
        public string Name { get; set; }

        public IEnumerable<StoreDto> Stores { get; set; }
    }
}
