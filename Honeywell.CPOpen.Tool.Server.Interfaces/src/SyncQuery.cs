/*
 * Names a project and its last synced versions, the server one as an int and the local one as a
 * Guid, unlike Changeset's string local id.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync
{
    public class SyncQuery
    {
        public Guid ProjectId { get; set; }

        public int LastSyncedServerVersionId { get; set; }

        public Guid LastSyncedLocalVersionId { get; set; }
    }
}
