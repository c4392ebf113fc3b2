/*
 * Holds the text names of property domains as const strings, grouped by screen: summary, point
 * state and alarm settings, characteristics, miscellaneous point settings, function blocks, BBMD,
 * VAV balancing and device info. Being const, each string is compiled into every caller, so a
 * changed value only reaches a caller once that caller is rebuilt.
 */
using Honeywell.CPOpen.Interfaces.Common.Quality;

namespace Honeywell.CPOpen.Interfaces.Common.Constants
{
    /// <summary>
    /// Class holds the constants for all the property domain .
    /// </summary>
    [IgnoreQualityCheck("PropertyDomainNameConstant  is predefined and quality check is not considered.")]
    public static class PropertyDomainNameConstants
    {
        #region Summary Screen

        /// <summary>
        /// IPAddress Constant
        /// </summary>
        public const string IpAaddress = "IP address";
        #endregion

        /// <summary>
        /// SafetyPosition constant
        /// </summary>
        public const string SafetyPosition = "Safety Position";

        /// <summary>
        /// AssignedPoint Constant
        /// </summary>
        public const string AssignedPoints = "Assigned points";

        /// <summary>
        /// PointType constant
        /// </summary>
        public const string PointType = "Point Type";

        /// <summary>
        ///Alarm Value States
        /// </summary>
        public const string AlarmValueStates = "Alarm value states";

        /// <summary>
        ///Fault Valuse States
        /// </summary>
        public const string FaultValueStates = "Fault value states";

        /// <summary>
        /// From here to Device type are the names for point state settings: the number of states,
        /// alarm value, polarity, state text, relinquish default and dead band.
        /// </summary>
        public const string NumberOfStates = "Number of states";

        public const string AlarmValue = "Alarm value";

        public const string Polarity = "Polarity";

        public const string StateText = "State text";

        public const string RelinquishDefault = "Relinquish default";

        public const string DeadBand = "Dead band";

        public const string DeviceType = "Device type";

        ////Characteristics Constant
        public const string Characteristics = "Characteristic name";

        /// <summary>
        /// The physical values and the point values are separate domains, kept beside the
        /// characteristic name above.
        /// </summary>
        public const string CharacteristicsPhysicalValues = "Characteristic physical values";

        public const string CharacteristicsDataPointValues = "Characteristic point values";

        ////Misc Constants
        public const string SensorOffset = "Sensor offset";

        /// <summary>
        /// COV increment, default value and the limit names form the point's limit and alarm
        /// settings; each limit value has its own matching enabled name.
        /// </summary>
        public const string CovIncrement = "COV increment";

        public const string DefaultValue = "Default value";

        public const string HighLimitEnable = "High limit enabled";

        public const string LowLimitEnable = "Low limit enabled";

        public const string HighLimit = "High limit";

        public const string LowLimit = "Low limit";

        /// <summary>
        /// The three transition names all end in "enabled" and two end in "Normal enabled", so only
        /// a whole-string match separates them.
        /// </summary>
        public const string ToOffNormalEnabled = "To Off Normal enabled";

        public const string ToFaultEnabled = "To Fault enabled";

        public const string ToNormalEnabled = "To Normal enabled";

        public const string TimeDelay = "Time delay";

        public const string NotificationClass = "Notification class";

        public const string NotifyType = "Notify type";

        public const string AlarmEnabled = "Alarm notification enabled";

        public const string LimitMonitoringInterval = "Limit monitoring interval";

        /// <summary>
        /// Names for the value range and scaling settings follow, with separate prescale multiplier
        /// and divider entries.
        /// </summary>
        public const string MaximumPresentValue = "Maximum present value";

        public const string EngineeringUnit = "Engineering unit";

        public const string ScallingFactor = "Scaling factor";

        public const string PreScale = "PreScale Multiplier";

        public const string PreScaleDivider = "Prescale Divider";

        public const string Description = "Description";

        /// <summary>
        /// Terminal address and BACnet instance end the miscellaneous group.
        /// </summary>
        public const string TerminalAddress = "Terminal address";

        public const string BacnetInstance = "BACnet instance";

        #region FunctionBlock Constants

        /// <summary>
        /// Within function blocks the parameter value and the identifier are named just "Value" and
        /// "ID".
        /// </summary>
        public const string FunctionBlockParameterValue = "Value";

        public const string FunctionBlockId = "ID";

        #endregion

        #region BBMD
        /// <summary>
        /// Bbmd Table Constants
        /// </summary>
        public const string BbmdTable = "Broadcast Distribution Table";
        #endregion

        #region VAV Balancing

        /// <summary>
        /// Names for the VAV balancing screen: the method, duct and damper settings, then airflow
        /// set points, measured and sensed airflow pairs, and the flow calibration factors.
        /// </summary>
        public const string BalancingParameters = "Balancing Paramters";

        public const string BalancingMethod = "Balancing method";

        public const string DuckArea = "Duct area";

        public const string FlowCalibrationFactor = "Flow calibration factor";

        public const string BoardTemperature = "Board temperature";

        public const string CompensateOnboardTemperatureEnbled = "Compensate onboard temperature enabled";

        public const string DamperControlType = "Damper control type";

        public const string DamperType = "Damper type";

        public const string MotroDriveTime = "Motor drive time";

        public const string BalancedStatus = "Balance status enabled";


        public const string ZeroedStatus = "Zeroed status enabled";

        public const string MaxAirFlowSetPoint = "Max airflow setpoint";

        public const string MinAirflowSetPoint = "Min airflow setpoint";


        /// <summary>
        /// Measured and sensed airflow each have a max and a min entry, four names in all.
        /// </summary>
        public const string MaxMeasuredAirFlow = "Max measured airflow";

        public const string MaxSensedAirflowSetpoint = "Max sensed airflow";

        public const string MinMeasuredAirFlow = "Min measured airflow";

        public const string MinSensedAirflowSetpoint = "Min sensed airflow";


        public const string AirflowSetPoint = "Airflow setpoint";

        /// <summary>
        /// The calculated factor is a separate domain from the flow calibration factor named above.
        /// </summary>
        public const string CalculatedFlowCalibrationFactor = "Calculated flow calibration factor";
        #endregion

        #region Device Info Constants

        /// <summary>
        /// Device info begins with redundancy: mode, an enabled state whose text is just "Status",
        /// and two addresses each for the primary and the redundant controller.
        /// </summary>
        public const string RedundancyMode = "Redundancy Mode";

        public const string RedundancyEnabled = "Status";

        public const string PrimaryDeviceIp = "Primary Controller Address1";

        public const string PrimaryDeviceSecondaryIp = "Primary Controller Address2";

        public const string RedundantDeviceIp = "Redundant Controller Address1";

        public const string RedundantSecondaryDeviceIp = "Redundant Controller Address2";

        public const string RedundancyGroupName = "Redundancy Configuration Data";

        /// <summary>
        /// Network settings close the list: subnet mask, gateway address, network address and
        /// network number.
        /// </summary>
        public const string SubnetMask = "Subnet mask";

        public const string GatewayAddress = "Gateway address";

        public const string NetworkAddress = "Network address";

        public const string NetworkNumber = "Network number";

        #endregion
    }

}
