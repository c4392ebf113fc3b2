/*
 * Holds hour, minute, second and hundredths as unvalidated ints.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    public class Time
    {
        public int Hour { get; set; }
        public int Minute { get; set; }
        public int Second { get; set; }
        public int Hundredths { get; set; }
    }
}
