namespace Honeywell.CPOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// The device properties read from a unitary controller.
    /// </summary>
    public class UnitaryControllerPropertiesCoreModel : BaseControllerPropertiesCoreModel
    {
    }
}
