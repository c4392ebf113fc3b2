/*
 * Runs a single action over queued items one at a time, in FIFO order, on a background task.
 * AddDataItemtoQueue enqueues an item and starts a drain task unless one is already running. The
 * _processingData flag, changed only under _lockForQueue, allows at most one drain task at a time.
 * AddActionToPerform should be called before items arrive, because items dequeued while the action
 * is null are dropped.
 */
using System;
using System.Collections.Concurrent;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Utils
{
    public class QueuedProcessor<T> : IQueuedProcessor<T>
    {
        private readonly ConcurrentQueue<T> _queue;
        private Action<T> _actionToPerform;
        /// <summary>
        /// True while a drain task is running or scheduled; it keeps a second task from starting.
        /// </summary>
        private bool _processingData;
        private object _lockForQueue = new object();

        public QueuedProcessor()
        {
            _queue = new ConcurrentQueue<T>();
        }

        public void AddActionToPerform(Action<T> actionToPerform)
        {
            // The action can be replaced at any time; the drain loop reads it again for each item.
            _actionToPerform = actionToPerform;
        }

        public void AddDataItemtoQueue(T item)
        {
            lock (_lockForQueue)
            {
                _queue.Enqueue(item);
                // The running task picks this item up in its loop, or in its finally check if the
                // loop already ended.
                if (_processingData)
                {
                    return;
                }

                _processingData = true;
                // Exceptions from the task are passed to the continuation and are not observed by
                // the caller.
                System.Threading.Tasks.Task.Factory.StartNew(ProcessData).ContinueWith(CustomTaskExceptionHandler.HandleTaskExceptionWithoutWait);
            }
        }

        /// <summary>
        /// Drains until the queue is empty. The flag is cleared under the lock, and a new task
        /// starts if items arrived before it cleared.
        /// </summary>
        public void ProcessData()
        {
            try
            {
                T item;
                while (_queue.TryDequeue(out item))
                {
                    // With no action set, the item is still dequeued and discarded.
                    if (_actionToPerform != null)
                    {
                        _actionToPerform(item);
                    }
                }
            }
            finally
            {
                // When the action throws, the finally still clears the flag and starts a new task
                // if items remain, so the rest of the queue is not left stuck.
                lock (_lockForQueue)
                {
                    _processingData = false;
                    if (!_queue.IsEmpty)
                    {
                        _processingData = true;
                        System.Threading.Tasks.Task.Factory.StartNew(ProcessData).ContinueWith(CustomTaskExceptionHandler.HandleTaskExceptionWithoutWait);
                    }
                }
            }
        }

        /// <summary>
        /// Only pending items are discarded; an item already dequeued by a running task still has
        /// its action run.
        /// </summary>
        public void RemoveAll()
        {
            T item;
            while (_queue.TryDequeue(out item))
            {

            }
        }
    }
}
