/*
 * Generic contract: Intialise receives a Func<T> producer, GetObject returns a T and PutObject
 * accepts one.
 */
using System;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    public interface IObjectRecycler<T>
    {
        T GetObject();

        void PutObject(T item);

        void Intialise(Func<T> objectGeneratorFunction);
    }
}
