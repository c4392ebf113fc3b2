/*
 * Start and Stop toggle listening for responses; IsListening reports the current state.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public interface IBacnetResponseListener
    {
        bool IsListening { get; }
        void Start();

        void Stop();
    }
}
