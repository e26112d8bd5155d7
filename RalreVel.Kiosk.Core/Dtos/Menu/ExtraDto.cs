/*
 * Extra of a ware, mapped from Extra by AutoMapper.
 */
namespace RalreVel.Kiosk.Core.Dtos.Menu
{
    public class ExtraDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int Price { get; set; }
    }
}
