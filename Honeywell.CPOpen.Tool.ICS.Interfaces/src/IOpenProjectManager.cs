namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common
{
    /// <summary>
    /// Knows which project the technician works on.
    /// </summary>
    public interface IOpenProjectManager
    {
        /// <summary>
        /// The database id of the open project; 0 when there is none.
        /// </summary>
        int GetOpenProjectId();
    }
}
