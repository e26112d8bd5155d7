/*
 * Declares DbConfigurator, a class with no members of its own.
 */
using System.Data.Entity;
namespace RalreVel.Kiosk.Data.Configuration
{
    public class DbConfigurator
    {
    }
}
