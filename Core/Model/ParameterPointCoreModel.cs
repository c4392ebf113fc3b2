namespace Honeywell.CpOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// A parameter point of a plant as its database row holds it.
    /// </summary>
    public class ParameterPointCoreModel
    {
        public int Id { get; set; }

        public int ControllerId { get; set; }

        public int PlantId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Unit { get; set; }

        public float DefaultValue { get; set; }

        public int InstanceId { get; set; }
    }
}
