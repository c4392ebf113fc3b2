/*
 * Kinds of dialog property; Checkbox is the only kind declared.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    public enum DialogPropertyType
    {
        Checkbox
    }
}
