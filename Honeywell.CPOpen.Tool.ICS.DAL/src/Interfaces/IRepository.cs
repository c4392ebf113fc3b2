/*
 * Declares a result enum and a generic repository contract for class types with parameterless
 * constructors. Query-shaping calls such as Where, Take, Skip and the ordering methods return
 * IRepository<T>, so they can be chained before a terminal call such as ToList, Count or First
 * reads the results.
 */
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Interfaces
{
    public enum DatabaseOperationResult
    {
        /// <summary>
        /// Failure is zero, so an unset DatabaseOperationResult defaults to Failure.
        /// </summary>
        Success = 1,
        Failure = 0
    }

    public interface IRepository<T> : IDisposable, IEnumerable<T> where T : class, new()
    {
        InsertionOperationResult Insert(T entity, bool trackChange);

        InsertionOperationResult InsertAll(IEnumerable<T> entities, bool trackChange);

        /// <summary>
        /// Update takes the prior state alongside the new one, while Insert and InsertAll take a
        /// trackChange flag instead.
        /// </summary>
        DatabaseOperationResult Update(T entity, T oldEntity);

        DatabaseOperationResult Delete(T entity, bool cascade = true);

        DatabaseOperationResult Delete(object id);

        DatabaseOperationResult Delete(Expression<Func<T, bool>> expr, bool cascade = true);

        T Get(object id);

        IRepository<T> Where(Expression<Func<T, bool>> expr);

        IRepository<T> Take(int n);

        IRepository<T> Skip(int n);

        T ElementAt(int index);

        IRepository<T> OrderBy<TValue>(Expression<Func<T, TValue>> expr);

        IRepository<T> OrderByDescending<TValue>(Expression<Func<T, TValue>> expr);

        IRepository<T> ThenBy<TValue>(Expression<Func<T, TValue>> expr);

        IRepository<T> ThenByDescending<TValue>(Expression<Func<T, TValue>> expr);

        int Count();

        int Count(Expression<Func<T, bool>> expr);

        T First();

        T FirstOrDefault();

        List<T> ToList();

        T[] ToArray();

        void NewQuery();

        T GetOriginalEntity(T entity);
    }
}
