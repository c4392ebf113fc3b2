/*
 * Contract for packing an object type and instance ID into one integer and unpacking them.
 */
namespace Honeywell.CPOpen.Interfaces.Common
{
    public interface IObjectIdHandler
    {
        int GenerateObjectId(int objectType, int instanceId);
        int GetInstanceIdFromObjectId(int objectId);
        int GetObjectType(int objectId);
    }
}
