using System.Collections.Generic;

namespace Honeywell.CPOpen.Interfaces.Common.Validations
{
    /// <summary>
    /// class is used to validate an application entity based on criterias like Min Length, Max length etc.
    /// </summary>
    public interface IEntityValidator
    {
        /// <summary>
        /// Validates the given entity against min length, max length and other criterias
        /// </summary>
        /// <typeparam name="T">The entity which supports validation</typeparam>
        /// <param name="entity">The entity to validate</param>
        /// <returns>ValidationResult suggesting validation result</returns>
        ValidationResult Validate<T>(T entity) where T : ISupportsValidation;

        /// <summary>
        /// Validates the collection of entities against min length, max length and other criterias
        /// </summary>
        /// <typeparam name="T">The entity which supports validation</typeparam>
        /// <param name="entitities">The collection of entities to validate</param>
        /// <returns>List of validation result</returns>
        IEnumerable<ValidationResult> Validate<T>(IEnumerable<T> entitities) where T : ISupportsValidation;
    }    
}
