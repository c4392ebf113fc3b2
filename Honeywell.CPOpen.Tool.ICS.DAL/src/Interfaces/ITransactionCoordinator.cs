/*
 * Declares begin, commit and rollback; BeginTransaction's enableForeignKey flag defaults to false.
 */
namespace Honeywell.CPOpen.Tool.ICS.DAL.Interfaces
{
    public interface ITransactionCoordinator
    {
        void BeginTransaction(bool enableForeignKey = false);

        void Commit();

        void RollBack();
    }
}
