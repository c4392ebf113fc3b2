/*
 * Analog value alarming settings, identical to Alarming with no additions.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    public class AvAlarming : Alarming
    {
    }
}
