/*
 * Names each property the entity definitions use, so callers such as the entity manager's
 * attribute lookups and the feature validator can ask for a property by enum instead of by string.
 * No member has an explicit value, so each takes its position counting from zero, and inserting or
 * moving a member renumbers every member after it.
 */
namespace Honeywell.CPOpen.Interfaces.Common
{
	/// <summary>
	/// Enumeration which has union of all Properties present in XSD File.
	/// Exceptional Cases:
	/// 1. Location
	/// </summary>
	public enum PropertyEnum
	{
		/// <summary>
		/// As the first member, Name is 0, so a default PropertyEnum is Name.
		/// </summary>
		Name,
		Description,
		AssociatedDisplay,
		InstructionDisplay,
		PointDisplay,
		GroupDisplay,
		Characteristics,
		StateText,
		StateTextCollective,
		Author,
		TopicId,
		MacroParameter,
		MacroDataPoint,
		ScheduleUniquenessOnMigration,
        Location, // LocationPropertyValue is seperate structure of its own
		LibraryDescription,

		#region Capability_List_Elements

		/// <summary>
		/// The capability members that follow include both yes-or-no flags, mostly named
		/// Is...Supported, and numeric limits or lists such as MaxMasters and
		/// SupportedFirmwareVersions; IsFeatureSupported accepts any of them as its feature.
		/// </summary>
		SupportedControllerTypes,
		IsDayLightSavingsSupported,
		IsModbusSupported,
		IsScheduleSupported,
		IsBBMDSupported,
		IsDHCPSupported,
		IsMVSharedPointSupported,
		IsEventEnrollmentSupported,
		IsPointShringGpuFdSupported,
		IsBacNetSchedule4Supported,
		IsFieldBusPanelBusSupported,
		IsDefaultChannelSupported,
		IsModbusAlarmingSupported,
		IsUnicodeSupported,
		IsNestedMacroSupportedInBinaryHeader,
		IsLoopBackSupportedInBinaryHeader,
		IsPersistentSupportedInBinaryHeader,
		IsWebServerSupported,
		IsWebServerDateTimeFormatSupported,
		IsLengthValidationForStateTextCollective,
		IsMacroParameterSupported,	
		/// <summary>
		/// MaxLimit is also an AttributeEnum member, where its value is 3; the shared name does not
		/// mean a shared number.
		/// </summary>
		MaxLimit,
		SchedulePoints,
		TimeValues,
		ExceptionSchedule,
		CalendarEntry,
		CalendarEntryName,
        ExceptionScheduleName,
		RaclVersion,
		IsUnicodeSupportedInUnitary,
		MaxMasters,
		MaxMac,
		MinMac,
		MaxInfoFrames,
		BackupTimeout,
		IsBtlExternalScheduleSupported,
		IsUnicodeSupportedInUnitaryPointBinary,
		IsUnicodeSupportedInUnitaryAdminBinary,
		IsUnicodeSupportedInUnitarySchBinary,
		IsUnicodeSupportedInUnitaryIocBinary,
		IsUnicodeSupportedInUnitaryPointSharingBinary,
		IsRegisterOptimizationSupported,
		UserNameLength,
		FaListNameLength,
		PasswordLength,
		NumberOfUsers,
		NumberOfPointsInFaList,
		NumberOfFaLists,
		IsIoAssignmentRulesSupportedForVavAndSpc,
		IsNewEngineeringUnitsSupportedForVavAndSpc,
		ValidateAirflowEngineeringUnits,
		IsAnalog2To10DamperControlTypeSupported,
		DuctArea,
		IsIoAssignmentRulesSupportedForVav,
		SupportedFirmwareVersions,
        /// <summary>
        /// RegExString also names AttributeEnum member 2, again with a different number here.
        /// </summary>
        RegExString,
        IsXfmMacroSupported,
        SourcePointSharing,
        DestinationPointSharing,
        MaxAILimit,
        MaxAOLimit,
        MaxBILimit,
        MaxBOLimit,
        MaxACCLimit,
        MaxSoftwarePoints,
        MaxProprietaryPoints,
        MaxPointLimit,
        MaxExceptionSchedules,
        MaxCalendarEntries,
        IsMacroRegisterOptimizationSupported,
        IsIoAssignmentSupported,
        IsSecondaryBbmdSupported,

        Password,
        MaxFAListAllowed,
        MaxUserAllowed,
        MaxDataPointsEachFAList,
        MinDataPointsEachFAList,
        MaxWiaCount,
        MaxSprParameterCount,
        IsUploadAndCompareSupported,
        IsIndividualRegisterCheckSupported,
        IsAnalog0To10DamperControlTypeSupported,
        SupportedApplicationVersions,
        IsFbaDiscoverySupported,
        GenerateBinaryInLittleEndian,
        IsAmeavaSupported,
        CovSubscriptionPeriod,
        IsResolutionPropertySupported,
        IsControlLoopNotSupported,
        IsSylkBusSupported,
        SupportedStudioLiveFirmwareVersions,
        SylkApplicationMaxSize,
        IsMiMoPointCreationSupported,
        IsDdcSupported,
        IsDdcBinarySupported,
        IsTrendLogObjectSupported,
        IsDualEthernetSupported,
        SupporterControllerTypeWithVersions,
        IsUniqueIDSupported,

        UniqueID,
        UniqueIDPropertyID,
        IsUTF8Supported,
        IsTerminalObjectSupported,
        IsZoneDetailsSupported,
        ZoneUID,
        ZoneLabel,
        SylkTotalApplicationMaxSize,
        HardwarePointsSupportedOnSylkBoard,
        IsMasterSlaveSupported,

        IsLightingSupported,
        ParamName,

        IsPlantControllerFirmwareVersion27Supported,
        IsConfiguredControllerNameSupported,
        IsConfigureOnlyApplication,
        BlockedFeatures,
        CompatibleControllerTypesForRestoreController,
        IsMasterSlaveConfigSupported,
        IsBinaryFileSizeCheckRequired,
        /// <summary>
        /// Adding a new member after this last one keeps every existing value unchanged.
        /// </summary>
        IsControllerPasswordSupported,

		#endregion
	}
}
