/*
 * Carries search text plus subnet and plant controller selections. The single variant holds one id
 * of each, both defaulting to -1, and the multiselect variant holds lists that start empty.
 */
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces
{
    public abstract class NetworkFilter
    {
        public string SearchString { get; set; }
    }

    public class SingleNetworkFilter : NetworkFilter
    {
        public int SubnetId { get; set; } = -1;

        public int PlantControllerId { get; set; } = -1;
    }

    public class MultiselectNetworkFilter : NetworkFilter
    {
        public IList<int> SubnetId { get; set; } = new List<int>();

        public IList<int> PlantControllerId { get; set; } = new List<int>();
    }
}
