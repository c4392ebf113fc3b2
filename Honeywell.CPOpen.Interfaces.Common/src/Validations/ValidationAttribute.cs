/*
 * Marks a property for validation, naming which PropertyEnum rule it follows and which
 * ValidationCriteria flags apply.
 */
using System;

namespace Honeywell.CPOpen.Interfaces.Common.Validations
{
    /// <summary>
    /// Allowed only on properties, at most once each, and not seen on overriding members of derived
    /// classes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public sealed class ValidationAttribute : Attribute
    {
        /// <summary>
        /// Without explicit criteria, all three of MinLength, MaxLength and Character are set.
        /// Without a property, Property stays null, so readers of the attribute must handle the
        /// null case.
        /// </summary>
        public ValidationAttribute()
        {
            Property = null;
            ValidationCriteria = ValidationCriteria.MinLength | ValidationCriteria.MaxLength | ValidationCriteria.Character;
        }

        public ValidationAttribute(PropertyEnum property)
        {
            Property = property;
            ValidationCriteria = ValidationCriteria.MinLength | ValidationCriteria.MaxLength | ValidationCriteria.Character;
        }

        public ValidationAttribute(ValidationCriteria validationCriteria)
        {
            ValidationCriteria = validationCriteria;
            Property = null;
        }

        public ValidationAttribute(PropertyEnum property, ValidationCriteria validationCriteria)
        {
            Property = property;
            ValidationCriteria = validationCriteria;
        }

        public PropertyEnum? Property { get; set; }
        public ValidationCriteria ValidationCriteria { get; set; }
    }
}
