/*
 * Identity user whose GenerateUserIdentityAsync hands itself to the given UserManager and returns,
 * unchanged, the ClaimsIdentity that the manager builds for the application cookie authentication
 * type.
 */
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;

namespace RalreVel.Kiosk.Core.Domain.Identity
{
    public class ApplicationUser : IdentityUser
    {
        public async Task<ClaimsIdentity> GenerateUserIdentityAsync(UserManager<ApplicationUser> manager)
        {
            var userIdentity = await manager.CreateIdentityAsync(this, DefaultAuthenticationTypes.ApplicationCookie);
            return userIdentity;
        }
    }
}
