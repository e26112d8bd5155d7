// Stand-in for ASP.NET Identity (not served here): a plain sign-in stand-in with only the members this project calls.
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Microsoft.AspNet.Identity
{
    public static class DefaultAuthenticationTypes
    {
        public const string ApplicationCookie = "ApplicationCookie";
    }

    public interface IUserStore<TUser> : IDisposable where TUser : class
    {
    }

    public class IdentityMessage
    {
        public string Destination { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }

    public interface IIdentityMessageService
    {
        Task SendAsync(IdentityMessage message);
    }

    public interface IUserTokenProvider<TUser> where TUser : class
    {
    }

    public class PhoneNumberTokenProvider<TUser> : IUserTokenProvider<TUser> where TUser : class
    {
        public string MessageFormat { get; set; }
    }

    public class EmailTokenProvider<TUser> : IUserTokenProvider<TUser> where TUser : class
    {
        public string Subject { get; set; }
        public string BodyFormat { get; set; }
    }

    public class UserValidator<TUser> where TUser : class
    {
        /// <summary>
        /// The manager is ignored in this stub, unlike ASP.NET Identity, whose validator keeps it
        /// to check that user names and emails are unique.
        /// </summary>
        public UserValidator(UserManager<TUser> manager)
        {
        }

        public bool AllowOnlyAlphanumericUserNames { get; set; }
        public bool RequireUniqueEmail { get; set; }
    }

    public class PasswordValidator
    {
        public int RequiredLength { get; set; }
        public bool RequireNonLetterOrDigit { get; set; }
        public bool RequireDigit { get; set; }
        public bool RequireLowercase { get; set; }
        public bool RequireUppercase { get; set; }
    }

    public class UserManager<TUser> : IDisposable where TUser : class
    {
        private readonly Dictionary<string, IUserTokenProvider<TUser>> _twoFactorProviders = new Dictionary<string, IUserTokenProvider<TUser>>();

        public UserManager(IUserStore<TUser> store)
        {
            Store = store;
        }

        protected IUserStore<TUser> Store { get; }
        public UserValidator<TUser> UserValidator { get; set; }
        public PasswordValidator PasswordValidator { get; set; }
        public bool UserLockoutEnabledByDefault { get; set; }
        public TimeSpan DefaultAccountLockoutTimeSpan { get; set; }
        public int MaxFailedAccessAttemptsBeforeLockout { get; set; }
        public IIdentityMessageService EmailService { get; set; }
        public IIdentityMessageService SmsService { get; set; }
        public IUserTokenProvider<TUser> UserTokenProvider { get; set; }

        public void RegisterTwoFactorProvider(string twoFactorProvider, IUserTokenProvider<TUser> provider)
        {
            _twoFactorProviders[twoFactorProvider] = provider;
        }

        /// <summary>
        /// This stub adds only a Name claim taken from user.ToString(), unlike ASP.NET Identity,
        /// which also adds claims such as the user's id.
        /// </summary>
        public Task<ClaimsIdentity> CreateIdentityAsync(TUser user, string authenticationType)
        {
            var identity = new ClaimsIdentity(authenticationType);
            identity.AddClaim(new Claim(ClaimTypes.Name, user.ToString()));
            return Task.FromResult(identity);
        }

        public void Dispose()
        {
            Store?.Dispose();
        }
    }
}

namespace Microsoft.AspNet.Identity.EntityFramework
{
    public class IdentityUser
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
        public string UserName { get; set; }
        public string Email { get; set; }

        public override string ToString() => UserName ?? Id;
    }

    public class UserStore<TUser> : IUserStore<TUser> where TUser : IdentityUser
    {
        public UserStore(DbContext context)
        {
            Context = context;
        }

        public DbContext Context { get; }

        public void Dispose()
        {
        }
    }
}
