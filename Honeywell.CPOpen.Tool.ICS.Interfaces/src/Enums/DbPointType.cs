/*
 * Numeric codes for point kinds, with UNKNOWN at -1 and alias names that share values with the
 * base members.
 */
namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums
{
    public enum DbPointType
    {
        AI = 1,
        AO = 2,
        AV = 3,
        BI = 4,
        BO = 5,
        BV = 6,
        MV = 7,
        PC = 8,
        ACC = 9,
        AF = 10,
        BF = 11,
        ASharedPoint = 12,
        BSharedPoint = 13,
        MVSharedPoint = 14,
        AllSharedPoints = 15,
        ModbusBVAlarm = 16,
        MI = 17,
        MO = 18,
        EventEnrollment = 19,
        Actuator = 20,
        Pwm = 21,
        Floating = 22,
        ReheatRelay = 23,
        AP = 24,
        /// <summary>
        /// -1 sits outside the 1–24 run, so it never collides with a real point kind.
        /// </summary>
        UNKNOWN = -1,

        // The names the point summary presenter uses.
        Analog = AI,
        /// <summary>
        /// Multistate and MultiStateInput both equal MI (17). Parsing either alias yields 17, but
        /// ToString on 17 may return any of the three names.
        /// </summary>
        Multistate = MI,
        Accumulator = ACC,
        BinaryInput = BI,
        BinaryOutput = BO,
        BinaryValue = BV,
        MultiStateInput = MI,
        MultiStateOutput = MO,
        MultiStateValue = MV
    }
}
