namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces
{
    /// <summary>
    /// Identifies a controller type by id and name for filtering.
    /// </summary>
    public class ControllerTypeFilterContext
    {
        /// <summary>
        ///     This is the controller type id of the controller template.
        /// </summary>
        public int ControllerTypeId { get; set; }

        /// <summary>
        ///     This is the controller type name of the controller.
        /// </summary>
        public string ControllerTypeName { get; set; }
    }
}
