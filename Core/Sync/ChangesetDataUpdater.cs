/*
 * Applies an incoming changeset to the local database inside one transaction, and deletes a whole
 * project in a second one. Each item is routed to the first processor resolved from the container
 * that accepts it. Project items are applied before all other items. Once every item is through,
 * the project's server and local versions are recorded as synced before the commit. Any exception
 * during the update rolls back the whole transaction, and the outcome is returned as errors rather
 * than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Sync;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;
using Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync;

namespace Honeywell.CPOpen.Tool.ICS.Core.Sync
{
    /// <summary>
    /// Applies a received changeset in one transaction: the project first, then the items in the order the sender
    /// gave (parents before children), each by the processor of its entity type.
    /// </summary>
    public class ChangesetDataUpdater : IChangesetDataUpdater
    {
        private readonly ITransactionCoordinator _transactionCoordinator;

        private readonly IProjectService _projectService;

        private readonly IChangeTrackingService _changeTrackingService;

        public ChangesetDataUpdater(ITransactionCoordinator transactionCoordinator, IProjectService projectService, IChangeTrackingService changeTrackingService)
        {
            _transactionCoordinator = transactionCoordinator;
            _projectService = projectService;
            _changeTrackingService = changeTrackingService;
        }

        public InsertOperationResult Update(Changeset changeset)
        {
            var result = new InsertOperationResult();
            // A null item list counts as empty. The changeset then only marks an existing project
            // as synced.
            var items = changeset.ChangesetItems ?? new List<ChangesetItem>();
            // Resolved once per Update, so every item is matched against the same processor
            // instances.
            var processors = Processors();
            _transactionCoordinator.BeginTransaction();
            try
            {
                // Moves Project items to the front and keeps the sender's order among the rest.
                // For example, [Controller, Project, Point] runs as [Project, Controller, Point],
                // so the project row is written before any item that needs its id.
                foreach (var item in items.Where(x => x.EntityType == EntityType.Project).Concat(items.Where(x => x.EntityType != EntityType.Project)))
                {
                    // When several processors accept an item, the first one in container order
                    // wins.
                    var processor = processors.FirstOrDefault(x => x.CanProcess(item));
                    if (processor == null)
                    {
                        // An item with no processor is logged and skipped. It does not fail the
                        // transaction and is not counted.
                        Logger.Warn("Sync", () => string.Format("No processor for {0} {1}", item.EntityType, item.EntityId));
                        continue;
                    }

                    // The project id is looked up again for each item, so items after a Project
                    // item see the row that item wrote.
                    processor.Process(item, _projectService.GetIdByGuid(changeset.ProjectId.ToString()));
                    result.ChangesetItemsCount++;
                }

                var projectId = _projectService.GetIdByGuid(changeset.ProjectId.ToString());
                // After all the items, the project must exist. Throwing here rolls back every item
                // applied above.
                if (projectId == 0)
                {
                    throw new InvalidOperationException(string.Format("The project {0} is not in the database.", changeset.ProjectId));
                }

                // The versions are recorded inside the same transaction, so they move forward only
                // together with the applied items.
                _projectService.SetSynced(projectId, changeset.ProjectServerVersionId, changeset.ProjectLocalVersionId);
                _transactionCoordinator.Commit();
                result.IsCompleted = true;
            }
            catch (Exception ex)
            {
                // IsCompleted stays false, and ChangesetItemsCount still counts the items
                // processed before the failure, even though they were rolled back.
                _transactionCoordinator.RollBack();
                Logger.Error("Sync", () => string.Format("Changeset of {0} not applied: {1}\n{2}", changeset.ProjectId, ex.Message, ex.StackTrace));
                result.ErrorMessages.Add(ex.Message);
            }

            return result;
        }

        public void DeleteProject(Guid projectGuid)
        {
            var projectId = _projectService.GetIdByGuid(projectGuid.ToString());
            if (projectId == 0)
            {
                // An unknown project returns before any transaction is opened.
                return;
            }

            _transactionCoordinator.BeginTransaction();
            // This is the reverse of the order in Update: child entity rows are deleted before the
            // project row.
            foreach (var processor in Processors().Where(x => x.EntityType != EntityType.Project).Concat(Processors().Where(x => x.EntityType == EntityType.Project)))
            {
                processor.DeleteProjectRows(projectId);
            }

            // Clears the project's tracked changes in the same transaction.
            _changeTrackingService.DeleteByProjectId(projectId);
            _transactionCoordinator.Commit();
        }

        /// <summary>
        /// Builds a new list from the container on each call; DeleteProject calls it twice.
        /// </summary>
        private static List<IChangesetEntityProcessor> Processors()
        {
            return InversionOfControlWrapper.GetInstance().CreateAll<IChangesetEntityProcessor>().ToList();
        }
    }
}
