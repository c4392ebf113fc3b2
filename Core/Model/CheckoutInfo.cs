using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;

namespace Honeywell.CPOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// A point's last recorded checkout of one kind: its result, when and by whom, the reasons and the comment.
    /// </summary>
    public class CheckoutInfo
    {
        public int PointId { get; set; }

        public CheckoutType CheckoutType { get; set; }

        public PointCheckoutStatus CheckoutStatus { get; set; }

        public string TestedBy { get; set; }

        public string TestedOn { get; set; }

        public string Comment { get; set; }

        public List<PointCheckoutReasons> Reasons { get; set; }
    }
}
