namespace Honeywell.CpOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// A subnet of the project.
    /// </summary>
    public class SubnetCoreModel
    {
        public int Id { get; set; }

        public string SubnetName { get; set; }
    }
}
