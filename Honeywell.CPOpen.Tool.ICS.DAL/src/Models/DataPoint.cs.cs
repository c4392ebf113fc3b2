/*
 * Describes one data point: its name and description, instance and type, owning Plant and
 * Controller, statuses, unit, device type, characteristics, state text and visibility. The
 * type-specific records such as AnalogInput use its id as their key.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;

namespace Honeywell.CpOpen.Tool.ICS.DAL.Models
{
    public class DataPoint : BaseEntity
    {
        //constructor
        public DataPoint()
        {
            // New points start with both status ids set to 4 and with an empty StateText rather
            // than null.
            this.PointStatusId = 4; //ReadyForCheckIn
            this.WiringStatusId = 4; //ReadyForCheckIn
            this.StateText = string.Empty;
        }

        public string DataPointName { get; set; }

        public string PointDescription { get; set; }

        public int InstanceId { get; set; }

        public int PointTypeId { get; set; }

        [CustomForeignKey(typeof(Plant))]
        public int PlantId { get; set; }

        [CustomForeignKey(typeof(Controller))]
        public int ControllerId { get; set; }

        public int PointStatusId { get; set; }

        public int WiringStatusId { get; set; }

        public string EngineeringUnit { get; set; }

        public string DeviceType { get; set; }

        public string Characteristics { get; set; }

        public string StateText { get; set; }

        public int IsVisible { get; set; }
    }
}
