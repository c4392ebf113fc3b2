/*
 * Success is 0 (the default); Failed and InProgress take 1 and 2 implicitly.
 */
namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums
{
    public enum WriteStatus
    {
        Success = 0,
        Failed,
        InProgress
    }
}
