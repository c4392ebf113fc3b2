namespace Honeywell.CPOpen.Interfaces.Common.Constants
{
    /// <summary>
    /// Lighting Support type
    /// </summary>
    public enum LightingSupport
    {
        /// <summary>
        /// None is 0, so an unset LightingSupport field reads as None.
        /// </summary>
        None,
        Toggle,
        OnOff,
        ToggleOnOff
    };    
}
