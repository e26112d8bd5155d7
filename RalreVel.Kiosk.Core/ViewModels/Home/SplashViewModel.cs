/*
 * Splash screen content: a top part and a bottom part, each with its own animation, and an
 * optional ClientId.
 */
using RalreVel.Kiosk.Core.Enums;

namespace RalreVel.Kiosk.Core.ViewModels.Home
{
    public class SplashViewModel
    {
        public int? ClientId { get; set; }

        public string SplashTop { get; set; }

        public AnimationType SplashTopAnimationType { get; set; }

        public string SplashBottom { get; set; }

        public AnimationType SplashBottomAnimationType { get; set; }
    }
}
