using System;
using System.Collections.Generic;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;
using Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync;

namespace Honeywell.CPOpen.Tool.ICS.Core.Sync.EntityProcessor
{
    /// <summary>
    /// Changeset items of plant controllers: controllers that name no plant controller above them.
    /// </summary>
    public class PlantControllerEntityChangesetProcessor : EntityChangesetProcessor<Controller>
    {
        /// <summary>
        /// The key that names the plant controller above a unitary controller.
        /// </summary>
        internal const string PlantControllerKey = "PlantControllerId";

        public override EntityType EntityType
        {
            get { return EntityType.Controller; }
        }

        protected override IDictionary<string, Type> SpecialKeys
        {
            get { return new Dictionary<string, Type> { { PlantControllerKey, typeof(Controller) } }; }
        }

        public override bool CanProcess(ChangesetItem item)
        {
            return base.CanProcess(item) && !HasPlantController(item);
        }

        /// <summary>
        /// Whether the item names a plant controller above its controller.
        /// </summary>
        internal static bool HasPlantController(ChangesetItem item)
        {
            string value;
            Guid guid;
            return item.Values != null && item.Values.TryGetValue(PlantControllerKey, out value) && Guid.TryParse(value, out guid) && guid != Guid.Empty;
        }
    }

    /// <summary>
    /// Changeset items of unitary controllers: controllers on a channel of a plant controller.
    /// </summary>
    public class UnitaryControllerEntityChangesetProcessor : PlantControllerEntityChangesetProcessor
    {
        public override bool CanProcess(ChangesetItem item)
        {
            return item.EntityType == EntityType && HasPlantController(item);
        }
    }
}
