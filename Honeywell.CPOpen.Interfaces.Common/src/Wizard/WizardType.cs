namespace Honeywell.CPOpen.Interfaces.Common.Wizard
{
    /// <summary>
    /// Enum of wizard type
    /// </summary>
    public enum WizardType
    {
        /// <summary>
        /// Hardware_Config_Settings_Wizard is 0, the default for an unset WizardType.
        /// </summary>
        Hardware_Config_Settings_Wizard,

        Application_Wizard
    }
}
