/*
 * Stores a reason description for a checkout type, on top of BaseEntity's Id, Guid and ProjectId.
 */
namespace Honeywell.CPOpen.Tool.ICS.DAL.Models
{
    public class CheckoutReasons:BaseEntity
    {
        public string ReasonDescription { get; set; }

        public int CheckoutType { get; set; }
    }
}
