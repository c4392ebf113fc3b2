using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// An binary flag's checkout properties: its BinaryFlag row's default value and its live present value. 006's
    /// RegisterInterfaces registers its service; no checkout screen of the first commit shows the type.
    /// </summary>
    public class BfPointCheckoutCoreModel : PointCheckoutCoreModelBase
    {
        [PropertyDetails(Source = Source.Database, IsEditable = IsEditable.Yes)]
        public int DefaultValue { get; set; }

        [PropertyDetails(Source = Source.Controller, IsEditable = IsEditable.Yes, BacnetPropertyId = 85)]
        public string PresentValue { get; set; }
    }
}
