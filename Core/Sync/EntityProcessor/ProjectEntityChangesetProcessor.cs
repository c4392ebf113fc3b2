using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Sync;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;

namespace Honeywell.CPOpen.Tool.ICS.Core.Sync.EntityProcessor
{
    /// <summary>
    /// Changeset items of the project itself, the root that belongs to no project.
    /// </summary>
    public class ProjectEntityChangesetProcessor : EntityChangesetProcessor<Project>
    {
        public override EntityType EntityType
        {
            get { return EntityType.Project; }
        }

        /// <summary>
        /// Deletes the project's version but keeps its row, which the import updates: the project keeps its id.
        /// </summary>
        public override void DeleteProjectRows(int projectId)
        {
            InversionOfControlWrapper.GetInstance().Create<IEntityOperationHandler<ProjectVersion>>().DeleteByProjectId(projectId);
        }

        protected override void SetProject(Project entity, int projectId)
        {
        }
    }
}
