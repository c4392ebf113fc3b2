/*
 * Gets and sets a controller response time in milliseconds.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public interface IControllerResponseTime
    {
        int GetReponseTimeInMilliSeconds();

        void SetResponseTime(int responseTimeInMilliSeconds);
    }
}
