/*
 * Returns a decoded value together with the index where decoding should continue.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public class DecodedData<T>
    {
        public T Data { get; set; }

        public int NextSeekIndex { get; set; }
    }
}
