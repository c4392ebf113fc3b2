/*
 * Keeps the per-try controller response time and the total wait derived from it.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils
{

    public class ControllerResponseTimeUtil: IControllerResponseTime
    {
        private int _controllerResponseTimeInMilliSeconds = 2000;

        /// <summary>
        /// The total is the per-try time times (NoOfRetries + 1), plus a 2000 ms margin; with 3
        /// retries and 1500 ms it would be 1500 * 4 + 2000 = 8000.
        /// </summary>
        private int _totalWaitTimeInMilliSeconds = 2000 * (FrameworkConstants.NoOfRetries + 1) + 2000;

        public int GetReponseTimeInMilliSeconds()
        {
            // Non-positive values are replaced by the defaults when read, not when set.
            if (_totalWaitTimeInMilliSeconds <= 0)
                _totalWaitTimeInMilliSeconds = 2000 * (FrameworkConstants.NoOfRetries + 1) + 2000;
            return _totalWaitTimeInMilliSeconds;
        }
        public int GetReponseTimeInMilliSecondsForStack()
        {
            if (_controllerResponseTimeInMilliSeconds <= 0)
                _controllerResponseTimeInMilliSeconds = 2000;
            return _controllerResponseTimeInMilliSeconds;
        }

        public void SetResponseTime(int responseTimeInMilliSeconds)
        {
            _controllerResponseTimeInMilliSeconds = responseTimeInMilliSeconds;
            // Setting 0 keeps the total at 2000 while the stack time falls back to 2000; a
            // negative value large enough to make the total non-positive resets it too.
            _totalWaitTimeInMilliSeconds = responseTimeInMilliSeconds * (FrameworkConstants.NoOfRetries + 1) + 2000;

         }
    }
}
