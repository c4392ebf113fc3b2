namespace Honeywell.CPOpen.Tool.ICS.Core.Model
{
    /// <summary>
    /// Where a point stands in a plant's functional checkout: an input of an output, or an output.
    /// </summary>
    public enum PositionType
    {
        Input,
        Output
    }
}
