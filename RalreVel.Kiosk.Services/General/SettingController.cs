/*
 * Syncs stored settings with the public properties of the setting service object, using each
 * property name as the setting key. A stored setting whose description differs from the property's
 * DescriptionAttribute text gets that text; a key with no stored setting is added with the
 * property's current value. SaveChanges runs once at the end, and only if something changed.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using RalreVel.Kiosk.Core.Domain.General;
using log4net;

namespace RalreVel.Kiosk.Services.General
{
    public class SettingController
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(object));

        public void CheckSettings(ISettingService settingService)
        {
            try
            {
                // GetType() reads the runtime class, so properties found only on the concrete
                // service also become keys.
                var settingProperties = settingService.GetType().GetProperties();
                var settingKeys = settingProperties.Select(p => p.Name).ToList();
                var settings = settingService.GetSettings(settingKeys);
                var change = false;

                foreach (var property in settingProperties)
                {
                    // A property without a Description attribute yields an empty string, which
                    // clears any stored description.
                    var description = "";
                    var attribute = property.GetCustomAttribute(typeof(DescriptionAttribute));

                    if (attribute != null)
                        description = ((DescriptionAttribute)attribute).Description;

                    var setting = settings.FirstOrDefault(s => s.Key == property.Name);

                    if (setting != null)
                    {
                        if (setting.Description != description)
                        {
                            setting.Description = description;
                            settingService.Update(setting);
                            change = true;
                        }
                    }
                    else
                    {
                        // The property's current value on the service becomes the new setting's
                        // value.
                        var value = property.GetValue(settingService).ToString();
                        settingService.Add(property.Name, value, description);
                        change = true;
                    }
                }

                if (change)
                    settingService.SaveChanges();

                Logger.Info($"{settingKeys.Count()} Settings update: {change}");
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller carries on and anything
                // not yet saved is dropped.
                Logger.Error(ex.Message, ex);
            }
        }
    }
}
