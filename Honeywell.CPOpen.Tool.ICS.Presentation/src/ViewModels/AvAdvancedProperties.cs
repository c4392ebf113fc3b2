/*
 * Pairs an analog value's general and alarming settings; neither one is created here.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    public class AvAdvancedProperties
    {
        public AvGeneral General
        {
            get; set;
        }

        public AvAlarming Alarming
        {
            get; set;
        }
    }
}
