using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces
{
    /// <summary>
    /// The outcome of an import of a project version: completed, or the messages that tell why not.
    /// </summary>
    public class InsertOperationResult
    {
        /// <summary>
        /// Whether the version was applied to the database.
        /// </summary>
        public bool IsCompleted { get; set; }

        /// <summary>
        /// Why the import did not complete, for the user.
        /// </summary>
        public List<string> ErrorMessages { get; } = new List<string>();

        /// <summary>
        /// The number of changed entities applied.
        /// </summary>
        public int ChangesetItemsCount { get; set; }
    }

    /// <summary>
    /// The outcome of an export of the local changes.
    /// </summary>
    public class ExportResult
    {
        /// <summary>
        /// Whether the receiver kept the changeset.
        /// </summary>
        public bool IsCompleted { get; set; }

        /// <summary>
        /// Why the export did not complete, for the user.
        /// </summary>
        public List<string> ErrorMessages { get; } = new List<string>();

        /// <summary>
        /// The number of changed entities sent.
        /// </summary>
        public int ChangesetItemsCount { get; set; }
    }

    /// <summary>
    /// The outcome of fetching controllers' application binaries.
    /// </summary>
    public enum ImportFileOperationStatus
    {
        Success,
        Failure
    }
}
