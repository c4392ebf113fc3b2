/*
 * Declares a readable and writable integer DataPointId for types to implement.
 */
namespace Honeywell.CPOpen.Tool.ICS.DAL.Interfaces
{
    public interface IDataPoint
    {
        int DataPointId { get; set; }
    }
}
