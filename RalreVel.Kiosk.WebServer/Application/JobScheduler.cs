/*
 * Schedules the background Quartz jobs at startup. A log-cleanup job runs every six hours on a
 * separately named scheduler. Each active store gets a StoreJob every ten seconds on the default
 * scheduler. The active stores and the collecting allow-times setting are read through services
 * resolved in a lifetime scope of the container. The allow times are parsed once and handed, with
 * the container, to the JobFactory, which passes both to every StoreJob it creates.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using RalreVel.Kiosk.Core.Helpers;
using RalreVel.Kiosk.Services.Store;
using log4net;
using Quartz;
using System;
using System.Collections.Specialized;
using System.Threading.Tasks;
using RalreVel.Kiosk.Core.Domain.General;
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Core.Settings;
using RalreVel.Kiosk.Services.General;
using Quartz.Impl;

namespace RalreVel.Kiosk.WebServer.Application
{
    public class JobScheduler
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(object));
        public static async Task Start(IContainer container)
        {
            try
            {
                using (var scope = container.BeginLifetimeScope())
                {
                    // The log job is scheduled first, so it is already running even if reading the
                    // stores fails afterwards.
                    await ScheduleLog();

                    #region Store

                    var storeService = scope.Resolve<IStoreService>();
                    var settingService = scope.Resolve<ISettingService>();

                    // ToList runs the query while the scope and its context are still alive.
                    var stores = storeService
                        .GetStores(s => s.IsActive == true)
                        .ToList();

                    var allowTimesString = settingService.CollectingAllowTimes;
                    var allowTimes = StoreHelper.ConvertToAllowTimes(allowTimesString);

                    // Stores are scheduled one after another; a failure for one store skips every
                    // store after it.
                    foreach (var store in stores)
                    {
                        await ScheduleStore(container, allowTimes, store);
                    }

                    #endregion
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc.Message, exc);
                // Rethrown after logging; it faults the task that Bootstrapper.Run returns.
                throw;
            }
        }

        /// <summary>
        /// GetDefaultScheduler returns the same named scheduler each time, so each call sets an
        /// equivalent JobFactory again. Start on an already started scheduler changes nothing.
        /// </summary>
        private static async Task ScheduleStore(IContainer container, IList<AllowTimes> allowTimes, Store store)
        {
            IScheduler scheduler = await StdSchedulerFactory.GetDefaultScheduler();
            scheduler.JobFactory = new JobFactory(container, allowTimes);
            await scheduler.Start();
            // The names include the store id, so they do not collide between stores: store 5 gives
            // "trigger_store_5" in "group_5".
            var job = JobBuilder.Create<StoreJob>()
                .WithIdentity(
                    $"trigger_store_{store.Id}",
                    $"group_{store.Id}")
                .Build();
            // StoreJob.Execute reads this value back with GetInt.
            job.JobDataMap["storeId"] = store.Id;

            // The first run is 7 seconds after scheduling, then every 10 seconds: scheduled at
            // 12:00:00, it fires at 12:00:07, 12:00:17, 12:00:27 and so on.
            var trigger = TriggerBuilder.Create()
                .WithIdentity(
                    $"trigger_store_{store.Id}",
                    $"group_{store.Id}")
                .StartAt(DateTimeOffset.UtcNow.AddSeconds(7))
                .WithSimpleSchedule(x => x.WithIntervalInSeconds(10).RepeatForever())
                .Build();

            await scheduler.ScheduleJob(job, trigger);
        }

        private static async Task ScheduleLog()
        {
            var props = new NameValueCollection();
            // An empty property collection names this scheduler 'QuartzScheduler', apart from the
            // default scheduler of the store jobs, whose JobFactory is replaced.
            IScheduler scheduler = await new StdSchedulerFactory(props).GetScheduler();

            await scheduler.Start();
            var job = JobBuilder.Create<LogJob>()
                .WithIdentity("trigger_log")
                .Build();

            // This scheduler keeps the default job factory, which creates LogJob through its
            // parameterless constructor. It first fires 15 seconds after scheduling and then every
            // 6 hours.
            var trigger = TriggerBuilder.Create()
                .WithIdentity("trigger_log")
                .StartAt(DateTimeOffset.UtcNow.AddSeconds(15))
                .WithSimpleSchedule(x => x.WithIntervalInHours(6).RepeatForever())
                .Build();

            await scheduler.ScheduleJob(job, trigger);
        }
    }
}
