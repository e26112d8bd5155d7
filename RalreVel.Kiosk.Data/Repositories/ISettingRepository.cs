/*
 * Adds string key lookup and a combined add-or-update returning success to the generic Setting
 * repository.
 */
namespace RalreVel.Kiosk.Data.Repositories
{
    using Core.Domain.General;
    using Infrastructure;
    using System;

    public interface ISettingRepository : IRepository<Setting>, IDisposable
    {
        string GetSetting(string key);
        bool AddOrUpdate(string key, string value, string description);
    }
}
