/*
 * Declares change tracking for BaseEntity objects: Initiate takes a project id, and recording an
 * insert or an update each returns a bool.
 */
using Honeywell.CPOpen.Tool.ICS.DAL.Models;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Interfaces
{
    public interface IChangeTracker
    {
        bool UpdateChangeTrackingItems<T>(T entity, T oldEntity) where T : BaseEntity;

        void Initiate(int projectId);

        bool InsertChangeTrackingItems<T>(T entity) where T : BaseEntity;
    }
}
