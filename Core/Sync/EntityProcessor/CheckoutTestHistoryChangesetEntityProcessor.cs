/*
 * Syncs point checkout history rows through the generic processor. A row is looked up by its own
 * guid, and a missing one is created under that guid.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;

namespace Honeywell.CPOpen.Tool.ICS.Core.Sync.EntityProcessor
{
    /// <summary>
    /// Changeset items of point checkout history.
    /// </summary>
    public class CheckoutTestHistoryChangesetEntityProcessor : EntityChangesetProcessor<CheckoutTestHistory>
    {
        public override EntityType EntityType
        {
            get { return EntityType.CheckoutTestHistory; }
        }
    }
}
