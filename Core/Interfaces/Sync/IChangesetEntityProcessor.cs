using System.Collections.Generic;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;
using Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Sync
{
    /// <summary>
    /// Applies the changeset items of one entity type to the database and makes them from local changes.
    /// </summary>
    public interface IChangesetEntityProcessor
    {
        /// <summary>
        /// The entity type of the items it handles.
        /// </summary>
        EntityType EntityType { get; }

        /// <summary>
        /// Whether it handles the item.
        /// </summary>
        bool CanProcess(ChangesetItem item);

        /// <summary>
        /// Adds, updates or deletes the item's row in the project.
        /// </summary>
        void Process(ChangesetItem item, int projectId);

        /// <summary>
        /// The item that carries the local changes of the entity with the key; null when the entity is gone.
        /// </summary>
        ChangesetItem CreateChangesetItem(int entityId, Operation operation, IDictionary<string, string> values);

        /// <summary>
        /// Deletes the project's rows of the entity type.
        /// </summary>
        void DeleteProjectRows(int projectId);
    }
}
