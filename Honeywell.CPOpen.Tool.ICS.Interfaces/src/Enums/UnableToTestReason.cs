/*
 * None is -1, so default(UnableToTestReason) is 0, which is SensorNotInstalled, not None.
 */
namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums
{
    public enum UnableToTestReason
    {
        None = -1,
        SensorNotInstalled = 0,
        DeviceNotPowered = 1,
        DeviceNotResponding = 2,
        DetectedCableBreakage = 3,
        UnsafeLocation = 4,
        NoPermit = 5,
        WrongDeviceTypeAndIoCharacterstics = 6,
        OthersPleaseSpecify = 7,
    }
}
