/*
 * Holds Dtype alongside an integer value and a float value.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    internal class frScale
    {
        public byte Dtype { get; set; }
        public long IntVal { get; set; }
        public float FVal { get; set; }
    }
}
