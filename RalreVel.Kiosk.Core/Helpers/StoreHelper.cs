using System;
using System.Collections.Generic;
using System.Linq;
using RalreVel.Kiosk.Core.Domain.General;
using RalreVel.Kiosk.Core.Enums;

namespace RalreVel.Kiosk.Core.Helpers
{
    public static class StoreHelper
    {
        /// <summary>
        /// Parses the setting's text, windows separated by spaces: "11:00-14:00 18:00-23:00".
        /// </summary>
        public static IList<AllowTimes> ConvertToAllowTimes(string allowTimes)
        {
            return (allowTimes ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(t => new AllowTimes(t)).ToList();
        }

        /// <summary>
        /// True when the time of day now lies in one of the windows.
        /// </summary>
        public static bool IsInAllowTime(IList<AllowTimes> allowTimes)
        {
            var now = DateTime.Now.TimeOfDay;
            return allowTimes.Any(t => t.FromDateTime.TimeOfDay <= now && now <= t.ToDateTime.TimeOfDay);
        }

        public static bool IsInAllowTime(string allowTimes)
        {
            return IsInAllowTime(ConvertToAllowTimes(allowTimes));
        }

        /// <summary>
        /// The hub group of a store's status clients.
        /// </summary>
        public static string GetGroupName(int storeId)
        {
            return "store-" + storeId;
        }

        public static SoftwareType GetSoftwareType(string software)
        {
            return Enum.TryParse(software, true, out SoftwareType softwareType) ? softwareType : SoftwareType.Zennenex;
        }
    }
}
