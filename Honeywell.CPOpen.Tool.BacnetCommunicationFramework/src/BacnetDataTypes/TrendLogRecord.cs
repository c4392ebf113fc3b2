/*
 * Holds one trend-log record. Its timestamp is this namespace's DateTime class, not
 * System.DateTime, and datum is untyped.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
	internal class TrendLogRecord
	{
		public DateTime timestamp { get; set; }
		public byte datumtype { get; set; }
		public byte status { get; set; }
		public object datum { get; set; }
		public byte rFlags { get; set; }
		public int Count { get; set; }
	}
}
