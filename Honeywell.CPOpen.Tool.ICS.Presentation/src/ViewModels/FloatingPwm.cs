/*
 * Plain holder for floating and PWM drive settings. Hysterisis, the period and the underdrive
 * values are integers, and the two synchronization settings are strings. Its auto-properties raise
 * no notifications.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    public class FloatingPwm
    {
        public int Hysterisis
        {
            get; set;
        }

        public int PwmPeriod
        {
            get; set;
        }

        public int UnderdriveRepeatCount
        {
            get; set;
        }

        public int UnderdriveRepeatTime
        {
            get; set;
        }

        public string PowerupSynchronization
        {
            get; set;
        }

        public string Synchronization
        {
            get; set;
        }
    }
}
