/*
 * Plain container pairing categories with extras; it has no entity base class.
 */
using System.Collections.Generic;

namespace RalreVel.Kiosk.Core.Domain.Menu
{
    public class Menu
    {
        public IEnumerable<Category> Categories { get; set; }
        public IEnumerable<Extra> Extras { get; set; }
    }
}
