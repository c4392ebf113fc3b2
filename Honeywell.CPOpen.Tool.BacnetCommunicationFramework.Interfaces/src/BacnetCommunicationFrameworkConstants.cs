/*
 * Holds shared constants; UnspecifiedBacnetYear is the largest 16-bit unsigned value written as
 * text.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public static class BacnetCommunicationFrameworkConstants
    {
        public const string UnspecifiedBacnetYear = "65535";
    }
}
