using Honeywell.CPOpen.Interfaces.Common.Constants;

namespace Honeywell.CPOpen.Interfaces.Common.Validations
{
    /// <summary>
    /// An entity which can be validated by the entity validator should provide all these entries
    /// </summary>
    public interface ISupportsValidation
    {
        /// <summary>
        /// Gets or sets the controller type to which the given entity should be validated.
        /// </summary>
        ControllerTypes ControllerType { get; set; }

        /// <summary>
        /// Gets or sets the controller's firmware version to which the entity has to be validated
        /// </summary>
        double ControllerOsVersion { get; set; }

        /// <summary>
        /// Gets or sets the object type of entity. This tells us the entity name of the entity to validate.
        /// </summary>
        EntityEnum EntityType { get; set; }

        /// <summary>
        /// Gets the entity identifier
        /// </summary>
        string EntityId { get; }

        /// <summary>
        /// Gets the type of entity
        /// </summary>
        string EntityTypeName { get; }
    }


}
