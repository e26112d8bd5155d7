/*
 * Fetches the ApplicationDbContext stored in the given OWIN context and hands it back as a plain
 * DbContext.
 */
using System.Data.Entity;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin;
using RalreVel.Kiosk.Data.Context;

namespace RalreVel.Kiosk.Data.Configuration
{
    public class Configurator
    {
        public static DbContext GetDbContext(IOwinContext context)
        {
            return context.Get<ApplicationDbContext>();
        }
    }
}
