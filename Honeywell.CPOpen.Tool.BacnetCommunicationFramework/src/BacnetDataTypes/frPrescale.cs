/*
 * Holds a Multiplier and a ModuloDivide value as longs.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    internal class frPrescale
    {
        public long Multiplier { get; set; }
        public long ModuloDivide { get; set; }
    }
}
