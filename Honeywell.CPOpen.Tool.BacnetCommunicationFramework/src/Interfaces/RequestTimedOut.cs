/*
 * Carries a single request id for a timed-out request.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    internal class RequestTimedOut
    {
        public int RequestId { get; set; }
    }
}
