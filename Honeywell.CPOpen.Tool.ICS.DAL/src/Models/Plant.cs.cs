/*
 * Stores a plant's name, the Controller it belongs to and its functional checkout percentage, on
 * top of BaseEntity's Id, Guid and ProjectId.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;

namespace Honeywell.CpOpen.Tool.ICS.DAL.Models
{
    [CustomTable("Plant")]
    public class Plant : BaseEntity
    {
        public string PlantName { get; set; }

        [CustomForeignKey(typeof(Controller))]
        public int ControllerId { get; set; }

        public int FunctionalCheckoutPercentage { get; set; }
    }
}
