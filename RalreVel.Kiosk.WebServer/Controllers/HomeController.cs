/*
 * Serves the kiosk splash page by reading the splash mode from the setting service. In dynamic
 * mode it picks top and bottom media from the site's images folder. It then passes them, with the
 * optional client id, to the view. Static mode leaves both media paths empty.
 */
using System.IO;
using System.Linq;
using System.Web.Mvc;
using RalreVel.Kiosk.Core.Enums;
using RalreVel.Kiosk.Core.ViewModels.Home;
using RalreVel.Kiosk.Services.General;

namespace RalreVel.Kiosk.WebServer.Controllers
{
    public class HomeController : BaseController
    {
        private readonly ISettingService _settingService;

        public HomeController(ISettingService settingService)
        {
            _settingService = settingService;
        }

        public ActionResult Index(int? id)
        {
            // The raw SplashMode setting reaches the view through ViewData as well as through the
            // view model.
            ViewData["SplashModel"] = _settingService.SplashMode;

            // Empty paths with the Image type are the defaults, and they stay so in static mode or
            // for any mode value other than Dynamic.
            var splashTop = "";
            var splashTopAnimationType = AnimationType.Image;

            var splashBottom = "";
            var splashBottomAnimationType = AnimationType.Image;

            var splashMode = (SplashMode) _settingService.SplashMode;
            if (splashMode == SplashMode.Static)
            {
                // Static
            }
            else if (splashMode == SplashMode.Dynamic)
            {
                var imagesPath = Server.MapPath("/") + "images";
                // Directory.GetFiles returns full paths, so the checks below match file names by
                // substring, and it throws if the folder is missing.
                var imagesFiles = Directory.GetFiles(imagesPath);

                // Splash Top
                var splashTopGif = imagesFiles.FirstOrDefault(f => f.Contains("splash-top.gif"));
                // The top prefers the GIF, and when no file name contains splash-top.gif the WebM
                // path is chosen as the fallback.
                if (splashTopGif != null)
                {
                    splashTop = "/images/splash-top.gif";
                    splashTopAnimationType = AnimationType.Image;
                }
                else
                {
                    splashTop = "/images/splash-top.webm";
                    splashTopAnimationType = AnimationType.Video;
                }

                // Splash Bottom
                var splashBottomWebm = imagesFiles.FirstOrDefault(f => f.Contains("splash-bottom.webm"));
                // The bottom reverses that order, with WebM first and the GIF as the fallback.
                if (splashBottomWebm != null)
                {
                    splashBottom = "/images/splash-bottom.webm";
                    splashBottomAnimationType = AnimationType.Video;
                }
                else
                {
                    splashBottom = "/images/splash-bottom.gif";
                    splashBottomAnimationType = AnimationType.Image;
                }
            }

            var vm = new SplashViewModel
            {
                ClientId = id,
                SplashTop = splashTop,
                SplashTopAnimationType = splashTopAnimationType,
                SplashBottom = splashBottom,
                SplashBottomAnimationType = splashBottomAnimationType
            };

            return View(vm);
        }
    }
}
