/*
 * Declares a factory returning the read-response decode coordinator for a response type.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public interface IReadPropertyResponseDecodeCoordinatorFactory
    {
        IReadPropertyResponseDecodeCoordinator Create(ResponseType responseType);
    }
}
