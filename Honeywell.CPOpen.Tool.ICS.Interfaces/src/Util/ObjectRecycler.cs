/*
 * Pools reusable objects in a thread-safe ConcurrentBag. GetObject takes a pooled item when one is
 * available and otherwise builds one with the generator set by Intialise, so Intialise must run
 * before the pool is first empty. PutObject adds items with no size limit and in no guaranteed
 * order.
 */
using System;
using System.Collections.Concurrent;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    public class ObjectRecycler<T> : IObjectRecycler<T>
    {
        ConcurrentBag<T> _objects;
        Func<T> _objectGeneratorFunction = null;

        public ObjectRecycler()
        {
            _objects = new ConcurrentBag<T>();
        }

        public void Intialise(Func<T> objectGeneratorFunction)
        {
            if (objectGeneratorFunction == null) throw new ArgumentNullException("objectGeneratorFunction");
            _objectGeneratorFunction = objectGeneratorFunction;
        }

        public T GetObject()
        {
            T item;
            if (_objects.TryTake(out item))
                return item;
            return _objectGeneratorFunction();
        }

		public void PutObject(T item)
        {
            _objects.Add(item);
        }
    }
}
