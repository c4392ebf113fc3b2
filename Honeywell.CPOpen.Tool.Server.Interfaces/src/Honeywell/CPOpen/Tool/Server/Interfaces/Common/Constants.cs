/*
 * Declares the int-backed enums shared by the sync models. Every member has an explicit value, so
 * casting a stored int gives that member directly, but gaps in the numbering leave some ints with
 * no named member.
 */
namespace Honeywell.CPOpen.Tool.Server.Interfaces.Common
{
    /// <summary>
    /// The values skip 2 and 6 through 10, so a cast such as (EventTypeValue)2 yields a value with
    /// no named member.
    /// </summary>
    public enum EventTypeValue : int
    {
        ChangeOfState = 1,

        CommandFailure = 3,

        FloatingLimit = 4,

        OutOfRange = 5,

        UnSignedRange = 11
    }

    /// <summary>
    /// Add is 0, so a ChangesetItem whose Operation was never set reads as Add.
    /// </summary>
    public enum Operation : int
    {
        Add = 0,

        Update = 1,

        Delete = 2
    }

    public enum CommissioningStatus : int
    {
        NotStarted = 0,

        Passed = 1,

        Failed = 2,

        NotTested = 3,

        InProgress = 4,

        Completed = 5
    }

    /// <summary>
    /// Number 30 is skipped between FunctionalCheckoutReasonMapper (29) and PointDescription (31);
    /// Project is 0 and so is the default.
    /// </summary>
    public enum EntityType : int
    {
        Project = 0,

        Controller = 1,

        Plant = 2,

        Channel = 3,

        Subnet = 4,

        Board = 5,

        Datapoint = 6,

        AnalogInput = 7,

        AnalogOutput = 8,

        AnalogValue = 9,

        BinaryInput = 10,

        BinaryOutput = 11,

        BinaryValue = 12,

        MultiStateValue = 13,

        Accumulator = 14,

        AnalogFlag = 15,

        BinaryFlag = 16,

        PinPointBinding = 17,

        CheckoutTestHistory = 18,

        CheckoutReasons = 19,

        HistoryReasonMapper = 20,

        ControllerCommissioningStatus = 21,

        ControllerUniqueId =22,

        AnalogOutputSpecific=23,

        Segment = 24,

        SOO = 25,

        ParameterPoint = 26,

        DataPointGroup = 27,

        FunctionalCheckoutHistory = 28,

        FunctionalCheckoutReasonMapper = 29,

        PointDescription=31,

        StateText=32,

        Characteristics=33,

        DeviceType=34,

        EngineeringUnit=35,

        InstallChecklist=36,

        ControlLoop=37
    }
}
