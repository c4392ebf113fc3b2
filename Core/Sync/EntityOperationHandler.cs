/*
 * Gives sync generic data access to the rows of one entity type through the repository's Query().
 * It supports lookup by a named int property, by guid or by id, and a single Save that either
 * inserts or updates. It also deletes one row or all of a project's rows.
 */
using System;
using System.Linq.Expressions;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Sync;
using Honeywell.CPOpen.Tool.ICS.Core.Service;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;

namespace Honeywell.CPOpen.Tool.ICS.Core.Sync
{
    /// <summary>
    /// The database operations that sync does on the rows of one entity type, through its repository.
    /// </summary>
    public class EntityOperationHandler<T> : RepositoryService<T>, IEntityOperationHandler<T> where T : BaseEntity, new()
    {
        public T GetByKey(string property, int value)
        {
            // Builds x => x.Property == value at runtime. The property must name an int member of
            // T, or building the expression throws. The first match is returned, or null when none
            // matches.
            var entity = Expression.Parameter(typeof(T), "x");
            return Query().Where(Expression.Lambda<Func<T, bool>>(Expression.Equal(Expression.Property(entity, property), Expression.Constant(value)), entity)).FirstOrDefault();
        }

        public T GetByGuid(string guid)
        {
            return Query().Where(x => x.Guid == guid).FirstOrDefault();
        }

        public int GetIdByGuid(string guid)
        {
            var entity = GetByGuid(guid);
            // 0 stands for "no row with this guid".
            return entity == null ? 0 : entity.Id;
        }

        public string GetGuidById(int id)
        {
            var entity = Query().Where(x => x.Id == id).FirstOrDefault();
            // Null when no row has the id.
            return entity == null ? null : entity.Guid;
        }

        public bool Save(T entity, bool isNew)
        {
            // isNew chooses the operation. An insert succeeds when its OperationResult is
            // positive; an update succeeds when it returns Success.
            return isNew
                ? Query().Insert(entity, false).OperationResult > 0
                : Query().Update(entity, null) == DatabaseOperationResult.Success;
        }

        public void Delete(T entity)
        {
            Query().Delete(entity, false);
        }

        public void DeleteByProjectId(int projectId)
        {
            // Deletes every row of T belonging to the project in one call.
            Query().Delete(x => x.ProjectId == projectId, false);
        }
    }
}
