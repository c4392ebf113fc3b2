namespace Honeywell.CpOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// A data point of the project as its database row holds it.
    /// </summary>
    public class DataPointCoreModel
    {
        public int Id { get; set; }

        public string DataPointName { get; set; }

        public string PointDescription { get; set; }

        public int InstanceId { get; set; }

        public int PointTypeId { get; set; }

        public int PlantId { get; set; }

        public int ControllerId { get; set; }

        public int PointStatusId { get; set; }

        public int WiringStatusId { get; set; }

        public string EngineeringUnit { get; set; }

        public string StateText { get; set; }
    }
}
