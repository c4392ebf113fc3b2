using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;

namespace Honeywell.CPOpen.Tool.ICS.Core.Sync.EntityProcessor
{
    /// <summary>
    /// Changeset items of data point groups (keyed by their output point).
    /// </summary>
    public class DataPointGroupEntityChangesetProcessor : EntityChangesetProcessor<DataPointGroup>
    {
        public override EntityType EntityType
        {
            get { return EntityType.DataPointGroup; }
        }

        protected override string KeyProperty
        {
            get { return "OutputDataPointId"; }
        }
    }
}
