using System.Collections.Generic;
using Honeywell.CPOpen.Interfaces.Common.EntityManager;
using Honeywell.CPOpen.Interfaces.Common.Constants;

namespace Honeywell.CPOpen.Interfaces.Common.ValidationWrapper
{  
    /// <summary>
    /// This interface is responsible for fetching the various properites and validating them for 
    /// invalid characters etc.
    /// </summary>
    public interface IValidationWrapper
    {
        /// <summary>
        /// Validates the given value for the given entity and the given property.
        /// </summary>
        /// <param name="entityEnum">Entity type to which the property of interest belongs</param>
        /// <param name="propertyEnum">Property we want to validate</param>
        /// <param name="value">The value to validate</param>
        /// <returns>Returns the validation result in errorInfo object.</returns>
        ErrorInfo ValidateCharacters(EntityEnum entityEnum, PropertyEnum propertyEnum, string value);

        /// <summary>
        /// Validates the given value for the given entity and the given property.
        /// </summary>
        /// <param name="entityEnum">Entity type to which the property of interest belongs</param>
        /// <param name="propertyEnum">Property we want to validate</param>
        /// <param name="value">The value to validate</param>
        /// <returns>Returns the validation result in errorInfo object.</returns>
        ErrorInfo ValidateMaxLength(EntityEnum entityEnum, PropertyEnum propertyEnum, string value);

        /// <summary>
        /// Validates the given value for the given entity and the given property.
        /// </summary>
        /// <param name="entityEnum">Entity type to which the property of interest belongs</param>
        /// <param name="propertyEnum">Property we want to validate</param>
        /// <param name="value">The value to validate</param>
        /// <returns>Returns the validation result in errorInfo object.</returns>
        ErrorInfo ValidateMinLength(EntityEnum entityEnum, PropertyEnum propertyEnum, string value);

        /// <summary>
        /// Tells whether the given value has a byte which is not a character said in UTF 8 format.
        /// Doesn't support UNICODE.
        /// </summary>
        /// <param name="value">The value to check against.</param>
        /// <returns>Returns true if the given value contains atleast one byte of data which
        ///	has to be atleast two bytes of information.</returns>
        bool HasCharacterGreaterThanAByte(string value);

        /// <summary>
        /// Tells whether the given value has only alphanumeric characters.
        /// </summary>
        /// <param name="value">The value to check against.</param>
        /// <returns>Returns true if the given value contains only alphanumeric characters.</returns>
        bool IsAlphaNumeric(string value);
        /// <summary>
        /// Returns the invalid character indexes. 
        /// </summary>
        /// <param name="entityEnum">entity</param>
        /// <param name="propertyEnum">property</param>
        /// <param name="value">value</param>
        /// <returns>List of error indexes</returns>
        IList<int> GetInvalidCharacterIndexes(EntityEnum entityEnum, PropertyEnum propertyEnum, string value);


        /// <summary>
        /// Tells whether the given value has any invalid characters
        /// </summary>
        /// <param name="entityEnum">Entity type to which the property of interest belongs</param>
        /// <param name="propertyEnum">Property we want to validate</param>
        /// <param name="value">The value to validate against</param>
        /// <returns>Returns true if the given value has any invalid characters</returns>
        bool HasInvalidCharacters(EntityEnum entityEnum, PropertyEnum propertyEnum, string value);

        /// <summary>
        /// Gets the maximum number of characters allowed based upon the attribute source available
        /// </summary>
        /// <param name="entityEnum">Entity type to which the property of interest belongs</param>
        /// <param name="propertyEnum">Property we want to validate</param>
        /// <returns>Returns the maximum number of character allowed</returns>
        int GetMaxCharactersAllowed(EntityEnum entityEnum, PropertyEnum propertyEnum);

        /// <summary>
        /// Gets a string which consists of all the character which are not permitted for the given value
        /// </summary>
        /// <param name="entityEnum">Entity type to which the property of interest belongs</param>
        /// <param name="propertyEnum">Property we want to validate</param>
        /// <returns>Returns a string consisting of all the character which are not permitted</returns>
		string GetInvalidCharactersForAttribute(EntityEnum entityEnum, PropertyEnum propertyEnum);
        /// <summary>
        /// Compares the maxlength with bytes taken by the given string
        /// </summary>
        /// <param name="value">string</param>
        /// <param name="maxLength">maximum value of why the byte should be allocated</param>
        /// <returns>Returns the number of bytes used to allocate</returns>
        int GetMaxLengthBasedOnCodePage(string value, int maxLength);
	}
}
