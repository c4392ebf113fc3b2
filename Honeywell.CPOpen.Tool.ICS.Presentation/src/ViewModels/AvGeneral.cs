/*
 * Adds a relinquish default, a Modbus-mapping flag and the priority array string to the inherited
 * general settings.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    public class AvGeneral : General
    {
        public float RelinquishDefault
        {
            get; set;
        }

        public bool MappedToModbus
        {
            get; set;
        }

        public string PriorityArray
        {
            get; set;
        }
    }
}
