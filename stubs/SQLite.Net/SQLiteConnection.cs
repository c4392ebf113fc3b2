// Stands in for SQLite.Net-PCL's SQLite.Net: the connection, query and exception members 004 calls, each handed on to
// sqlite-net-pcl, whose errors come out as SQLite.Net.SQLiteException with their result code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SQLite.Net.Interop;

namespace SQLite.Net
{
    /// <summary>
    /// A connection to one database file.
    /// </summary>
    public class SQLiteConnection : IDisposable
    {
        private readonly global::SQLite.SQLiteConnection _connection;

        private ITraceListener _traceListener;

        /// <summary>
        /// Opens the file for reading and writing, creating it when missing.
        /// </summary>
        public SQLiteConnection(ISQLitePlatform platform, string databasePath)
        {
            Platform = platform;
            _connection = Run(() => new global::SQLite.SQLiteConnection(databasePath));
            Handle = new DbHandle(_connection.Handle);
        }

        /// <summary>
        /// Opens the file with the given flags; date-times are stored as ticks or as text.
        /// </summary>
        public SQLiteConnection(ISQLitePlatform platform, string databasePath, Interop.SQLiteOpenFlags openFlags, bool storeDateTimeAsTicks)
        {
            Platform = platform;
            _connection = Run(() => new global::SQLite.SQLiteConnection(databasePath, (global::SQLite.SQLiteOpenFlags) openFlags, storeDateTimeAsTicks));
            Handle = new DbHandle(_connection.Handle);
        }

        /// <summary>
        /// The platform the connection was opened with.
        /// </summary>
        public ISQLitePlatform Platform { get; }

        /// <summary>
        /// The native handle, for the platform's API.
        /// </summary>
        public IDbHandle Handle { get; }

        /// <summary>
        /// Receives every statement the connection runs; null stops the trace.
        /// </summary>
        public ITraceListener TraceListener
        {
            get
            {
                return _traceListener;
            }
            set
            {
                _traceListener = value;
                _connection.Tracer = value == null ? null : new Action<string>(value.Receive);
                _connection.Trace = value != null;
            }
        }

        /// <summary>
        /// A query over the table of T.
        /// </summary>
        public TableQuery<T> Table<T>() where T : new()
        {
            return new TableQuery<T>(_connection.Table<T>());
        }

        /// <summary>
        /// How T maps onto its table.
        /// </summary>
        public global::SQLite.TableMapping GetMapping<T>()
        {
            return _connection.GetMapping<T>();
        }

        /// <summary>
        /// Inserts the object; an auto-increment key is written back into it.
        /// </summary>
        public int Insert(object obj)
        {
            return Run(() => _connection.Insert(obj));
        }

        /// <summary>
        /// Updates the row with the object's primary key.
        /// </summary>
        public int Update(object obj)
        {
            return Run(() => _connection.Update(obj));
        }

        /// <summary>
        /// Deletes the row with the object's primary key.
        /// </summary>
        public int Delete(object objectToDelete)
        {
            return Run(() => _connection.Delete(objectToDelete));
        }

        /// <summary>
        /// Deletes the row of T with the primary key.
        /// </summary>
        public int Delete<T>(object primaryKey)
        {
            return Run(() => _connection.Delete<T>(primaryKey));
        }

        /// <summary>
        /// The row of T with the primary key; throws when there is none.
        /// </summary>
        public T Get<T>(object pk) where T : new()
        {
            return Run(() => _connection.Get<T>(pk));
        }

        /// <summary>
        /// Runs a statement with ? parameters and returns the number of rows changed.
        /// </summary>
        public int Execute(string query, params object[] args)
        {
            return Run(() => _connection.Execute(query, args));
        }

        /// <summary>
        /// Runs a query with ? parameters and returns the first column of its first row.
        /// </summary>
        public T ExecuteScalar<T>(string query, params object[] args)
        {
            return Run(() => _connection.ExecuteScalar<T>(query, args));
        }

        /// <summary>
        /// Begins a transaction.
        /// </summary>
        public void BeginTransaction()
        {
            Run(() =>
            {
                _connection.BeginTransaction();
                return 0;
            });
        }

        /// <summary>
        /// Commits the transaction.
        /// </summary>
        public void Commit()
        {
            Run(() =>
            {
                _connection.Commit();
                return 0;
            });
        }

        /// <summary>
        /// Rolls the transaction back.
        /// </summary>
        public void Rollback()
        {
            Run(() =>
            {
                _connection.Rollback();
                return 0;
            });
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public void Dispose()
        {
            _connection.Dispose();
        }

        /// <summary>
        /// Makes a call into sqlite-net-pcl, turning its SQLite errors into this API's.
        /// </summary>
        internal static TResult Run<TResult>(Func<TResult> call)
        {
            try
            {
                return call();
            }
            catch (global::SQLite.SQLiteException exception)
            {
                throw new SQLiteException((Interop.Result) exception.Result, exception.Message, exception);
            }
        }
    }

