/*
 * Describes one change to one entity; an unset Operation or EntityType reads as Add or Project,
 * since both are value 0, and Values starts null.
 */
using System;
using System.Collections.Generic;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync
{
    public class ChangesetItem
    {
        public Guid EntityId { get; set; }

        public Operation Operation { get; set; }

        public EntityType EntityType { get; set; }

        public IDictionary<string, string> Values { get; set; }
    }
}
