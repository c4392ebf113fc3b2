/*
 * Explicit, non-sequential event codes; editing a number changes which integer converts to that
 * name.
 */
namespace Honeywell.CPOpen.Tool.Server.Interfaces.Common
{
    public enum EventType
    {
        OutOfRange       = 94,
        UnsignedRange    = 190,
        FloatingLimit    = 78,
        ChangeOfStateCount = 30,
        CommandFailure = 62
    }
}
