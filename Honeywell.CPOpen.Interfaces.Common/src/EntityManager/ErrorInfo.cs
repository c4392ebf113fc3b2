/*
 * Groups a message ID with its parameter and the field it concerns.
 */
namespace Honeywell.CPOpen.Interfaces.Common.EntityManager
{
    public class ErrorInfo
    {
        public string MessageId { get; set; }
        public string Param { get; set; }
        public string Field { get; set; }
    }
}
