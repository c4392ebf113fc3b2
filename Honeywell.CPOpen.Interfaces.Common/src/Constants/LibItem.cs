/*
 * Numbers library item kinds from 1 upward, so an unset value of zero matches no member.
 */
namespace Honeywell.CPOpen.Interfaces.Common.Constants
{
    /// <summary>
    /// Library Items
    /// </summary>
    public enum LibItem
    {
        Macro = 1,
        CodeSnippet = 2,
        Controller = 3,
        Plant = 4,
        LogicWithPoints = 5,
        Search = 6,
    }
};
