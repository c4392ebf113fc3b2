/*
 * Nests transactions on the shared connection with a static depth counter. Only the outermost
 * BeginTransaction opens a real transaction, and only a Commit at depth 1 commits it. When asked,
 * foreign key enforcement is switched on before an outermost begin. It is switched off after the
 * outermost commit or any rollback.
 */
using SQLite.Net;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using System;

namespace Honeywell.CPOpen.Tool.ICS.DAL.Database
{
    public class TransactionCoordinator : SharedConnection, ITransactionCoordinator
    {
        /// <summary>
        /// Static like the connection, so every instance shares one nesting level.
        /// </summary>
        internal static int _transactionDepth;

        public void BeginTransaction(bool enableForeignKey = false)
        {
            if (enableForeignKey && _transactionDepth == 0)
            {
                try
                {
                    Connection.Execute("COMMIT;");
                }                
                catch (Exception)
                {
                }

                Connection.Execute("PRAGMA foreign_keys = ON");
            }

            if (_transactionDepth == 0)
            {
                Connection.BeginTransaction();
            }
            _transactionDepth++;
        }

        public void Commit()
        {
            if (_transactionDepth == 0)
            {
                throw new Exception("Transaction Commit must be after BeginTransaction or Rollback was called");
            }
            if (_transactionDepth == 1)
            {
                Connection.Commit();
                Connection.Execute("PRAGMA foreign_keys = OFF");
            }

            _transactionDepth--;
        }

        public void RollBack()
        {
            if (_transactionDepth == 0)
            {
                throw new Exception("Transaction Rollback must be after BeginTransaction");
            }

            Connection.Rollback();
            Connection.Execute("PRAGMA foreign_keys = OFF");
            // A rollback discards the whole outer transaction at any depth. Outer levels that
            // later call Commit then hit the depth-0 exception.
            _transactionDepth = 0;
        }
    }
}
