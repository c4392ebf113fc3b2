/*
 * Holds one regular-expression pattern string for checking file paths.
 */
namespace Honeywell.CPOpen.Interfaces.Common.Constants
{
    public class ValidationConstants
    {
        public const string InvalidFilePathChars = "^(([a-zA-Z]\\:)|(\\\\))(\\\\{1}|((\\\\{1})[^\\\\]([^/:*?<>\"|]*))+)$";
    }
}