    /// <summary>
    /// A query over one table, narrowed step by step and run when its rows are asked for.
    /// </summary>
    public class TableQuery<T> : IEnumerable<T>
    {
        private readonly global::SQLite.TableQuery<T> _query;

        internal TableQuery(global::SQLite.TableQuery<T> query)
        {
            _query = query;
        }

        /// <summary>
        /// Keeps the rows that match.
        /// </summary>
        public TableQuery<T> Where(Expression<Func<T, bool>> predicate)
        {
            return new TableQuery<T>(_query.Where(predicate));
        }

        /// <summary>
        /// Keeps the first n rows.
        /// </summary>
        public TableQuery<T> Take(int n)
        {
            return new TableQuery<T>(_query.Take(n));
        }

        /// <summary>
        /// Leaves out the first n rows.
        /// </summary>
        public TableQuery<T> Skip(int n)
        {
            return new TableQuery<T>(_query.Skip(n));
        }

        /// <summary>
        /// Orders by the value, ascending.
        /// </summary>
        public TableQuery<T> OrderBy<TValue>(Expression<Func<T, TValue>> orderExpr)
        {
            return new TableQuery<T>(_query.OrderBy(orderExpr));
        }

        /// <summary>
        /// Orders by the value, descending.
        /// </summary>
        public TableQuery<T> OrderByDescending<TValue>(Expression<Func<T, TValue>> orderExpr)
        {
            return new TableQuery<T>(_query.OrderByDescending(orderExpr));
        }

        /// <summary>
        /// Orders rows of equal earlier keys by the value, ascending.
        /// </summary>
        public TableQuery<T> ThenBy<TValue>(Expression<Func<T, TValue>> orderExpr)
        {
            return new TableQuery<T>(_query.ThenBy(orderExpr));
        }

        /// <summary>
        /// Orders rows of equal earlier keys by the value, descending.
        /// </summary>
        public TableQuery<T> ThenByDescending<TValue>(Expression<Func<T, TValue>> orderExpr)
        {
            return new TableQuery<T>(_query.ThenByDescending(orderExpr));
        }

        /// <summary>
        /// The number of rows.
        /// </summary>
        public int Count()
        {
            return SQLiteConnection.Run(() => _query.Count());
        }

        /// <summary>
        /// The number of rows that match.
        /// </summary>
        public int Count(Expression<Func<T, bool>> predicate)
        {
            return SQLiteConnection.Run(() => _query.Count(predicate));
        }

        /// <summary>
        /// Deletes the rows that match and returns their number.
        /// </summary>
        public int Delete(Expression<Func<T, bool>> predicate)
        {
            return SQLiteConnection.Run(() => _query.Delete(predicate));
        }

        /// <summary>
        /// The row at the index.
        /// </summary>
        public T ElementAt(int index)
        {
            return SQLiteConnection.Run(() => _query.ElementAt(index));
        }

        /// <summary>
        /// The first row; throws when there is none.
        /// </summary>
        public T First()
        {
            return SQLiteConnection.Run(() => _query.First());
        }

        /// <summary>
        /// The first row, or the default when there is none.
        /// </summary>
        public T FirstOrDefault()
        {
            return SQLiteConnection.Run(() => _query.FirstOrDefault());
        }

        /// <summary>
        /// The rows as a list.
        /// </summary>
        public List<T> ToList()
        {
            return SQLiteConnection.Run(() => _query.ToList());
        }

        /// <summary>
        /// The rows as an array.
        /// </summary>
        public T[] ToArray()
        {
            return ToList().ToArray();
        }

        /// <summary>
        /// Runs the query and walks its rows.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// An error SQLite reported, with its result code.
    /// </summary>
    public class SQLiteException : Exception
    {
        /// <summary>
        /// Carries the code, the message and the library's own exception.
        /// </summary>
        protected internal SQLiteException(Interop.Result result, string message, Exception innerException = null)
            : base(message, innerException)
        {
            Result = result;
        }

        /// <summary>
        /// SQLite's result code.
        /// </summary>
        public Interop.Result Result { get; }

        /// <summary>
        /// Makes an error with the code and message.
        /// </summary>
        public static SQLiteException New(Interop.Result result, string message)
        {
            return new SQLiteException(result, message);
        }
    }

    /// <summary>
    /// The native handle of a sqlite-net-pcl connection.
    /// </summary>
    internal class DbHandle : IDbHandle
    {
        internal DbHandle(SQLitePCL.sqlite3 handle)
        {
            Handle = handle;
        }

        internal SQLitePCL.sqlite3 Handle { get; }
    }
}
