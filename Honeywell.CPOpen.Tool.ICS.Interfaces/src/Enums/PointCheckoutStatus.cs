/*
 * Numbered 1–5, so default(PointCheckoutStatus) is 0 and matches no member.
 */
namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums
{
    public enum PointCheckoutStatus
    {
        Passed = 1,
        Failed = 2,
        UnableToTest = 3,
        NotTested = 4,
        NotRequired = 5
    }
}
