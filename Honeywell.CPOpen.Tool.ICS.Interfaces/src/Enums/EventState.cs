/*
 * Event states numbered from 0, so default(EventState) is Normal.
 */
namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums
{
    public enum EventState
    {
        Normal = 0,
        Fault = 1,
        OffNormal = 2,
        HighLimit = 3,
        LowLimit = 4,
        LifeSafetyAlarm = 5,
    }
}
