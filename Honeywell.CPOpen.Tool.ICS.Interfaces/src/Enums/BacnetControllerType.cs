namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums
{
    /// <summary>
    /// The controller type read from a device's model name; <see cref="Util.ControllerTypeMapperHelper"/>
    /// maps it onto <see cref="DbControllerType"/>.
    /// </summary>
    public enum BacnetControllerType
    {
        Unknown,
        Pegasus,
        CpNc1,
        CpCore,
        CpDio,
        CpoDio,
        CpRemAc,
        CpRemUp,
        CpSpc,
        CpVav,
        CpVav2A,
        CpVav2AP,
        CPORL1,
        CPORL2,
        CPORL3,
        CPORL4,
        CPORL5,
        CPORL6,
        CPORL7U,
        CPORL8,
        CPORS1,
        CPORS2,
        CPORS3,
        CPORS4,
        CPORS5,
        CPORS6,
        CPO_PC_400,
        CPO_PC_400_W,
        CPO_PC_400_UW,
        CPO_PC_200,
        CPO_PC_410
    }
}
