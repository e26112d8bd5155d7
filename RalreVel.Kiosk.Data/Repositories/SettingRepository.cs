/*
 * Reads and writes key/value settings, finding each by Key through GetMany and taking the first
 * match.
 */
using System.Linq;
using RalreVel.Kiosk.Core.Domain.General;
using RalreVel.Kiosk.Data.Infrastructure;

namespace RalreVel.Kiosk.Data.Repositories
{
    public class SettingRepository : RepositoryBase<Setting>, ISettingRepository
    {
        public SettingRepository(IDbFactory dbFactory) : base(dbFactory) {}

        /// <summary>
        /// Returns null when no setting has the key, through the null-conditional on
        /// FirstOrDefault.
        /// </summary>
        public string GetSetting(string key)
        {
            return GetMany(s => s.Key == key).FirstOrDefault()?.Value;
        }

        /// <summary>
        /// Returns true only if it created the setting or changed its Value or Description. A null
        /// or empty description leaves the stored description as it is. Example: for an existing
        /// key with value "1", a call with value "1" and description "" returns false and touches
        /// nothing.
        /// </summary>
        public bool AddOrUpdate(string key, string value, string description)
        {
            var changed = false;

            var setting = GetMany(s => s.Key == key).FirstOrDefault();

            if (setting == null)
            {
                setting = new Setting
                {
                    Key = key,
                    Value = value,
                    Description = description
                };
                // Hands the new setting to the base Add.
                Add(setting);
                changed = true;
            }
            else
            {
                if (setting.Value != value)
                {
                    setting.Value = value;
                    changed = true;
                }

                if (string.IsNullOrEmpty(description) || setting.Description == description)
                    return changed;

                setting.Description = description;
                changed = true;
            }

            return changed;
        }
    }
}
