/*
 * String tags for log lines; each tag goes into the bracketed tag slot of the log line format, so
 * a message can be traced to the area that wrote it.
 */
namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common
{
    public class LogTagConstants
    {
        public const string DiscoverTag = "Discover";
        public const string HandlingTag = "Handling";
        public const string ActivityLifeCycleMethodTag = "ActivityLifeCycleMethod";
        public const string NetworkViewTag = "NetworkView";
        public const string RepositoryTag = "Repository";
        public const string PointSummaryTag = "PointSummary";
        public const string AiPointCheckoutTag = "AiPointCheckout";
        public const string CheckoutTag = "Checkout";
        public const string ExceptionTag = "Exception";
        public const string AccPointCheckoutTag = "AccPointCheckout";
        /// <summary>
        /// Tag values need not match the constant names: ProcessChangeset writes
        /// "ChangesetDataUpdater" and Database writes "DatabaseRepository".
        /// </summary>
        public const string ProcessChangeset = "ChangesetDataUpdater";
        public const string ChangeTracker = "ChangeTracker";
        public const string ChangeTracking = "ChangeTracking";
        public const string DeleteProjectTag = "DeleteProject";
        public const string ObjectMappingTag = "ObjectMapping";
        public const string Database = "DatabaseRepository";
        public const string Connection = "Connection";
        public const string BacNet = "BacNet";
        public const string DownloadBinaries = "DownloadBinaries";
        public const string AppInitialization = "AppInitialization";
    }
}
