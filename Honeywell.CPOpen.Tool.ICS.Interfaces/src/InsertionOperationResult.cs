/*
 * Pairs an inserted item with an int result code of the insertion.
 */
namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common
{
    public class InsertionOperationResult
    {
        public object insertItem;
        public int OperationResult;
    }
}
