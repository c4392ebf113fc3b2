using System.Collections.Generic;
using CloudProject = Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models.Project;

namespace Honeywell.CPOpen.Tool.ICS.Core.Sync.ClientAdapter
{
    /// <summary>
    /// The outcome of asking the cloud for the token's projects.
    /// </summary>
    public class CloudConnectCompletionStatus
    {
        /// <summary>
        /// Whether the cloud answered with the list.
        /// </summary>
        public bool IsCompleted { get; set; }

        /// <summary>
        /// Why it did not complete, for the user.
        /// </summary>
        public List<string> ErrorMessages { get; } = new List<string>();

        /// <summary>
        /// The token's projects.
        /// </summary>
        public List<CloudProject> Projects { get; set; } = new List<CloudProject>();
    }

    /// <summary>
    /// The outcome of an export to the cloud.
    /// </summary>
    public class CloudExportStatus
    {
        /// <summary>
        /// Whether the cloud kept the changeset.
        /// </summary>
        public bool IsCompleted { get; set; }

        /// <summary>
        /// Why it did not complete, for the user.
        /// </summary>
        public List<string> ErrorMessages { get; } = new List<string>();

        /// <summary>
        /// The number of changed entities sent.
        /// </summary>
        public int ChangesetItemsCount { get; set; }

        /// <summary>
        /// The project version the cloud made of it.
        /// </summary>
        public int ProjectVersionId { get; set; }
    }
}
