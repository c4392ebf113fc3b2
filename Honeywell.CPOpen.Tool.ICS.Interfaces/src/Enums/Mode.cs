namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums
{
    /// <summary>
    /// Unknown is 0, so an unset value is neither Manual nor Auto.
    /// </summary>
    public enum Mode
    {
        Unknown = 0,
        Manual = 1,
        Auto = 2,

        // The name the point summary view models start with: not known yet.
        Test = Unknown
    }
}
