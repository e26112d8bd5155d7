/*
 * Builds an ASP.NET Identity user manager for one OWIN context. Its user store runs on the
 * DbContext that Configurator returns for that context. It sets the user name, password and
 * lockout rules, two-factor code providers, email and SMS senders, and a token provider when the
 * options supply data protection.
 */
using RalreVel.Kiosk.Core.Domain.Identity;
using RalreVel.Kiosk.Data.Configuration;
using RalreVel.Kiosk.Services.Communication;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin;
using Microsoft.Owin.Security.DataProtection;

namespace RalreVel.Kiosk.Services.Identity
{
    public class ApplicationUserManager : UserManager<ApplicationUser>
    {
        public ApplicationUserManager(IUserStore<ApplicationUser> store)
            : base(store)
        {

        }

        public static ApplicationUserManager Create(IdentityFactoryOptions<ApplicationUserManager> options, IOwinContext context)
        {
            // Users are read and saved through the DbContext tied to this OWIN context.
            var manager = new ApplicationUserManager(new UserStore<ApplicationUser>(Configurator.GetDbContext(context)));
            // Configure validation logic for usernames
            manager.UserValidator = new UserValidator<ApplicationUser>(manager)
            {
                AllowOnlyAlphanumericUserNames = false,
                RequireUniqueEmail = true
            };

            // Configure validation logic for passwords
            manager.PasswordValidator = new PasswordValidator
            {
                RequiredLength = 6,
                RequireNonLetterOrDigit = true,
                RequireDigit = true,
                RequireLowercase = true,
                RequireUppercase = true,
            };

            // Configure user lockout defaults
            manager.UserLockoutEnabledByDefault = true;
            // With lockout on by default, the fifth failed sign-in locks the account for five
            // minutes from that attempt.
            manager.DefaultAccountLockoutTimeSpan = System.TimeSpan.FromMinutes(5);
            manager.MaxFailedAccessAttemptsBeforeLockout = 5;

            // Register two factor authentication providers. This application uses Phone and Emails as a step of receiving a code for verifying the user
            // You can write your own provider and plug it in here.
            manager.RegisterTwoFactorProvider("Phone Code", new PhoneNumberTokenProvider<ApplicationUser>
            {
                MessageFormat = "Your security code is {0}"
            });
            // The strings "Phone Code" and "Email Code" are the names used to pick a provider when
            // two-factor codes are made or checked; {0} is replaced by the code.
            manager.RegisterTwoFactorProvider("Email Code", new EmailTokenProvider<ApplicationUser>
            {
                Subject = "Security Code",
                BodyFormat = "Your security code is {0}"
            });
            manager.EmailService = new EmailService();
            manager.SmsService = new SmsService();
            var dataProtectionProvider = options.DataProtectionProvider;
            // With no data protection provider, UserTokenProvider stays unset, and Identity
            // refuses to generate user tokens such as password-reset tokens.
            if (dataProtectionProvider != null)
            {
                manager.UserTokenProvider = new DataProtectorTokenProvider<ApplicationUser>(dataProtectionProvider.Create("ASP.NET Identity"));
            }
            return manager;
        }
    }
}
