/*
 * Holds process-wide settings for Rp and Rpm request retries, waits and batch size. The static
 * constructor sets defaults before first use, and every setter changes the value for all callers
 * afterwards.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework
{
    internal static class FrameworkConstants
    {
        static FrameworkConstants()
        {
            NoOfRetries = 3;
            TimeToWaitForRpRequestRetry = 1000;
            TimeToWaitForRpmRequestRetry = 1000;
            TimeToWaitAfterEachRpmRequest = 100;
            MaxPropertiesThatCanBeSentInRpmRequest = 120;
        }

        #region Properties
        /// <summary>
        /// Unlike the other settings this one is public, so code outside the assembly can change
        /// the batch cap; it starts at 120.
        /// </summary>
        public static int MaxPropertiesThatCanBeSentInRpmRequest { get; set; }

        internal static int NoOfRetries { get; set; }

        internal static int TimeToWaitForRpRequestRetry { get; set; }

        internal static int TimeToWaitForRpmRequestRetry { get; set; }

        internal static int TimeToWaitAfterEachRpmRequest { get; set; }
        #endregion
    }
}
