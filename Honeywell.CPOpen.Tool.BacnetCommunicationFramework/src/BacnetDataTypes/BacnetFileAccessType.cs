/*
 * Selects stream access (0) or record access (1) for files.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    public enum BacnetFileAccessType
    {
        StreamAccess = 0,
        RecordAccess = 1,
    }
}
