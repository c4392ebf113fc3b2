using Honeywell.CPOpen.Interfaces.Common;

namespace Honeywell.CPOpen.Interfaces.Common.VavBalancing
{
    /// <summary>
    /// The target unit is not passed in, so the implementation must already hold the configured
    /// system.
    /// </summary>
    public interface IEngineeringUnitConverter
    {
        /// <summary>
        /// Convers Area to configured engineering unit.
        /// </summary>
        /// <param name="data">CFM Sqft</param>
        /// <returns>Retruns converted value in configured engineering units.</returns>
        float ConvertAreaToConfiguredEngineeringUnit(float data);

        /// <summary>
        /// Converts the cfm to configured engineering unit.
        /// </summary>
        /// <param name="data">CFM value</param>
        /// <returns>Retruns converted area value in configured engineering units.</returns>
        float ConvertAirFlowToConfiguredEngineeringUnit(float data);
    };

    /// <summary>
    /// Imperial is 0, so an unset value means Imperial.
    /// </summary>
    public enum VavEngineeringUnitSystems
    {
        Imperial,

        Metric,

        PacificMetric
    };

}
