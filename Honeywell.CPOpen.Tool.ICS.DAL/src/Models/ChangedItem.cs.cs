/*
 * Carries a changed property's name, its entity id and type, and the new value as text, like
 * ChangeTracking but without an Operation or ProjectId.
 */
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Models
{
    public class ChangedItem
    {
        public string PropertyName { get; set; }

        public int EntityId { get; set; }

        public EntityType EntityType { get; set; }

        public string PropertyNewValue { get; set; }
    }
}
