/*
 * Wraps one SQLite.Net connection, taken from the shared base connection, as a repository for one
 * entity type T. It offers counting, fetching, fluent query building, insertion, batched multi-row
 * insertion, update and delete. Every statement runs through BusyExecute, which retries while the
 * database reports busy. Deletes can run with SQLite foreign keys switched on so that cascade
 * rules fire. Query-building calls replace the cached TableQuery, so filters and ordering
 * accumulate on the instance until NewQuery clears them. Inserts and updates can also feed the
 * change tracker, which is first initiated with the open project's id and only records entity
 * types that EntityHelper reports as supported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Honeywell.CPOpen.Tool.ICS.DAL.AttributeWrapper;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using SQLite.Net;
using DatabaseOperationResult = Honeywell.CPOpen.Tool.ICS.DAL.Interfaces.DatabaseOperationResult;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Database
{
    /// <summary>
    /// T must derive from BaseEntity, which carries the settable Id that InsertAll fills in, and
    /// must have a parameterless constructor so that Table&lt;T&gt; and Get&lt;T&gt; can
    /// materialize rows.
    /// </summary>
    public class Repository<T> : SharedConnection, IRepository<T> where T : BaseEntity, new()
    {
        /// <summary>
        /// Store the statement
        /// </summary>
        internal TableQuery<T> _tableQuery;

        /// <summary>
        /// Is Disposed
        /// </summary>
        private bool disposed;

        /// <summary>
        /// The query is created from the connection on first use and then replaced by each fluent
        /// call; setting it to null makes the next access start again from the whole table.
        /// </summary>
        internal TableQuery<T> TableQuery
        {
            get { return _tableQuery ?? (_tableQuery = _currentConnection.Table<T>()); }
            set { _tableQuery = value; }
        }

        public Repository(IOpenProjectManager openProjectManager, IChangeTracker changeTracker)
            : base()
        {
            _openProjectManager = openProjectManager;
            _changeTracker = changeTracker;
            _currentConnection = Connection;
            // Update takes a separate raw-SQL path only when T is exactly ChangeTracking.
            _isChangeTracking = typeof (T) == typeof (ChangeTracking);
        }

        private readonly IOpenProjectManager _openProjectManager;
        private readonly IChangeTracker _changeTracker;

        private readonly SQLiteConnection _currentConnection;
        /// <summary>
        /// Upper bound, in characters, on one batched INSERT statement built by InsertAll; rows
        /// beyond it start a new statement.
        /// </summary>
        private const int MAX_QUERY_LENGTH = 100000;
        private readonly bool _isChangeTracking;

        #region IRepository methods


        public int Count()
        {
            // Counts rows matching whatever clauses are currently cached in TableQuery, which is
            // not necessarily the whole table.
            return BusyExecute(() => TableQuery.Count());
        }

        private const int MaxExecTries = 100;

        /// <summary>
        /// Runs action and retries only when SQLite reports Busy; any other SQLiteException, and
        /// any non-SQLite exception, passes straight through. With 100 tries and a 100 ms pause
        /// after each busy failure, a database that stays locked gives up after roughly ten seconds
        /// by throwing a new Busy SQLiteException. The action may run more than once, so it must
        /// tolerate repetition.
        /// </summary>
        private TResult BusyExecute<TResult>(Func<TResult> action)
        {
            int tries = MaxExecTries;
            while (tries > 0)
            {
                try
                {
                    return action.Invoke();
                }
                catch (SQLiteException e)
                {
                    // If the statement cannot be executed due to locked db, retry
                    if (e.Result != SQLite.Net.Interop.Result.Busy)
                        throw;
                    tries--;
                    // The pause length reuses MaxExecTries, so it is 100 milliseconds, and it
                    // blocks the calling thread.
                    Task.Delay(MaxExecTries).Wait();
                }
            }
            throw SQLiteException.New(SQLite.Net.Interop.Result.Busy, "DB is too busy to execute this statement");
        }

        public int Count(Expression<Func<T, bool>> expr)
        {
            return BusyExecute(() => TableQuery.Count(expr));
        }

        /// <summary>
        /// Returns the deleted row count cast to DatabaseOperationResult. SQLite errors, including
        /// exhausted busy retries, are logged and mapped to Failure.
        /// </summary>
        public DatabaseOperationResult Delete(Expression<Func<T, bool>> expr, bool cascade = true)
        {
            try
            {
                Logger.Debug("DatabaseRepository",  () => "Delete: " + typeof (T) + " " + expr.Type.Name + " " + expr);
                return (DatabaseOperationResult) BusyExecute(() =>
                {
                    // With cascade, foreign keys are enabled only for the duration of this delete,
                    // so the schema's cascade rules remove dependent rows.
                    if (cascade)
                        return CascadeDelete(() => TableQuery.Delete(expr));
                    return TableQuery.Delete(expr);
                });
            }
            catch (SQLiteException ex)
            {
                Logger.Error("DatabaseRepository",  () => "Delete: " + typeof (T) + " " + expr.Type.Name + " " + expr + "Message: " + ex.Message);
                return DatabaseOperationResult.Failure;
            }
        }

        /// <summary>
        /// This overload has no catch, so a non-busy SQLiteException or exhausted retries reach the
        /// caller.
        /// </summary>
        public DatabaseOperationResult Delete(T entity, bool cascade = true)
        {
            Logger.Debug("DatabaseRepository", () => "Delete: " + typeof(T) + " " + entity);
            return (DatabaseOperationResult) BusyExecute(() =>
            {
                if (cascade)
                    return CascadeDelete(() => _currentConnection.Delete(entity));
                return _currentConnection.Delete(entity);
                
            });
        }

        /// <summary>
        /// oldEntity is the state before the change; when it is null, the row is updated without
        /// any change-tracking entries. The returned value is the affected row count cast to
        /// DatabaseOperationResult.
        /// </summary>
        public DatabaseOperationResult Update(T entity, T oldEntity)
        {
            try
            {
                Logger.Debug("DatabaseRepository",  () => "Update: " + typeof (T));
                return BusyExecute(() =>
                {
                    // ChangeTracking rows are matched on entity id, entity type, property name and
                    // project id together rather than on the primary key. Only Operation and
                    // PropertyNewValue are rewritten, and oldEntity is not used on this path.
                    if (_isChangeTracking)
                    {
                        var changeTracking = entity as ChangeTracking;
                        string query =
                            "UPDATE \"ChangeTracking\" SET \"Operation\" = ?, \"PropertyNewValue\" = ? WHERE \"EntityId\" = ? AND \"EntityType\" = ? AND \"PropertyName\" = ? AND \"ProjectId\" = ?";
                        return (DatabaseOperationResult)_currentConnection.Execute(query,
                            (int) changeTracking.Operation, changeTracking.PropertyNewValue, changeTracking.EntityId,
                            (int) changeTracking.EntityType, changeTracking.PropertyName, changeTracking.ProjectId);
                    }
                    var result = _currentConnection.Update(entity);

                    if (oldEntity != null)
                    {
                        // The tracker is initiated with the currently open project before it
                        // records the differences between entity and oldEntity. This happens only
                        // for type names that EntityHelper lists as supported.
                        var projectId = GetProjectId();
                        _changeTracker.Initiate(projectId);
                        EntityHelper entityHelper = new EntityHelper();
                        if(entityHelper.IsEntitySupported(entity.GetType().Name))
                        _changeTracker.UpdateChangeTrackingItems(entity, oldEntity);
                    }
                    return (DatabaseOperationResult)result;

                });
            }
            catch (SQLiteException ex)
            {
                Logger.Error("DatabaseRepository",  () => "Message: " + ex.Message);
                return DatabaseOperationResult.Failure;
            }
        }

        /// <summary>
        /// Deletes by primary key and always cascades; this overload has no non-cascading form.
        /// </summary>
        public DatabaseOperationResult Delete(object id)
        {
            try
            {
                Logger.Debug("DatabaseRepository",  () => "Delete: " + typeof (T) + " " + id);
                return (DatabaseOperationResult) BusyExecute(() => 
                        CascadeDelete(() => _currentConnection.Delete<T>(id))
                     );
            }
            catch (SQLiteException ex)
            {
                Logger.Error("DatabaseRepository",  () => "Message: " + ex.Message);
                return DatabaseOperationResult.Failure;
            }
            
        }

        /// <summary>
        /// Loads by primary key. Every exception, a busy one included, is caught inside the retried
        /// action, so a failed or missing lookup is logged and yields null, and BusyExecute sees no
        /// exception to retry.
        /// </summary>
        public T Get(object id)
        {
            return BusyExecute(() =>
            {
                try
                {
                    Logger.Debug("DatabaseRepository",  () => "Get: " + typeof (T) + " " + id);
                    return _currentConnection.Get<T>(id);
                }
                catch (Exception exception)
                {
                    Logger.Error("Exception",  () => string.Format("{0}: Type {1} and Id {2}", exception, typeof (T), id));
                    return null;
                }
            });
        }

        /// <summary>
        /// Adds a filter to the cached query and returns this repository for chaining. The filter
        /// stays in force for later terminal calls until NewQuery.
        /// </summary>
        public IRepository<T> Where(Expression<Func<T, bool>> expr)
        {
            TableQuery = TableQuery.Where(expr);
            return this;
        }

        public IRepository<T> Take(int n)
        {
            TableQuery = TableQuery.Take(n);
            return this;
        }

        public IRepository<T> Skip(int n)
        {
            TableQuery = TableQuery.Skip(n);
            return this;
        }

        /// <summary>
        /// The index counts positions within the cached filtered and ordered query.
        /// </summary>
        public T ElementAt(int index)
        {
            return BusyExecute(() => TableQuery.ElementAt(index));
        }

        /// <summary>
        /// This call and the other ordering and paging calls mutate the shared query state instead
        /// of returning a separate query object. Two callers sharing one instance therefore see
        /// each other's clauses.
        /// </summary>
        public IRepository<T> OrderBy<TValue>(Expression<Func<T, TValue>> expr)
        {
            TableQuery = TableQuery.OrderBy(expr);
            return this;
        }

        public IRepository<T> OrderByDescending<TValue>(Expression<Func<T, TValue>> expr)
        {
            TableQuery = TableQuery.OrderByDescending(expr);
            return this;
        }

        public IRepository<T> ThenBy<TValue>(Expression<Func<T, TValue>> expr)
        {
            TableQuery = TableQuery.ThenBy(expr);
            return this;
        }

        public IRepository<T> ThenByDescending<TValue>(Expression<Func<T, TValue>> expr)
        {
            TableQuery = TableQuery.ThenByDescending(expr);
            return this;
        }

        /// <summary>
        /// First throws when the cached query yields no rows, whereas FirstOrDefault below returns
        /// null.
        /// </summary>
        public T First()
        {
            return BusyExecute(() => TableQuery.First());
        }

        public T FirstOrDefault()
        {
            return BusyExecute(() => TableQuery.FirstOrDefault());
        }

        /// <summary>
        /// Terminal calls like this one run the cached query but do not reset it, so call NewQuery
        /// before starting an unrelated query.
        /// </summary>
        public List<T> ToList()
        {
            return BusyExecute(() => TableQuery.ToList());
           
        }

        public T[] ToArray()
        {
             return BusyExecute(() => TableQuery.ToArray());
        }

        public void NewQuery()
        {
            TableQuery = null;
        }

        /// <summary>
        /// Only the GetEnumerator call itself is wrapped in the retry loop; later MoveNext calls by
        /// the caller run outside BusyExecute.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return BusyExecute(() => TableQuery.GetEnumerator());
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return BusyExecute(() => TableQuery.GetEnumerator());
        }
        #endregion

        #region Database opearions
        /// <summary>
        /// trackChange decides whether change-tracking entries are recorded after the insert.
        /// OperationResult holds SQLite.Net's inserted row count and insertItem holds the same
        /// entity instance. On SQLiteException, a result with only OperationResult 0 is returned.
        /// </summary>
        public InsertionOperationResult Insert(T entity, bool trackChange)
        {
            try
            {
                return BusyExecute(() =>
                {
                    var result = new InsertionOperationResult();
                    result.insertItem = entity;
                    result.OperationResult = _currentConnection.Insert(entity);
                    if (trackChange)
                    {
                        var projectId = GetProjectId();
                        _changeTracker.Initiate(projectId);
                        var entityHelper = new EntityHelper();
                        if (entityHelper.IsEntitySupportedForInsert(entity.GetType().Name))
                            _changeTracker.InsertChangeTrackingItems(entity);
                    }
                    return result;
                });
            }
            catch (SQLiteException ex)
            {
                Logger.Error("DatabaseRepository", () => "Message: " + ex.Message);
                return new InsertionOperationResult(){OperationResult = 0};
            }
        }

        /// <summary>
        /// Builds multi-row INSERT statements by hand instead of inserting one entity at a time.
        /// The counters declared before the retried action persist across retries. If a busy error
        /// interrupts execution, the next attempt rebuilds the statement list but runs only the
        /// statements not yet executed. It keeps the rows counted so far and neither reassigns ids
        /// nor tracks the same entities twice. entities is enumerated several times, so it must
        /// yield the same items in the same order each time.
        /// </summary>
        public InsertionOperationResult InsertAll(IEnumerable<T> entities, bool trackChanges)
        {
            try
            {
                var executedQueries = 0;
                var executedRows = 0;
                var idsAssigned = false;
                var trackedEntities = 0;
                return BusyExecute(() =>
                {
                    var result = new InsertionOperationResult {insertItem = entities};
                    var mapping = _currentConnection.GetMapping<T>();
                    var queries = new List<string>();
                    var queriesArgs = new List<object[]>();
                    var queryArgs = new List<object>();
                    var rowArgs = new List<object>();
                    bool fresh = false;
                    var query = new StringBuilder();
                    var rows = new StringBuilder();
                    // Each entity becomes one parenthesised tuple in rows, with one value per
                    // insert column in mapping order.
                    foreach (var entity in entities)
                    {
                        rows.Append("(");
                        foreach (var column in mapping.InsertColumns)
                        {
                            // Strings are inlined as quoted literals with any embedded single
                            // quotes doubled, so it's is written as 'it''s'.
                            if (column.ColumnType == typeof(string))
                            {
                                rows.Append("\'");
                                var val = column.GetValue(entity)?.ToString();
                                if (!string.IsNullOrEmpty(val) && val.Contains("'"))
                                {
                                    val = val.Replace("'", "''");
                                }
                                rows.Append(val);
                                rows.Append("\'");
                            }
                            else if (column.ColumnType == typeof (bool))
                            {
                                // Booleans are inlined as 1 or 0.
                                rows.Append((bool) column.GetValue(entity) ? 1 : 0);
                            }
                            else
                            {
                                // A null becomes NULL. Primitives and decimals are inlined with
                                // the invariant culture, so 1.5 is never written as 1,5. Anything
                                // else, such as a DateTime, is bound as a ? parameter and
                                // collected in rowArgs in column order.
                                var value = column.GetValue(entity);
                                if (value == null)
                                {
                                    rows.Append("NULL");
                                }
                                else if (value.GetType().GetTypeInfo().IsPrimitive || value is decimal)
                                {
                                    rows.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    rows.Append('?');
                                    rowArgs.Add(value);
                                }
                            }
                            rows.Append(',');
                        }
                        // Drops the trailing comma after the last value before closing the tuple.
                        rows.Remove(rows.Length - 1, 1);
                        rows.Append("),");
                        // The size test runs before the current tuple is appended, so the tuple
                        // that would push the statement past MAX_QUERY_LENGTH starts the next
                        // statement. The finished statement loses its trailing comma and is stored
                        // with its own collected parameters.
                        if ((query.Length + rows.Length) > MAX_QUERY_LENGTH)
                        {
                            fresh = false;
                            query.Remove(query.Length - 1, 1);
                            queries.Add(query.ToString());
                            queriesArgs.Add(queryArgs.ToArray());
                            queryArgs.Clear();
                            query.Clear();
                        }
                        // fresh is false at the start and after each flush, which triggers writing
                        // the INSERT INTO header with the quoted table name and column list.
                        if (!fresh)
                        {
                            fresh = true;
                            query.Append("INSERT INTO '");
                            query.Append(mapping.TableName);
                            query.Append("'(");
                            foreach (var column in mapping.InsertColumns)
                            {
                                query.Append("\'").Append(column.Name).Append("\',");
                            }
                            query.Remove(query.Length - 1, 1);
                            query.Append(")");
                            query.Append(" VALUES");
                        }
                        query.Append(rows.ToString());
                        rows.Clear();
                        // Row parameters join the statement's list only once the row has been
                        // placed in that statement, which keeps the ? markers and their values
                        // aligned.
                        queryArgs.AddRange(rowArgs);
                        rowArgs.Clear();
                    }
                    // Flushes the final statement; with no entities the query stays empty and no
                    // statement is run.
                    if (query.Length > 0)
                    {
                        query.Remove(query.Length - 1, 1);
                        queries.Add(query.ToString());
                        queriesArgs.Add(queryArgs.ToArray());
                    }
                    var r = executedRows;
                    // Resumes at executedQueries, so statements already run by an earlier attempt
                    // are not repeated.
                    for (var i = executedQueries; i < queries.Count; i++)
                    {
                        r += _currentConnection.Execute(queries[i], queriesArgs[i]);
                        executedRows = r;
                        executedQueries = i + 1;
                    }
                    // The result is 1 only when the summed affected rows equal the entity count.
                    // For example, three entities with three rows inserted give 1, and two rows
                    // inserted give 0.
                    result.OperationResult = r == entities.Count() ? 1 : 0;
                    // Runs once, and only if the table maps a column named Id. Ids are assigned as
                    // a consecutive run ending at the connection's last inserted rowid, so three
                    // entities inserted with a last rowid of 12 receive 10, 11 and 12.
                    if (!idsAssigned && mapping.Columns.Any(c => c.Name == "Id"))
                    {
                        idsAssigned = true;
                        // Telling new items ids
                        var _lastId = _currentConnection.Platform.SQLiteApi.LastInsertRowid(_currentConnection.Handle) -
                                      entities.Count() + 1;
                        foreach (var entity in entities)
                        {
                            entity.Id = (int) _lastId;
                            _lastId++;
                        }
                    }

                    // trackedEntities skips entities already tracked in an earlier attempt.
                    // Whether tracking happens at all depends on T's type name here, not on each
                    // entity's runtime type as in Insert.
                    if (trackChanges)
                    {
                        var projectId = GetProjectId();
                        _changeTracker.Initiate(projectId);
                        var entityHelper = new EntityHelper();
                        if (entityHelper.IsEntitySupportedForInsert(typeof (T).Name))
                            foreach (var entity in entities.Skip(trackedEntities))
                            {
                                _changeTracker.InsertChangeTrackingItems(entity);
                                trackedEntities++;
                            }
                    }
                    return result;
                });
            }
            catch (SQLiteException ex)
            {
                Logger.Error("DatabaseRepository", () => "Message:" + ex.Message);
                return new InsertionOperationResult() {OperationResult = 0};
            }
        }

        #endregion
        /// <summary>
        /// The dispose pattern
        /// </summary>
        public void Dispose()
        {
            // Disposal only drops the cached query; the connection from the base class is not
            // closed here.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeated calls do nothing. The finalizer path, with disposing
        /// false, only sets the flag.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                _tableQuery = null;
            }

            disposed = true;
        }

        ~Repository()
        {
            Dispose(false);
        }

        /// <summary>
        /// Asks the open-project manager for the current project id, which is used to initiate
        /// change tracking.
        /// </summary>
        private int GetProjectId()
        {
            return _openProjectManager.GetOpenProjectId();
        }

        /// <summary>
        /// Resolves an IObjectExtractor through the IoC wrapper and returns the first property of
        /// TEntity marked with CustomPrimaryKeyAttribute, or null if there is none.
        /// </summary>
        private PropertyInfo GetPropertyInfo<TEntity>(TEntity entity)
        {
            return
                InversionOfControlWrapper.GetInstance().Create<IObjectExtractor>()
                    .GetEntityPropertiesForAttribute<TEntity, CustomPrimaryKeyAttribute>(entity)
                    .FirstOrDefault();
        }

        /// <summary>
        /// Gets the original entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns></returns>
        public T GetOriginalEntity(T entity)
        {
            // Requires a CustomPrimaryKeyAttribute property that holds an int. The stored row with
            // that key is fetched through Get, so a missing row gives null.
            var id = (int) GetPropertyInfo(entity).GetValue(entity);
            return Get(id);
        }

        #region Utils

        private TResult CascadeDelete<TResult>(Func<TResult> func)
        {
            SetCascadeDeleteContraint(true);
            try
            {
                return func.Invoke();
            }
            finally
            {
                SetCascadeDeleteContraint(false);
            }
        }

        private int SetCascadeDeleteContraint(bool value)
        {
            int resultSet = 0;
            try
            {
                resultSet = _currentConnection.Execute("PRAGMA foreign_keys = " + (value ? "ON" : "OFF"));
            }
            catch (Exception ex)
            {
                Logger.Fatal("Exception",  () =>string.Format("Message: {0}\n Stacktrace: {1} at time {2}", ex.Message,
                    ex.StackTrace, TimeProvider.GetCurrentTime()));
            }
            return resultSet;
        }

        #endregion Utils
    }
}
