using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Models
{
    /// <summary>
    /// Pin Point Binding serializable object
    /// </summary>
    public class PinPointBinding
    {
        /// <summary>
        /// PinPointBindingId
        /// </summary>
        [CustomPrimaryKey]
        [CustomAutoIncrement]
        [CustomNotNull]
        public int PinPointBindingId { get; set; }

        /// <summary>
        /// Pin point binding guid
        /// </summary>
        public string PinPointBindingGuid { get; set; }

        /// <summary>
        /// Pin Number
        /// </summary>
        public int PinNumber { get; set; }

        /// <summary>
        /// State Sequence
        /// </summary>
        public int StateSequence { get; set; }

        /// <summary>
        /// Data Point Id
        /// </summary>
        [CustomForeignKey(typeof(Honeywell.CpOpen.Tool.ICS.DAL.Models.DataPoint))]
        public int DataPointId { get; set; }

        /// <summary>
        /// Board Id
        /// </summary>
        [CustomForeignKey(typeof(Board))]
        public int BaordId { get; set; }

        /// <summary>
        /// Gets or sets the foreign Project key.
        /// </summary>
        [CustomForeignKey(typeof(Project))]
        public int ProjectId { get; set; }
    }
}
