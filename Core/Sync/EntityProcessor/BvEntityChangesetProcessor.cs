using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;

namespace Honeywell.CPOpen.Tool.ICS.Core.Sync.EntityProcessor
{
    /// <summary>
    /// Changeset items of binary value points (keyed by their data point).
    /// </summary>
    public class BvEntityChangesetProcessor : EntityChangesetProcessor<BinaryValue>
    {
        public override EntityType EntityType
        {
            get { return EntityType.BinaryValue; }
        }

        protected override string KeyProperty
        {
            get { return "DataPointId"; }
        }
    }
}
