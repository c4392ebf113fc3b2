using System.Collections.Generic;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;

namespace Honeywell.CPOpen.Tool.ICS.Core.Service
{
    /// <summary>
    /// The query pattern the services share: a fresh repository for each query, as a repository keeps its filters.
    /// </summary>
    public abstract class RepositoryService<TEntity> where TEntity : BaseEntity, new()
    {
        /// <summary>
        /// A repository of the entity with no filter yet.
        /// </summary>
        protected IRepository<TEntity> Query()
        {
            return InversionOfControlWrapper.GetInstance().Create<IRepository<TEntity>>();
        }

        /// <summary>
        /// A repository of another entity with no filter yet.
        /// </summary>
        protected static IRepository<T> Query<T>() where T : BaseEntity, new()
        {
            return InversionOfControlWrapper.GetInstance().Create<IRepository<T>>();
        }

        /// <summary>
        /// The project's rows of the entity.
        /// </summary>
        protected List<TEntity> GetByProject(int projectId)
        {
            return Query().Where(x => x.ProjectId == projectId).ToList();
        }
    }
}
