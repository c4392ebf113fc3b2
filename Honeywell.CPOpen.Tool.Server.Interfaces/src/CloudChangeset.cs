/*
 * Has the same shape as Changeset, except that the version is a Guid plus an int project version
 * id; ChangesetItems starts null.
 */
using System;
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync
{
    public class CloudChangeset
    {
        public Guid ProjectUniqueVersionId { get; set; }

        public int ProjectVersionId { get; set; }

        public Guid ProjectId { get; set; }

        public IList<ChangesetItem> ChangesetItems { get; set; }
    }
}
