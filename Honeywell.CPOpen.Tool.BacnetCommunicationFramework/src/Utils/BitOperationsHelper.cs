/*
 * Bit helpers for nibbles and for BACnet object identifiers, which hold a 10-bit object type above
 * a 22-bit instance number.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils
{
    internal static class BitOperationsHelper
    {
        /// <summary>
        /// The upper nibble stays in place: 0xAB gives 0xA0 (160).
        /// </summary>
        public static int GetUpperNibbleInPlace(byte data)
        {
            return data & 0xF0;
        }

        /// <summary>
        /// This shifts the upper nibble down: 0xAB gives 10.
        /// </summary>
        public static int GetIntValueFromMsb(byte data)
        {
            return (data >> 4) & 0xF;
        }

        public static long GetObjectType(long objectId)
        {
            return (objectId >> 22) & 0x3ff;
        }

        /// <summary>
        /// Type 8 with instance 5 gives (8 &lt;&lt; 22) | 5 = 33554437; instanceId must fit in 22
        /// bits (0x3FFFFF).
        /// </summary>
        public static uint GetObjectId(BacnetObjectType bacnetObjectType, uint instanceId)
        {
            return (((uint)bacnetObjectType << 22) | instanceId);
        }

        public static uint GetInstanceId(uint objectId)
        {
            return objectId & 0x3FFFFF;
        }
    }
}
