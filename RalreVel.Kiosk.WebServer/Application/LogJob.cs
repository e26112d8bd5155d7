using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using RalreVel.Kiosk.Core.Settings;
using Quartz;

namespace RalreVel.Kiosk.WebServer.Application
{
    /// <summary>
    /// Deletes .log files in General.LogPath whose creation time is 8 or more days old, e.g. a file
    /// made on the 1st is removed by the 9th.
    /// </summary>
    public class LogJob : IJob
    {
        /// <summary>
        /// Is called when a <see cref="ITrigger"/> fires that is associated with the <see cref="IJob"/>.
        /// </summary>
        /// <param name="context">The execution context. <see cref="IJobExecutionContext"/>.</param>
        /// <returns>Returns task.</returns>
        public Task Execute(IJobExecutionContext context)
        {
            var logPath = General.LogPath;
            // Creates the folder when missing so that GetFiles does not throw.
            if (!Directory.Exists(logPath)) Directory.CreateDirectory(logPath);

            var filePaths = Directory.GetFiles(logPath);
            var nowDate = DateTime.Now;

            foreach (var file in filePaths.Where(f => f.EndsWith(".log")))
            {
                var fileCreationTime = File.GetCreationTime(file);
                // Uses creation time, not last write, so a file still being appended to is removed
                // once it is old enough.
                if (nowDate.Subtract(fileCreationTime).TotalDays >= 8)
                {
                    File.Delete(file);
                }
            }

            return Task.CompletedTask;
        }
    }
}
