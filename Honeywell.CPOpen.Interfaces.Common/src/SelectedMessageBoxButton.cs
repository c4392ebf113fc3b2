/*
 * Same five results as SelectedButtonType, in the same order, so equal values.
 */
namespace Honeywell.CPOpen.Interfaces.Common
{
    public enum SelectedMessageBoxButton
    {
        OK,
        CANCEL,
        YES,
        NO,
        Continue
    }
}
