/*
 * Wraps a delay in milliseconds that counts as set only when it is positive.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.File
{
    public class FileWriteDelay
    {
        int fileWriteDelayInMiliSeconds { get; set; }

        public FileWriteDelay(int FileWriteDelayInMiliSeconds)
        {
            this.fileWriteDelayInMiliSeconds = FileWriteDelayInMiliSeconds;
        }

        public bool IsDelaySet()
        {
            // Zero and negative values both count as no delay, while GetDelay still returns them
            // unchanged; for example, -5 gives false here and -5 from GetDelay.
            if (this.fileWriteDelayInMiliSeconds > 0)
            {
                return true;
            }
            return false;
        }

        public int GetDelay()
        {
            return this.fileWriteDelayInMiliSeconds;
        }
    }
}
