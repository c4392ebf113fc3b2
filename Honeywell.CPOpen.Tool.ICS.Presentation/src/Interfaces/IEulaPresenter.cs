namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces
{
    /// <summary>
    /// Records and queries whether the licence agreement was accepted.
    /// </summary>
    public interface IEulaPresenter
    {
        /// <summary>
        /// Accept Eula
        /// </summary>
        void AcceptEula();

        /// <summary>
        /// Reject Eula
        /// </summary>
        void RejectEula();

        /// <summary>
        /// Checks if Eula is accepted
        /// </summary>
        bool IsEulaAccepted();

        /// <summary>
        /// Whether any accept or reject decision has been stored, as distinct from acceptance
        /// itself.
        /// </summary>
        bool EulaRecordExists();
    }
}
