using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;

namespace Honeywell.CPOpen.Tool.ICS.Core.Sync.EntityProcessor
{
    /// <summary>
    /// Changeset items of binary flag points (keyed by their data point).
    /// </summary>
    public class BfEntityChangesetProcessor : EntityChangesetProcessor<BinaryFlag>
    {
        public override EntityType EntityType
        {
            get { return EntityType.BinaryFlag; }
        }

        protected override string KeyProperty
        {
            get { return "DataPointId"; }
        }
    }
}
