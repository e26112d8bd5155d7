/*
 * Key-value setting entity with a free-text description, all stored as strings.
 */
namespace RalreVel.Kiosk.Core.Domain.General
{
    public class Setting : BaseEntity
    {
        public string Key { get; set; }

        public string Value { get; set; }

        public string Description { get; set; }
    }
}
