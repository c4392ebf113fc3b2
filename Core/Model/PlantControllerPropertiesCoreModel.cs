namespace Honeywell.CPOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// The device properties read from a plant controller.
    /// </summary>
    public class PlantControllerPropertiesCoreModel : BaseControllerPropertiesCoreModel
    {
    }
}
