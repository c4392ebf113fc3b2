/*
 * Bundles a project's ChangesetItem list with its local and server version ids; the list is null
 * until assigned.
 */
using System;
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync
{
    public class Changeset    
    {        

        public string ProjectLocalVersionId { get; set; }

        public int ProjectServerVersionId { get; set; }

        public Guid ProjectId { get; set; }

        public IList<ChangesetItem> ChangesetItems { get; set; }
    }

}
