/*
 * Checks that Password.Check accepts only the WinUi password read from the setting service: it
 * returns null for that value, and non-null for the same value with one character appended and for
 * an empty string.
 */
using Autofac;
using RalreVel.Kiosk.Connector.Infrastructure;
using RalreVel.Kiosk.Services.General;
using RalreVel.Kiosk.WinUi.Controls;
using Xunit;

namespace RalreVel.Kiosk.Tests.WinUi
{
    [Collection("Database")]
    public class PasswordTests
    {
        public PasswordTests(DatabaseFixture db)
        {
            IocContainer.SetAutofacContainer();
        }

        [Fact]
        public void OnlyTheWinUiPasswordSettingIsAccepted()
        {
            string password;
            using (var scope = IocContainer.Container.BeginLifetimeScope())
            {
                password = scope.Resolve<ISettingService>().WinUiPassword;
            }

            Assert.Null(Password.Check(password));
            Assert.NotNull(Password.Check(password + "0"));
            Assert.NotNull(Password.Check(""));
        }
    }
}
