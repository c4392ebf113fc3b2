/*
 * Reports success or failure with a description and help text.
 */
namespace Honeywell.CPOpen.Interfaces.Common
{
    public class Status
    {
        public bool IsSuccess { get; set; }
        public string MessageDescription { get; set; }
        public string MessageHelp { get; set; }
    }
}
