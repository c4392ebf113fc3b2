/*
 * Contract for device-type choices per controller pin. The two methods take pointType and
 * controllerType in opposite order.
 */
using System.Collections.Generic;
using Honeywell.CPOpen.Interfaces.Common.Constants;

namespace Honeywell.CPOpen.Interfaces.Common
{
    public interface IDeviceTypeInfo
    {
        IDictionary<int, string> GetCompatibleDeviceTypeListForPin(int pointType, ControllerTypes controllerType, int boardType, int pinNumber);
        int GetDefaultDeviceIdBasedOnPin(ControllerTypes controllerType, int pointType, int boardType, int pinNumber);
    }
}
