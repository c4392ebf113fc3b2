/*
 * Two-way lookup between keys of TFirst and TSecond. TFirst needs only non-generic IComparable,
 * while TSecond needs IComparable<TSecond>.
 */
using System;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    public interface IObjectSwitcher<TFirst, TSecond>
        where TFirst : IComparable
        where TSecond : IComparable<TSecond>
    {
        bool ContainsFirstKey(TFirst key);

        bool ContainsSecondKey(TSecond key);

        TSecond SwitchToSecond(TFirst key);

        TFirst SwitchToFirst(TSecond key);
    }
}
