/*
 * Stores and reads the user's end-user licence agreement (EULA) decision as a single integer
 * preference. Accepting writes the current agreement version and rejecting writes zero. The
 * agreement counts as accepted only while the stored number is at least the current version, so
 * raising EULA_VERSION makes earlier acceptances no longer count.
 */
#region

using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;

#endregion

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    public class EulaPresenter : IEulaPresenter
    {
        private readonly IUserPreferences _userPreferences;
        private const int EULA_VERSION = 1;
        private const string EULA_ACCEPTED_VERSION = "EULA_ACCEPTED_VERSION";

        public EulaPresenter()
        {
            _userPreferences = InversionOfControlWrapper.GetInstance().Create<IUserPreferences>();
        }

        public void AcceptEula()
        {
            _userPreferences?.SetValue(EULA_ACCEPTED_VERSION, EULA_VERSION);
        }

        public void RejectEula()
        {
            _userPreferences?.SetValue(EULA_ACCEPTED_VERSION, 0);
        }

        /// <summary>
        /// If no preferences object was created, val is a null int? and the comparison yields
        /// false, so the agreement reads as not accepted.
        /// </summary>
        public bool IsEulaAccepted()
        {
            var val = _userPreferences?.GetValue<int>(EULA_ACCEPTED_VERSION);
            return val >= EULA_VERSION;
        }

        public bool EulaRecordExists()
        {
            return _userPreferences.DoesValueExist(EULA_ACCEPTED_VERSION);
        }
    }
}
