using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// The filter of a controller search; a list left null does not filter.
    /// </summary>
    public class ControllerSearchParameters
    {
        /// <summary>
        /// The project searched; 0 searches every project.
        /// </summary>
        public int ProjectId { get; set; }

        /// <summary>
        /// The plant controllers, or their unitary controllers, to find; { -1 } finds every plant controller.
        /// </summary>
        public List<int> PlantControllerIds { get; set; }

        public List<int?> SubnetIds { get; set; }

        public List<int> ControllerIds { get; set; }

        /// <summary>
        /// A controller type left out of the result; 0 leaves none out.
        /// </summary>
        public int ExcludeControllerType { get; set; }
    }
}
