/*
 * Reports download progress for one device file; the two sizes are write-only and are used only
 * for the computed percentage.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File
{
    public class FileProgressData
    {
        public uint DeviceInstance { get; set; }

        public string FileType { get; set; }

        public int TotalFileSize { private get; set; }

        public int FileSize { private get; set; }

        /// <summary>
        /// Example: FileSize 250 of TotalFileSize 1000 gives 25.00; a TotalFileSize of 0 makes the
        /// decimal division throw DivideByZeroException.
        /// </summary>
        public decimal PercentageDownloaded { get { return (FileSize * 100.00M)/TotalFileSize; } }

        public int PercentageDownloadedRoundOff { get; set; }
    }
}
