using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Interfaces.Common;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.ICS.Core.Mapping;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;

namespace Honeywell.CPOpen.Tool.ICS.Core.Common
{
    /// <summary>
    /// Turns values read from a controller into the text the screens show.
    /// </summary>
    public static class PointDataConverter
    {
        /// <summary>
        /// The BACnet object type of each database point type (and of a parameter point).
        /// </summary>
        private static readonly Dictionary<DbPointType, BacnetObjectType> ObjectTypes = new Dictionary<DbPointType, BacnetObjectType>
        {
            { DbPointType.AI, BacnetObjectType.AnalogInput },
            { DbPointType.AO, BacnetObjectType.AnalogOutput },
            { DbPointType.AV, BacnetObjectType.AnalogValue },
            { DbPointType.BI, BacnetObjectType.BinaryInput },
            { DbPointType.BO, BacnetObjectType.BinaryOutput },
            { DbPointType.BV, BacnetObjectType.BinaryValue },
            { DbPointType.MI, BacnetObjectType.MultiStateInput },
            { DbPointType.MO, BacnetObjectType.MultiStateOutput },
            { DbPointType.MV, BacnetObjectType.MultiStateValue },
            { DbPointType.PC, BacnetObjectType.Pulseconverterobject },
            { DbPointType.ACC, BacnetObjectType.Accumulatorobject },
            { DbPointType.AF, BacnetObjectType.AnalogFlagObject },
            { DbPointType.BF, BacnetObjectType.BinaryFlagIbject },
            { (DbPointType)DataPointType.PointTypeBinaryInstructionOut, BacnetObjectType.AnalogParam }
        };

        /// <summary>
        /// The name of a device's System_Status value.
        /// </summary>
        public static string GetSystemStatus(int systemStatus)
        {
            return ((SystemStatus) systemStatus).ToString();
        }

        /// <summary>
        /// The database point type of a BACnet object type; <see cref="DbPointType.UNKNOWN"/> for one that no point has.
        /// </summary>
        public static int GetDbPointTypeId(int bacnetObjectType)
        {
            return (int)ObjectTypes.Where(x => (int)x.Value == bacnetObjectType).Select(x => x.Key).DefaultIfEmpty(DbPointType.UNKNOWN).First();
        }

        /// <summary>
        /// The BACnet object type of a database point type, null for one that is not a BACnet object.
        /// </summary>
        public static BacnetObjectType? GetBacnetObjectType(int dbPointTypeId)
        {
            BacnetObjectType objectType;
            return ObjectTypes.TryGetValue((DbPointType)dbPointTypeId, out objectType) ? objectType : (BacnetObjectType?)null;
        }

        /// <summary>
        /// A commanded point's mode from its priority array as read (";"-separated, "NULL" for an empty slot):
        /// manual while any slot holds a command, else auto; unknown when there is no array.
        /// </summary>
        public static Mode GetMode(string priorityArray)
        {
            if (string.IsNullOrEmpty(priorityArray))
            {
                return Mode.Unknown;
            }

            return priorityArray.Split(';').Any(x => x != "NULL") ? Mode.Manual : Mode.Auto;
        }

        /// <summary>
        /// A point's mode from its Out_Of_Service: manual when out of service.
        /// </summary>
        public static Mode GetMode(bool outOfService)
        {
            return outOfService ? Mode.Manual : Mode.Auto;
        }

        /// <summary>
        /// The names of the BACnet Reliability values.
        /// </summary>
        private static readonly string[] Reliabilities =
        {
            "No fault detected", "No sensor", "Over range", "Under range", "Open loop", "Shorted loop", "No output",
            "Unreliable other", "Process error", "Multi-state fault", "Configuration error"
        };

        /// <summary>
        /// The name of a Reliability value; the value itself when it is not a known one.
        /// </summary>
        public static string GetReliabilityString(string reliability)
        {
            int value;
            return int.TryParse(reliability, out value) && value >= 0 && value < Reliabilities.Length ? Reliabilities[value] : reliability;
        }

        /// <summary>
        /// The name of a Polarity value (0 normal, 1 reverse); the value itself when it is neither.
        /// </summary>
        public static string GetPolarity(string polarity)
        {
            return polarity == "0" ? "Normal" : polarity == "1" ? "Reverse" : polarity;
        }

        /// <summary>
        /// The name of an Event_State value; the value itself when it is not a known state.
        /// </summary>
        public static string GetEventStateString(string eventState)
        {
            int value;
            return int.TryParse(eventState, out value) ? ((EventState)value).ToString() : eventState;
        }
    }
}
