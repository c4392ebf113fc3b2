namespace Honeywell.CPOpen.Interfaces.Common.Constants
{
    /// <summary>
    /// Enumeration which holds list of all Attributes
    /// </summary>
    public enum AttributeEnum
    {
        /// <summary>
        /// Values are implicit from 0. Append new members to keep existing numbers.
        /// </summary>
        MaxLength,
        MinLength,
        RegExString,
        MaxLimit,
        MinLimit,
        DefaultValue,
        Format
    }
}
