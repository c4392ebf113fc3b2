namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Sync
{
    /// <summary>
    /// Turns an entity's guid, the key that sync carries, into its id in the database and back.
    /// </summary>
    public interface IEntityOperationHandler
    {
        /// <summary>
        /// The id of the entity with the guid; 0 when there is none.
        /// </summary>
        int GetIdByGuid(string guid);

        /// <summary>
        /// The guid of the entity with the id; null when there is none.
        /// </summary>
        string GetGuidById(int id);
    }

    /// <summary>
    /// The database operations that sync does on the rows of one entity type.
    /// </summary>
    public interface IEntityOperationHandler<T> : IEntityOperationHandler
    {
        /// <summary>
        /// The row whose integer property has the value, or null.
        /// </summary>
        T GetByKey(string property, int value);

        /// <summary>
        /// The row with the guid, or null.
        /// </summary>
        T GetByGuid(string guid);

        /// <summary>
        /// Inserts a new row or updates a stored one, without recording it as a local change.
        /// </summary>
        bool Save(T entity, bool isNew);

        /// <summary>
        /// Deletes the row.
        /// </summary>
        void Delete(T entity);

        /// <summary>
        /// Deletes the project's rows.
        /// </summary>
        void DeleteByProjectId(int projectId);
    }
}
