/*
 * Declares a queue whose items are handled by registered actions: add actions, enqueue items,
 * process them, and remove all.
 */
using System;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public interface IQueuedProcessor<T>
    {
        void AddActionToPerform(Action<T> actionToPerform);

        void AddDataItemtoQueue(T item);

        void ProcessData();

        void RemoveAll();
    }
}
