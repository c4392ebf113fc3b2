/*
 * Syncs data point rows by their own guid. These rows are also the parents that point-type
 * processors resolve when an item's entity id names a data point.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;

namespace Honeywell.CPOpen.Tool.ICS.Core.Sync.EntityProcessor
{
    /// <summary>
    /// Changeset items of data points.
    /// </summary>
    public class DataPointEntityChangesetProcessor : EntityChangesetProcessor<DataPoint>
    {
        public override EntityType EntityType
        {
            get { return EntityType.Datapoint; }
        }
    }
}
