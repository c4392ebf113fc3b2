/*
 * Pairs a controller type with a version string, as a plain settable data holder.
 */
using Honeywell.CPOpen.Interfaces.Common.Constants;


namespace Honeywell.CPOpen.Interfaces.Common
{
    public class ControllerSupportOption
    {
        public ControllerTypes ControllerType { get; set; }
        public string ControllerVersion { get; set; }
    }
}
