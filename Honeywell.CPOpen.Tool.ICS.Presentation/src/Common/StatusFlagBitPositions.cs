/*
 * Positions 0 to 3 match the character order UpdateStatusFlags reads from the flag string.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.Common
{
    public enum StatusFlagBitPositions
    {
        InAlarm = 0,

        Fault = 1,

        Overridden = 2,

        OutOfService = 3
    }
}
