using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// A controller's properties read from the device, by name.
    /// </summary>
    public class ControllerEntityModel
    {
        public int ControllerId { get; set; }

        public List<EntityPropertyModel> ListOfPropertyDetailsModel { get; set; }
    }
}
