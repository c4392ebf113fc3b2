namespace Honeywell.CPOpen.Interfaces.Common.Constants
{
    /// <summary>
    /// Lighting Support type  LightingSupportStateSequence
    /// </summary>
    public enum LightingSupportStateSequence
    {
        /// <summary>
        /// BO is 0 and is the default. Toggle is 1 here, as in LightingSupport, but the two enums
        /// are separate types.
        /// </summary>
        BO,
        Toggle,
        On,
        Off
    }; 
}
