/*
 * Groups tracked property changes by entity and asks the processor registered for that entity type
 * to build one changeset item from each group.
 */
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Sync;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;
using Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync;

namespace Honeywell.CPOpen.Tool.ICS.Core.Sync
{
    /// <summary>
    /// Turns recorded local changes into changeset items through the processor of each entity type.
    /// </summary>
    public class ObjectMapperForSync : IObjectMapperForSync
    {
        public IList<ChangesetItem> MapToChangesetItems(IEnumerable<ChangeTracking> changes)
        {
            var processors = InversionOfControlWrapper.GetInstance().CreateAll<IChangesetEntityProcessor>().ToList();
            var items = new List<ChangesetItem>();
            // Each group holds one entity's changes. Any recorded Add makes the whole item an Add,
            // otherwise it is an Update, so this method never produces a delete item.
            foreach (var entity in changes.GroupBy(x => new { x.EntityType, x.EntityId }))
            {
                // Entity types without a processor are skipped. When several processors report the
                // same type, as the plant and unitary controller processors both do, the first one
                // created is used.
                var processor = processors.FirstOrDefault(x => x.EntityType == entity.Key.EntityType);
                var item = processor == null ? null : processor.CreateChangesetItem(
                    entity.Key.EntityId,
                    entity.Any(x => x.Operation == Operation.Add) ? Operation.Add : Operation.Update,
                    entity.ToDictionary(x => x.PropertyName, x => x.PropertyNewValue));
                // A null item means the entity's guid could not be found, so that entity is left
                // out.
                if (item != null)
                {
                    items.Add(item);
                }
            }

            return items;
        }
    }
}
