/*
 * Holds shared constants: the plant controller firmware file type, a read-multiple bit position,
 * and a firmware label.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils
{
    public static class Constants
    {
        public const string PlantControllerFirmwareFileType = "bin";

        public const int ReadMultipleBitPos = 14;

        public const string Firmware = "Firmware";
    }
}
