/*
 * Menu category with its wares, mapped from Category by AutoMapper.
 */
using System.Collections.Generic;

namespace RalreVel.Kiosk.Core.Dtos.Menu
{
    public class CategoryDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Image { get; set; }

        public List<WareDto> Wares { get; set; }
    }
}
