/*
 * Implicitly numbered, so Alarm is 0 (the default) and Event is 1.
 */
namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums
{
    public enum NotifyType
    {
        Alarm,
        Event
    }
}
