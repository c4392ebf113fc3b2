/*
 * Syncs install checklists, one row per controller, whose primary key is the controller's id.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;

namespace Honeywell.CPOpen.Tool.ICS.Core.Sync.EntityProcessor
{
    /// <summary>
    /// Changeset items of install checklists (keyed by their controller).
    /// </summary>
    public class InstallChecklistEntitychangesetProcessor : EntityChangesetProcessor<InstallChecklist>
    {
        public override EntityType EntityType
        {
            get { return EntityType.InstallChecklist; }
        }

        /// <summary>
        /// The controller's guid is the item's entity id. ControllerId must be a foreign-key-marked
        /// property of InstallChecklist, because Process, Find and CreateChangesetItem look it up
        /// in ParentKeys.
        /// </summary>
        protected override string KeyProperty
        {
            get { return "ControllerId"; }
        }
    }
}
