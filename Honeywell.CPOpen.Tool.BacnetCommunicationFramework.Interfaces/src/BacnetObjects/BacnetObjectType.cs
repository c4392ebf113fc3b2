/*
 * Numbers BACnet object types. Values 0 through 24 follow the standard object-type numbering and
 * values from 130 up lie in the proprietary range. The second group of names are aliases that
 * reuse the standard values.
 */
using System;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects
{
    public enum BacnetObjectType
    {
        Analoginputobject = 0,
        Analogoutputobject = 1,
        Analogvalueobject = 2,
        Binaryinputobject = 3,
        Binaryoutputobject = 4,
        Binaryvalueobject = 5,
        Calendarobject = 6,
        Commandobject = 7,
        Deviceobject = 8,
        Eventenrollmentobject = 9,
        Fileobject = 10,
        Groupobject = 11,
        Loopobject = 12,
        Multistateinputobject = 13,
        Multistateoutputobject = 14,
        Notificationclassobject = 15,
        Programobject = 16,
        Scheduleobject = 17,
        Averagingobject = 18,
        Multistatevalueobject = 19,
        Trendlogobject = 20,
        Lifesafetypointobject = 21,
        Lifesafetyzoneobject = 22,
        Accumulatorobject = 23,
        Pulseconverterobject = 24,
        /// <summary>
        /// BACnet reserves values of 128 and above for non-standard object types, so these entries
        /// name types outside the standard set.
        /// </summary>
        AnalogFlagObject = 130,
        BinaryFlagIbject = 131,
        AnalogParam = 132,
        BalancingObject = 134,
        AP = 135, //Analog Point Object
        BP = 136, //Binary Point Object
        PlantObject = 153,

        // The names the framework's code uses for the standard types.
        AnalogInput = Analoginputobject,
        /// <summary>
        /// Each alias has the same underlying value as its original, so casts and comparisons treat
        /// the two as one, and Enum.ToString on such a value may return either name.
        /// </summary>
        AnalogOutput = Analogoutputobject,
        AnalogValue = Analogvalueobject,
        BinaryInput = Binaryinputobject,
        BinaryOutput = Binaryoutputobject,
        BinaryValue = Binaryvalueobject,
        Calendar = Calendarobject,
        Device = Deviceobject,
        File = Fileobject,
        MultiStateInput = Multistateinputobject,
        MultiStateOutput = Multistateoutputobject,
        Schedule = Scheduleobject,
        MultiStateValue = Multistatevalueobject
    }
}
