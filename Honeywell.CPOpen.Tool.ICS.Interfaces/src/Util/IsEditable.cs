/*
 * Yes is 0, so default(IsEditable) is Yes.
 */
namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    public enum IsEditable
    {
        Yes = 0,
        No = 1,
        Sometimes = 2
    }
}
