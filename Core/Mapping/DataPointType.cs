namespace Honeywell.CPOpen.Tool.ICS.Core.Mapping
{
    /// <summary>
    /// Point types of functional checkout beside 005's DbPointType.
    /// </summary>
    public enum DataPointType
    {
        /// <summary>
        /// A parameter point (a ParameterPoint row; an analog parameter object on the controller).
        /// </summary>
        PointTypeBinaryInstructionOut = 25
    }
}
