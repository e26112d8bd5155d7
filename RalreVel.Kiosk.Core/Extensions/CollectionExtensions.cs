using System.Collections.Generic;
using System.Linq;

namespace RalreVel.Kiosk.Core.Extensions
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Removes each of the items from the collection.
        /// </summary>
        public static void DeleteRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
            {
                collection.Remove(item);
            }
        }
    }
}
