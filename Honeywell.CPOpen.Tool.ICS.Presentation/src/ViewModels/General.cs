/*
 * Plain holder for a point's general data using only auto-properties, so assigning any of them
 * raises no change notification.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;

    public class General
    {
        public int InstanceId { get; set; }
        public int ObjectId { get; set; }
        public string Description { get; set; }
        public string Reliability { get; set; }
        public bool OutOfService { get; set; }
        public string PlantReference { get; set; }
        public Mode Mode { get; set; }
    }
}
