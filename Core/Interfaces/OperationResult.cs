namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces
{
    /// <summary>
    /// The outcome of an operation the screens start.
    /// </summary>
    public class OperationResult
    {
        public bool IsCompleted { get; set; }
    }
}
