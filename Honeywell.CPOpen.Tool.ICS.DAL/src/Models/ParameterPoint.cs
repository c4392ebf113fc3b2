using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Models
{
    /// <summary>
    /// Parameter Point
    /// </summary>
    [CustomTable("ParameterPoint")]
    public class ParameterPoint : BaseEntity
    {
        /// <summary>
        /// Controller Id
        /// </summary>
        [CustomForeignKey(typeof(Controller))]
        public int ControllerId { get; set; }

        /// <summary>
        /// Plant Id
        /// </summary>
        [CustomForeignKey(typeof(Plant))]
        public int PlantId { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Unit
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// Default Value
        /// </summary>
        public float DefaultValue { get; set; }

        /// <summary>
        /// Min Value
        /// </summary>
        public float MinValue { get; set; }

        /// <summary>
        /// Max Value
        /// </summary>
        public float MaxValue { get; set; }

        /// <summary>
        /// InstanceId
        /// </summary>
        public int InstanceId { get; set; }
    }
}
