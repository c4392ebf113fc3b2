/*
 * Collects an entity's validation outcome. The message list starts empty so messages can be added
 * at once, and IsValid starts false.
 */
using System.Collections.Generic;

namespace Honeywell.CPOpen.Interfaces.Common.Validations
{
    public class ValidationResult
    {
        public ValidationResult()
        {
            ValidationMessages = new List<string>();
        }

        public bool IsValid { get; set; }
        public string EntityId { get; set; }
        public string EntityTypeName { get; set; }
        public ValidationType ValidationType { get; set; }
        public IList<string> ValidationMessages { get; set; }
    }
}
