/*
 * Tests startup work in Bootstrapper.Run: the jobs it schedules, the settings it restores, the
 * MIME maps it registers, and how it fails on bad allow times. It also tests LogJob and the static
 * splash screen. The Run test joins a SignalR hub to a store group, starts the site against a stub
 * back office and waits for the store job to push a status. Run starts Quartz schedulers in the
 * process, so the tests shut both of them down in finally blocks to keep later tests from finding
 * running jobs.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using Autofac;
using Microsoft.AspNet.SignalR;
using Microsoft.Web.Administration;
using Quartz;
using Quartz.Impl;
using RalreVel.Kiosk.Core.Domain.General;
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Core.Enums;
using RalreVel.Kiosk.Core.Settings;
using RalreVel.Kiosk.Core.ViewModels.Home;
using RalreVel.Kiosk.Data.Context;
using RalreVel.Kiosk.WebServer.App_Start;
using RalreVel.Kiosk.WebServer.Application;
using RalreVel.Kiosk.WebServer.Controllers;
using Xunit;

namespace RalreVel.Kiosk.Tests.WebServer
{
    [Collection("Database")]
    public class StartupTests
    {
        public StartupTests(DatabaseFixture db)
        {
            Site.Start();
        }

        [Fact]
        public void RunPreparesTheSiteAndItsStoreJobPushesTheStatusToTheSubscribedGroup()
        {
            using (var server = Site.BackOffice())
            {
                var store = Site.Add(new Store { Name = "job store", IsActive = true, BaseAddress = server.BaseAddress, InterfaceKey = "store-key-1" });
                // An allow window over the whole day lets the store job run whenever the test is
                // run.
                Site.SetSetting("CollectingAllowTimes", "00:00-23:59");
                using (var context = ApplicationDbContext.Create())
                    context.Database.ExecuteSqlCommand("DELETE FROM Setting WHERE Key = @p0", "WareNameLength");
                var pushed = new BlockingCollection<object[]>();
                // The in-process connection collects only onStoreStatus calls, each as its
                // argument array.
                using (var screen = GlobalHost.ConnectionManager.Connect<StoreHub>((method, args) => { if (method == "onStoreStatus") pushed.Add(args); }))
                {
                    // Subscribing before Run means the first pushed status can't be missed.
                    screen.Invoke(hub => hub.SubscribeStore(store.Id));
                    Bootstrapper.Run();
                    try
                    {
                        // Scheduling and the back-office call take time, so the test waits up to
                        // 40 seconds for the first push.
                        Assert.True(pushed.TryTake(out var status, TimeSpan.FromSeconds(40)));
                        // The push carries the store id and the status as a number.
                        Assert.Equal(new object[] { store.Id, (int)StoreOnlineStatus.UpAndRunning }, status);
                        // The log job runs in a scheduler of its own, the store jobs in the default one.
                        Assert.True(LogScheduler().CheckExists(new JobKey("trigger_log")).Result);
                    }
                    finally
                    {
                        StdSchedulerFactory.GetDefaultScheduler().Result.Shutdown(true).Wait();
                        LogScheduler().Shutdown(true).Wait();
                    }
                }
            }
            using (var context = ApplicationDbContext.Create())
                Assert.True(context.Set<Setting>().Any(s => s.Key == "WareNameLength"));
            var mimeMaps = new ServerManager().GetApplicationHostConfiguration().GetSection("system.webServer/staticContent").GetCollection();
            // After Run the staticContent section holds exactly these three extensions.
            Assert.Equal(new[] { ".webm", ".woff", ".woff2" }, mimeMaps.Select(m => m["fileExtension"].ToString()).OrderBy(e => e));
        }

        [Fact]
        public void AllowTimesThatDoNotParseFailTheStartTaskAndNotTheProcess()
        {
            // The test expects a single-digit hour, "4:00", not to parse.
            Site.SetSetting("CollectingAllowTimes", "4:00-18:00");
            try
            {
                // Run returns a task: the FormatException reaches the caller wrapped in Wait's
                // AggregateException, and nothing is thrown inside the test process itself.
                Assert.IsType<FormatException>(Assert.Throws<AggregateException>(() => Bootstrapper.Run().Wait()).InnerException);
            }
            finally
            {
                // The allow times are written back, and the log scheduler is shut down in case Run
                // started it before it failed.
                Site.SetSetting("CollectingAllowTimes", "11:00-14:00 18:00-23:00");
                LogScheduler().Shutdown(true).Wait();
            }
        }

        /// <summary>
        /// A factory built from an empty property collection gives Quartz's built-in defaults,
        /// which the Run test shows is where trigger_log lives.
        /// </summary>
        private static IScheduler LogScheduler() => new StdSchedulerFactory(new NameValueCollection()).GetScheduler().Result;

        [Fact]
        public void LogJobDeletesLogFilesEightOrMoreDaysOld()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "kiosk-logs-" + Guid.NewGuid().ToString("N"))).FullName;
            // Ages are in days; a .log file 9 days old must go, and one 7 days old must stay, as
            // must a .txt file of any age.
            foreach (var (name, age) in new[] { ("old.log", 9), ("recent.log", 7), ("old.txt", 9) })
            {
                var file = Path.Combine(folder, name);
                File.WriteAllText(file, name);
                // Mono on Linux takes the earliest of a file's times as its creation time.
                File.SetCreationTime(file, DateTime.Now.AddDays(-age));
                File.SetLastWriteTime(file, DateTime.Now.AddDays(-age));
            }
            // The job reads its folder from General.LogPath, so that is pointed at the temporary
            // folder.
            General.LogPath = folder;

            // The job is run directly with no job context and awaited.
            new LogJob().Execute(null).Wait();

            // Only old.log is gone: the age limit applies to .log files alone.
            Assert.Equal(new[] { "old.txt", "recent.log" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void StaticSplashHasNoAnimationsAndKeepsTheClientId()
        {
            // SplashMode "1" is the static splash.
            Site.SetSetting("SplashMode", "1");
            using (var scope = Site.Request())
            {
                // Index is called on a HomeController resolved from a request scope, and its
                // ViewResult model is read.
                var splash = (SplashViewModel)((ViewResult)scope.Resolve<HomeController>().Index(7)).Model;
                // The client id passed in, 7, comes back, and both animation fields are empty
                // strings.
                Assert.Equal(new object[] { 7, "", "" }, new object[] { splash.ClientId, splash.SplashTop, splash.SplashBottom });
            }
        }
    }
}
