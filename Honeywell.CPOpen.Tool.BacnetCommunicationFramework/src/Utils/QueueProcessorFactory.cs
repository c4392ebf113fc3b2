/*
 * Returns a new QueuedProcessor on each call, so every caller gets its own queue and worker state.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils
{
    public class QueueProcessorFactory : IQueuedProcessorfactory
    {
        public IQueuedProcessor<T> Create<T>()
        {
            return new QueuedProcessor<T>();
        }
    }
}
