/*
 * Holds the settings for an event: time delay, float limits, deadband and difference limits, alarm
 * value, integer limits, event type, and two object-property references.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
    internal class EventParameter
    {
        public EventParameter()
        {
            // Both references start as new objects, so callers can set their fields without first
            // checking for null.
            SetPointReference = new ObjectPropertyReference();
            FeedbackReference = new ObjectPropertyReference();
        }

        public uint timeDelay { get; set; }
        public float LowLimit { get; set; }
        public float HighLimit { get; set; }
        public float Deadband { get; set; }
        public float HighDiffLimit { get; set; }
        public float LowDiffLimit { get; set; }
        public uint AlarmValue { get; set; }
        public ObjectPropertyReference FeedbackReference { get; set; }
        public ObjectPropertyReference SetPointReference { get; set; }
        public uint HighLimits { get; set; }
        public uint LowLimits { get; set; }
        public uint EventType { get; set; }
    }
}
