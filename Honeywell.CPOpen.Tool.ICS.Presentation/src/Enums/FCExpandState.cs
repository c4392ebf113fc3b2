/*
 * Two states, Normal (0) and CollapsedOrExpanded (1), numbered implicitly.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.Enums
{
    public enum FCExpandState
    {
        Normal,
        CollapsedOrExpanded
    }
}
