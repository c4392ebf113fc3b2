/*
 * Selects how a PointPresenterHelper update method treats an entity property value.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.Common
{
    public enum MappingBehaviour
    {
        Map = 1,

        Reset = 2,

        ReverseMap = 3
    }
}
