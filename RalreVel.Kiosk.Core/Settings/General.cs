namespace RalreVel.Kiosk.Core.Settings
{
    /// <summary>
    /// Site paths of the kiosk's images, and the log folder found at start-up.
    /// </summary>
    public static class General
    {
        public static string LogPath { get; set; }

        public static string ImagesRepoPath { get; } = "/images/repo/";

        public static string NoFoodImagePath { get; } = "/images/no-food.png";

        public static string StoreDefaultLogoImagePath { get; } = "/images/store-logo.png";
    }
}
