using System;
using System.Collections.Generic;
using autofac = Autofac;
using RalreVel.Kiosk.Core.Domain.General;
using RalreVel.Kiosk.Core.Domain.Store;
using RalreVel.Kiosk.Core.Settings;
using log4net;
using Quartz;
using Quartz.Impl;
using Autofac;
using Quartz.Spi;

namespace RalreVel.Kiosk.WebServer.Application
{
    /// <summary>
    /// A factory to create instances of jobs. By default, Quartz uses a factory that instantiates a new instance of the required IJob implementation for each execution (recommended).
    /// </summary>
    public class JobFactory : IJobFactory
    {
        /// <summary>
        /// Every job this factory creates shares one container and one allow-time list, which are
        /// read once when the scheduler is set up.
        /// </summary>
        private readonly IContainer _container;
        private readonly IList<AllowTimes> _allowTimes;

        public JobFactory(IContainer container, IList<AllowTimes> allowTimes)
        {
            this._container = container;
            this._allowTimes = allowTimes;
        }

        /// <summary>
        /// Create new job instance.
        /// </summary>
        /// <param name="bundle">The trigger fired bundle.</param>
        /// <param name="scheduler">The scheduler.</param>
        /// <returns>Returns new job instance. <see cref="IJob"/></returns>
        public IJob NewJob(TriggerFiredBundle bundle, IScheduler scheduler)
        {
            // Always returns a StoreJob, whatever job type the bundle asks for. The factory is
            // only attached to the store schedulers.
            return new StoreJob(this._container, this._allowTimes);
        }

        /// <summary>
        /// Return job.
        /// </summary>
        /// <param name="job">The job.</param>
        public void ReturnJob(IJob job)
        {
            // Jobs that hold resources are disposed once Quartz is done with them.
            var disposable = job as IDisposable;
            disposable?.Dispose();
        }
    }
}
