/*
 * Groups an analog output's general, floating/PWM and alarming settings. None of them is created
 * here, so each stays null until assigned.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    public class AoAdvancedProperties
    {
        public AoGeneral General
        {
            get; set;
        }

        public FloatingPwm FloatingPwm
        {
            get; set;
        }

        public AoAlarming Alarming
        {
            get; set;
        }
    }
}
