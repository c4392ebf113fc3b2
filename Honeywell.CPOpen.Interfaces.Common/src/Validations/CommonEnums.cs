using System;

namespace Honeywell.CPOpen.Interfaces.Common.Validations
{
	/// <summary>
	/// Enum of validation criteria
	/// </summary>
	[Flags]
	public enum ValidationCriteria
	{
		/// <summary>
		/// Flags use powers of two, so criteria combine. For example, MinLength | Character is 5,
		/// and the next flag would be 8.
		/// </summary>
		MinLength = 1,

		MaxLength = 2,

		Character = 4
	}


	/// <summary>
	/// Enum of Warning and error types
	/// </summary>
	public enum ValidationType
	{
		Warning,
        
		Error,

        Information
	}
}
