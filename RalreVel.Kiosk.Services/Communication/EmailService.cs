/*
 * ASP.NET Identity email sender. SendAsync returns an already-completed task without reading the
 * message.
 */
using System.Threading.Tasks;
using Microsoft.AspNet.Identity;

namespace RalreVel.Kiosk.Services.Communication
{
    public class EmailService : IIdentityMessageService
    {
        public Task SendAsync(IdentityMessage message)
        {
            return Task.FromResult(0);
        }
    }
}
