/*
 * Declares creating a queued processor for any item type.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public interface IQueuedProcessorfactory
    {
        IQueuedProcessor<T> Create<T>();
    }
}
