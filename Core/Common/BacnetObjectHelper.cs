using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.ICS.Core.Common
{
    /// <summary>
    /// BACnet object identifiers.
    /// </summary>
    public static class BacnetObjectHelper
    {
        /// <summary>
        /// The object identifier of an object: its type in the upper 10 bits, its instance in the lower 22.
        /// </summary>
        public static uint GetObjectId(BacnetObjectType objectType, uint instance)
        {
            return ((uint) objectType << 22) | (instance & 0x3FFFFF);
        }
    }
}
