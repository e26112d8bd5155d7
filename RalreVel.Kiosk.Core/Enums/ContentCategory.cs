/*
 * Screen roles a content file can fill, stored as a byte, with 0 meaning uncategorised and also
 * the default.
 */
namespace RalreVel.Kiosk.Core.Enums
{
    public enum ContentCategory : byte
    {
        UnCategorised = 0,
        Splash = 1,
        StoreCategoryTop = 2,
        StoreCategoryBackground = 3,
        StoreCategoryButton = 4,
        MenuHeader = 5,
        MenuBackground = 6,
        MenuCategoryButton = 7,
        MenuWareImage = 8,
        StoreCategoryImage = 9
    }
}
