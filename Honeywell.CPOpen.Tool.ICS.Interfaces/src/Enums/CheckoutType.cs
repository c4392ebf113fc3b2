namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums
{
    /// <summary>
    /// The kind of checkout a test record or checkout page belongs to.
    /// </summary>
    public enum CheckoutType
    {
        Install,
        Point,
        Wiring,
        Functional
    }
}
