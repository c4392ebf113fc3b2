/*
 * Pairs a PlantID with a MasterDeviceInstance, both plain ints.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.BacnetDataTypes
{
	internal class SlaveList
	{
		public int PlantID { get; set; }
		public int MasterDeviceInstance { get; set; }
	}
}
