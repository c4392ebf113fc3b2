/*
 * Adds analog output settings to the inherited general ones: relinquish default, safety position,
 * integer run times, and the priority array kept as one string.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    public class AoGeneral : General
    {
        public float RelinquishDefault
        {
            get; set;
        }

        public string SafetyPosition
        {
            get; set;
        }

        public int OpenRunTime
        {
            get; set;
        }

        public int CloseRunTime
        {
            get; set;
        }

        public string PriorityArray
        {
            get; set;
        }
    }
}
