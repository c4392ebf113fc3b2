using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Sync
{
    /// <summary>
    /// Turns recorded local changes into changeset items.
    /// </summary>
    public interface IObjectMapperForSync
    {
        /// <summary>
        /// One item per changed entity, with the entity's changed properties as values.
        /// </summary>
        IList<ChangesetItem> MapToChangesetItems(IEnumerable<ChangeTracking> changes);
    }

    /// <summary>
    /// Makes the changeset of a project's local changes.
    /// </summary>
    public interface IChangesetDataRetriever
    {
        /// <summary>
        /// The project's local changes since its last sync, with its version.
        /// </summary>
        Changeset GetChangeset(int projectId);
    }

    /// <summary>
    /// Applies a received changeset to the database.
    /// </summary>
    public interface IChangesetDataUpdater
    {
        /// <summary>
        /// Applies the items in one transaction and records the version; nothing changes when an item fails.
        /// </summary>
        InsertOperationResult Update(Changeset changeset);

        /// <summary>
        /// Deletes the local copy of the project, before a whole import.
        /// </summary>
        void DeleteProject(Guid projectGuid);
    }
}
