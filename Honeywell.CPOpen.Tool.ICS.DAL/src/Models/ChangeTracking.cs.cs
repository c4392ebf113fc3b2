/*
 * Records one property change: the entity id and type, the property name, the new value as text
 * and the Operation. EntityId, PropertyName and EntityType each carry CustomPrimaryKey. Guid and
 * Id throw NotImplementedException on every get and set, while the inherited ProjectId stays
 * usable.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;
using System;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Models
{
    [CustomTable("ChangeTracking")]
    public class ChangeTracking : BaseEntity
    {
        [CustomPrimaryKey]
        public int EntityId { get; set; }

        [CustomPrimaryKey]
        public string PropertyName { get; set; }

        public Operation Operation { get; set; }

        [CustomPrimaryKey]
        public EntityType EntityType { get; set; }

        /// <summary>
        /// The new value is held as a string whatever the property's type, so readers convert it
        /// back themselves.
        /// </summary>
        public string PropertyNewValue { get; set; }

        [CustomIgnore]
        public override string Guid
        {
            get
            {
                throw new NotImplementedException("Guid property does not appliable for this model");
            }

            set
            {
                throw new NotImplementedException("Guid property does not appliable for this model");
            }
        }
        [CustomIgnore]
        public override int Id
        {
            get
            {
                throw new NotImplementedException("Id property does not appliable for this model");
            }

            set
            {
                throw new NotImplementedException("Id property does not appliable for this model");
            }
        }
    }
}
