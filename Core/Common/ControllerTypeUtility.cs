using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;

namespace Honeywell.CPOpen.Tool.ICS.Core.Common
{
    /// <summary>
    /// Tells plant controllers, which hold channels, from the unitary controllers wired to them.
    /// </summary>
    public static class ControllerTypeUtility
    {
        private static readonly HashSet<int> PlantControllerTypes = new HashSet<int>
        {
            (int) DbControllerType.CP_NC1,
            (int) DbControllerType.Pegasus,
            (int) DbControllerType.CPO_PC_400,
            (int) DbControllerType.CPO_PC_400_W,
            (int) DbControllerType.CPO_PC_400_UW,
            (int) DbControllerType.CPO_PC_200,
            (int) DbControllerType.CPO_PC_410
        };

        /// <summary>
        /// True for a plant controller's type id.
        /// </summary>
        public static bool IsPlantController(int controllerTypeId)
        {
            return PlantControllerTypes.Contains(controllerTypeId);
        }
    }
}
