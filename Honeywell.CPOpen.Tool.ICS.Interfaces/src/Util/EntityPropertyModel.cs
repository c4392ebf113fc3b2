/*
 * Holds one named property value with its editability, source, BACnet property id, array index and
 * error flag. Copy is shallow, so the object referenced by Value stays shared between the copies.
 */
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    public class EntityPropertyModel
	{
		public string Name { get; set; }
		public object Value { get; set; }
		public IsEditable IsEditable { get; set; }
		public Source Source { get; set; }
		public int BacnetPropertyId { get; set; }
		public bool IsError { get; set; }
		public int ArrayIndex { get; set; }
		public EntityPropertyModel Copy()
		{
			return this.MemberwiseClone() as EntityPropertyModel;
		}
	}
}
