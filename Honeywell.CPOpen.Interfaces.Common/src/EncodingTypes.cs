namespace Honeywell.CPOpen.Interfaces.Common
{
    /// <summary>
    /// Encoding codes written into the controller; UTF8 is 0 and UCS2 is 4.
    /// </summary>
    public enum EncodingTypes : int
    {
        UCS2 = 4,          // Corresponds to UTF16 encoding (Universal Character Set-2)
        UTF8 = 0
    }
}
