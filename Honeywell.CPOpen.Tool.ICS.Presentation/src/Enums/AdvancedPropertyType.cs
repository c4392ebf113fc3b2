/*
 * Kinds of advanced-property rows, numbered implicitly from zero in declared order, so inserting a
 * member shifts every later value.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.Enums
{
    public enum AdvancedPropertyType
    {
        BasicInfo,

        PresentValue,

        Label,

        Event,

        Acked,

        Limit,

        StatusFlags,

        TextField,

        Dropdown,

        Relinquish,

        Section,

        Separator, //Added For AO 

        Checkbox,
        
        EventEnrollment
    }
}
