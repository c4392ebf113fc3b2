/*
 * Holds the shared literals of the application: property key names used to look up point and
 * device values, checkout failure reasons, filter labels, import progress texts, font asset paths,
 * user-facing error messages and event type names. All members are compile-time constants, so
 * their values are copied into calling code when it is built, and a change here only reaches code
 * that is rebuilt. The property keys are plain strings, so a lookup works only if the key matches
 * its counterpart exactly, including case.
 */
namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common
{
    public class Constants
    {
        /// <summary>
        /// Property key names for point values; each name is used as a string key, so the value,
        /// not the constant's name, is what must match.
        /// </summary>
        public const string PointId = "PointId";
        public const string ObjectId = "ObjectId";
        public const string PointName = "PointName";
        public const string PointType = "PointType";
        public const string EventState = "EventState";
        public const string Reliability = "Reliability";
        /// <summary>
        /// The constant's name differs in case from its value "CheckoutStatus"; callers receive the
        /// value.
        /// </summary>
        public const string Checkoutstatus = "CheckoutStatus";
        public const string WiringCheckoutStatus = "WiringCheckoutStatus";
        public const string DeviceType = "DeviceType";
        /// <summary>
        /// Both spellings exist as separate keys with different values, so data stored under one is
        /// not found under the other.
        /// </summary>
        public const string Characterstics = "Characterstics";
        public const string Characteristics = "Characteristics";
        public const string Engineeringunit = "EngineeringUnit";
        public const string Terminaladdress = "TerminalAddress";
        public const string Mode = "Mode";
        public const string Presentvalue = "PresentValue";
        public const string DefaultValue = "DefaultValue";
        public const string RecordedValue = "RecordedValue";
        public const string RelinquishDefault = "RelinquishDefault";
        public const string SafetyPosition = "SafetyPosition";
        public const string PriorityArray = "PriorityArray";
        /// <summary>
        /// The values use "RunTime" with a capital T, unlike the constant names.
        /// </summary>
        public const string OpenRuntime = "OpenRunTime";
        public const string CloseRuntime = "CloseRunTime";
        public const string Offset = "Offset";
        public const string Description = "Description";
        public const string OutOfService = "OutOfService";
        public const string PlantName = "PlantName";
        public const string NumberOfStates = "NumberOfStates";
        public const string ControllerName = "ControllerName";
        /// <summary>
        /// Alarm and notification property keys: change-of-value, delay, deadband, limits, enables
        /// and the event bookkeeping fields.
        /// </summary>
        public const string Cov = "Cov";
        public const string TimeDelay = "TimeDelay";
        public const string Deadband = "Deadband";
        public const string HighLimit = "HighLimit";
        public const string LowLimit = "LowLimit";
        public const string LimitEnable = "LimitEnable";
        public const string EventEnable = "EventEnable";
        public const string NotificationClass = "NotificationClass";
        public const string NotifyType = "NotifyType";
        public const string StatusFlags = "StatusFlags";
        public const string EventTimeStamp = "EventTimeStamp";
        public const string AckedTransitions = "AckedTransitions";
        public const string PointTestHistory = "PointTestHistory";
        /// <summary>
        /// Identity and mapping keys that tie a point to its controller and plant.
        /// </summary>
        public const string InstanceId = "InstanceId";
        public const string MappedToModbus = "MappedToModbus";
        public const string ControllerReference = "ControllerReference";
        public const string PlantReference = "PlantReference";
        /// <summary>
        /// Keys for how binary and multi-state points show their states and which values count as
        /// alarm or fault.
        /// </summary>
        public const string Polarity = "Polarity";
        public const string StateText = "StateText";
        public const string InactiveText = "InactiveText";
        public const string ActiveText = "ActiveText";
        public const string AlarmValue = "AlarmValue";
        public const string AlarmValues = "AlarmValues";
        public const string FaultValues = "FaultValues";
        /// <summary>
        /// Human-readable checkout failure reasons; unlike the keys above, these hold spaces and
        /// sentence case because they are shown as text.
        /// </summary>
        public const string DisplayIncorrectValues = "Display incorrect values";
        public const string IncorrectFieldDevice = "Incorrect field device";
        public const string IncorrectInstallationLocation = "Incorrect installation location";
        public const string FieldDeviceNotInstalled = "Field device not installed";
        public const string DeviceNotPowered = "Device not powered";
        public const string DeviceNotResponding = "Device not responding";
        public const string CableFault = "Cable fault";
        public const string UnsafeLocation = "Unsafe location";
        public const string NoPermit = "No permit";
        public const string IncorrectPointConfiguration = "Incorrect point configuration";
        public const string InstallationNotComplete = "Installation not complete";
        public const string NoAccess = "No access";
        public const string WiringTerminationError = "Wiring termination error";
        public const string IncorrectCableInstalled = "Incorrect cable installed";
        public const string PowerNotAvailable = "Power not available";
        /// <summary>
        /// Free-text catch-all reason, listed last among the reasons.
        /// </summary>
        public const string OthersPleaseSpecify = "Others. Please specify";
        /// <summary>
        /// Further property keys for pulse, range, timing and event enrollment values.
        /// </summary>
        public const string PulseRate = "PulseRate";
        public const string ValueSet = "ValueSet";
        public const string MaxPresentValue = "MaxPresentValue";
        public const string MinPresentValue = "MinPresentValue";
        public const string EventInhibit = "EventInhibit";
        public const string MinOnTime = "MinOnTime";
        public const string MinOffTime = "MinOffTime";
        public const string TransitionEvents = "TransitionEvents";
        public const string EventEnrollment = "EventEnrollment";
        public const string ElapsedTimeEE = "ElapsedTimeEE";
        public const string ChangeOfStateCountEE = "ChangeOfStateCountEE";
        public const string Name = "Name";
        public const string ToNormalTimeDelay = "ToNormalTimeDelay";
        public const string EventType = "EventType";
        public const string Reference = "Reference";
        public const string EventParameters = "EventParameters";
        /// <summary>
        /// The value is spelled exactly as the name, so a source that spells the word differently
        /// will not match this key.
        /// </summary>
        public const string Hysterisis = "Hysterisis";
        public const string PwmPeriod = "PwmPeriod";
        /// <summary>
        /// The values spell "Underdrive" and "Powerup" in lower case after the first letter, unlike
        /// the constant names.
        /// </summary>
        public const string UnderDriveRepeatCount = "UnderdriveRepeatCount";
        public const string UnderDriveRepeatTime = "UnderdriveRepeatTime";
        public const string PowerUpSynchronization = "PowerupSynchronization";
        public const string Synchronization = "Synchronization";
        /// <summary>
        /// Sentinel -1 standing for "all" where an int selector is expected, so it cannot clash
        /// with a zero-based index or positive id.
        /// </summary>
        public const int All = -1;
        /// <summary>
        /// RefreshTimer1Sec holds 1000, so these timer values read as milliseconds; RefreshTimer is
        /// three times that.
        /// </summary>
        public const int RefreshTimer1Sec = 1000;
        public const int RefreshTimer = 3000;
        /// <summary>
        /// 47808 is the standard UDP port for BACnet/IP.
        /// </summary>
        public const int BacnetPort = 47808;
        /// <summary>
        /// Device identity and status keys read from a controller.
        /// </summary>
        public const string UniqueId = "UniqueId";
        public const string FirmwareVersion = "FirmwareVersion";
        public const string SystemStatus = "SystemStatus";
        public const string ModelName = "ModelName";
        public const string MacAddress = "MacAddress";
        public const string ApplicationSoftwareVersion = "ApplicationSoftwareVersion";
        /// <summary>
        /// The constant's name ends in PropertyName but the value is just "ProjectId".
        /// </summary>
        public const string ProjectIdPropertyName = "ProjectId";
        public const string Scale = "Scale";
        public const string PreScale = "PreScale";
        public const string LimitMonitoringInterval = "LimitMonitoringInterval";
        public const string ValueBeforeChange = "ValueBeforeChange";
        /// <summary>
        /// Both values are the word All padded with one space on each side, so an exact comparison
        /// needs the spaces too, and the two constants are equal to each other.
        /// </summary>
        public const string AllSubnets = " All ";
        public const string AllPlantControllers = " All ";
        public const string ImportBinaries = "Importing Binaries...";
        /// <summary>
        /// Labels for the "all" choice in the plant, point type and check status filters.
        /// </summary>
        public const string AllPlants = "All Plants";
        public const string AllPointTypes = "All Point Types";
        public const string AllPointStatus = "All Point Check Status";
        /// <summary>
        /// Format strings: string.Format(DefaultStateText0, 3) gives "State3"; DefaultStatetext_24
        /// has no placeholder and is always "State1".
        /// </summary>
        public const string DefaultStateText0 = "State{0}";
        public const string DefaultStatetext_24 = "State1";
        public const string DefaultStateTextForMVpoint = "State{0}";
        /// <summary>
        /// Import progress texts; ImportStatus_importing and ImportStatus_updating end with a space
        /// and ImportStatus_entitytype starts with "(s)", so joining them around a name such as
        /// Point gives "Importing Point(s) data...".
        /// </summary>
        public const string ImportStatus_connecting = "Connecting...It may take a few minutes, please wait...";
        public const string ImportStatus_connected = "Connected.Receiving project data...";
        public const string ImportStatus_receieved = "Received data.Initializing import...";
        public const string ImportStatus_importing = "Importing ";
        public const string ImportStatus_updating = "Updating ";
        public const string ImportStatus_entitytype = "(s) data...";
        public const string ImportStatus_success = "Import Successful...";
        public const string ImportStatus_connectionFailure = "Failed to connect.Try again later...";
        /// <summary>
        /// Relative paths of the font files bundled with the app, one per weight and style.
        /// </summary>
        public const string Medium_Font_Path = "fonts/HoneywellSans-Medium.otf";
        public const string Book_Font_Path = "fonts/HoneywellSans-Book.otf";
        public const string Bold_Font_path = "fonts/HoneywellSans-Bold.otf";
        public const string Black_Font_path = "fonts/HoneywellSans-Black.otf";
        public const string Black_Italic_Font_path = "fonts/HoneywellSans-BlackItalic.otf";
        public const string Italic_Bold_Font_Path = "fonts/HoneywellSans-BoldItalic.otf";
        public const string Book_Italic_Font_Path = "fonts/HoneywellSans-BookItalic.otf";
        public const string Extra_Bold_Font_Path = "fonts/HoneywellSans-Extrabold.otf";
        public const string Extra_Bold_Italic_Font_Path = "fonts/HoneywellSans-ExtraboldItalic.otf";
        public const string Light_Font_Path = "fonts/HoneywellSans-Light.otf";
        public const string Light_Italic_Font_Path = "fonts/HoneywellSans-LightItalic.otf";
        public const string Medium_Italic_Font_Path = "fonts/HoneywellSans-MediumItalic.otf";
        /// <summary>
        /// User-facing error messages, each a complete sentence ready to display.
        /// </summary>
        public const string PointChecoutFailed_Error_Load = "Failed to load point properties.Try again later.";
        public const string PointChecoutFailed_Error_Update = "Failed to update point properties.Try again later.";
        public const string PointSummaryFailedErrorLoad = "Failed to load point summary.Try again later.";
        public const string PointSummaryFailedRefresh = "Failed to refresh point summary.";
        public const string PointSummaryFailedUodateCheckoutStatus = "Failed to update checkout status.";
        public const string DiscoveryFailed = "Failed to discover.Try again later.";
        public const string GetPlantControllersFailed = "Failed to get all plant controller.Try again later.";
        public const string GetSubnetFailed = "Failed to get all subnet information.Try again later.";
        public const string GetPlantSubnetFailed = "Failed to get all controllers of the subnet.Try again later.";
        public const string GetPlantControllersWithChannelDatafailed = "Failed to get all controllers with channel data.Try again later";
        public const string UpdateSelectedControllerfailed = "Failed to update selected controller.Try again later.";
        public const string OperationFailed = "Operation failed.Try again later";
        public const string GetUnmappedControllerFailed = "Failed to get unmapped controller(s).Try again later.";
        public const string ApplicationDownloadFailed = "Failed to download binaries.Try again later.";
        public const string FailedToRetrieve = "Failed to retrieve data. Please try again later.";
        public const string SyncCompleted = "Sync operation completed.";
        public const string SyncSuccessful = "Sync operation successful.";
        public const string ExportToStudioStarted = "Exporting data to studio...";
        /// <summary>
        /// Contains a newline escape, so the message shows on two lines.
        /// </summary>
        public const string SyncFailed = "Failed to sync ICS data to CPO studio. \nThis data has been exported to a file and available in the Project folder in CPO studio.";
        public const string AppInitializationFailed = "Application initialization failed.";
        /// <summary>
        /// Display names of event types, in title case with spaces.
        /// </summary>
        public const string ChangeOfState = "Change of state";
        public const string CommandFailure = "Command Failure";
        public const string FloatingLimit = "Floating Limit";
        public const string OutOfRange = "Out Of Range";
        public const string UnSignedRange = "Unsigned Range";
        /// <summary>
        /// Lower case and hyphenated, unlike the other display names in this group.
        /// </summary>
        public const string UnknownType = "unknown-type";
    }
}
