/*
 * Byte-order choice, where BigEndian is 0 and LittleEndian is 1.
 */
namespace Honeywell.CPOpen.Interfaces.Common
{
    public enum EndianType : int
    {
        BigEndian = 0,
        LittleEndian
    }
}
