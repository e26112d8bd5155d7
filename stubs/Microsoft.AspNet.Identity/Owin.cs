// Stand-in for Microsoft.Owin and ASP.NET Identity's OWIN glue (not served here): a plain stand-in with only the members this project calls.
using System.Collections.Generic;
using Microsoft.AspNet.Identity;
using Microsoft.Owin;
using Microsoft.Owin.Security.DataProtection;

namespace Microsoft.Owin
{
    public interface IOwinContext
    {
        IDictionary<string, object> Environment { get; }
    }

    public class OwinContext : IOwinContext
    {
        public IDictionary<string, object> Environment { get; } = new Dictionary<string, object>();
    }
}

namespace Microsoft.Owin.Security.DataProtection
{
    public interface IDataProtector
    {
    }

    public interface IDataProtectionProvider
    {
        IDataProtector Create(params string[] purposes);
    }
}

namespace Microsoft.AspNet.Identity.Owin
{
    public class IdentityFactoryOptions<T>
    {
        public IDataProtectionProvider DataProtectionProvider { get; set; }
    }

    public class DataProtectorTokenProvider<TUser> : IUserTokenProvider<TUser> where TUser : class
    {
        public DataProtectorTokenProvider(IDataProtector protector)
        {
            Protector = protector;
        }

        public IDataProtector Protector { get; }
    }

    public static class OwinContextExtensions
    {
        /// <summary>Returns the object registered under the type's full name, or null.</summary>
        public static T Get<T>(this IOwinContext context)
        {
            return context.Environment.TryGetValue(typeof(T).FullName, out var value) ? (T)value : default(T);
        }
    }
}
