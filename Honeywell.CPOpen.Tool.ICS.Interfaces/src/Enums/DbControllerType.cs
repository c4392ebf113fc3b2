/*
 * Numeric codes for controller and device models; a raw integer maps back to its member by value,
 * not by where the member is declared.
 */
namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums
{
    public enum DbControllerType
    {
        Default = 0,
        CP_NC1 = 1,
        CP_VAV = 2,
        CP_FCU = 3,
        CP_DIO = 4,
        TP_IP = 5,
        TP_MSTP = 6,
        MOD_DEVICE = 7,
        CP_HMI = 8,
        CP_CORE = 9,
        SPYDER_VAV_PVB6436AS = 10,
        SPYDER_VAV_PVB6438NS = 11,
        SPYDER_VAV_PVB6438S = 12,
        SPYDER_FCU_CPFB22246 = 13,
        SPYDER_FCU_CPFB22344R = 14,

        /// <summary>
        /// Values jump from 14 to 128 here. Value 15 is MBUS_DEVICE and 99 is CPO_MMI, both
        /// declared further down, so a new member must not reuse them.
        /// </summary>
        Pegasus = 128,
        CPO_VAV2A = 129,
        CP_REM_AC = 130,
        CP_REM_UP = 131,
        CombinedGateway = 132,
        CPO_VAV2A_P = 133,

        CPO_DIO = 134,
        CPORL1 = 135,
        CPORL2 = 136,
        CPORL3 = 137,
        CPORL4 = 138,
        CPORL5 = 139,
        CPORL6 = 140,
        CPORL7U = 141,
        CPORL8 = 142,
        CPORS1 = 143,
        CPORS2 = 144,
        CPORS3 = 145,
        CPORS4 = 146,
        CPORS5 = 147,
        CPORS6 = 148,
        CPO_PC_400 = 149,
        CPO_PC_400_W = 150,
        CPO_PC_400_UW = 151,
        CPO_PC_200 = 152,
        CPO_PC_410 = 153,

        /// <summary>
        /// 999 lies well outside the 128–153 run above it.
        /// </summary>
        CPO_FCU = 999,

        MBUS_DEVICE = 15,

        CPO_MMI = 99
    }
}
