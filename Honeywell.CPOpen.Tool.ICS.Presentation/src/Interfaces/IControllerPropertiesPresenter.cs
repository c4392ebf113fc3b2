/*
 * Contract for filling controller properties from a ControllerViewModel and exposing them through
 * a get-only ControllerPropertiesViewModel property.
 */
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces
{
    public interface IControllerPropertiesPresenter
    {
        ControllerPropertiesViewModel ControllerPropertiesViewModelData { get; }

        void FillControllerProperties(ControllerViewModel controllerViewModel);
    }
}
