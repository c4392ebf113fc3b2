/*
 * Dropdown kinds, numbered implicitly from zero; reordering members changes their values.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.Enums
{
    public enum AdvancedPropertyDropdownType
    {
        OutOfService,

        NotifyType,

        RelinquishDefault,

        SafetyPosition,

        AlarmValue
    }
}
