/*
 * Gives binary value objects their own BacnetObject type, adding no members.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects
{
    public class BacnetBinaryValueObject : BacnetObject
    {
    }
}
