/*
 * Extends the sync Changeset with the serialized changeset items and a file count.
 */
using Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common
{
    public class ChangesetFromStudio : Changeset
    {
        public string ChangesetItemsSerialized { get; set; }
        public int NoOfFiles { get; set; }

    }
}
