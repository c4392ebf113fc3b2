/*
 * Names the two sides; default(Key) is First.
 */
namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    public enum Key
    {
        First = 0,
        Second = 1
    }
}
